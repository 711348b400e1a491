using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace ColorPickerUi
{
	// The native helper that hands the converter this machine's hardware id (licence files are stamped with it).
	internal static class NativeIni
	{
		public static int ReadIniString(string key, StringBuilder value, int size)
		{
			NetworkInterface card = NetworkInterface.GetAllNetworkInterfaces()
				.Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0)
				.OrderBy(n => n.Id).FirstOrDefault();
			string id = card != null ? card.GetPhysicalAddress().ToString() : Environment.MachineName;
			value.Length = 0;
			value.Append(id.Length > size - 1 ? id.Substring(0, size - 1) : id);
			return value.Length;
		}
	}
}
