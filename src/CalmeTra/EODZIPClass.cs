using System;
using ColorPickerUi;
using ICSharpCode.SharpZipLib.Zip;

namespace CalmeTra
{
	// Extracts the (password protected) master zip.
	internal static class EODZIPClass
	{
		public static bool UnZipFiles(string zipPathAndFile, string outputFolder, string password)
		{
			try
			{
				FastZip fastZip = new FastZip();
				fastZip.Password = password;
				fastZip.ExtractZip(zipPathAndFile, outputFolder, null);
				return true;
			}
			catch (Exception ex)
			{
				ErrorLogger.LogError(ex);
				return false;
			}
		}
	}
}
