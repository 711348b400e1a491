using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace ColorPickerUi
{
	// Multicast/UDP datagrams carry the 30-byte records BZip2-compressed, as the chart server's compressed replies.
	internal static class PayloadDecoder
	{
		public static byte[] Decode(byte[] datagram)
		{
			MemoryStream inStream = new MemoryStream(datagram);
			MemoryStream outStream = new MemoryStream();
			BZip2.Decompress(inStream, outStream, true);
			return outStream.ToArray();
		}
	}
}
