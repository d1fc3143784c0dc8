// Stand-in for the native-zip plug-in's ZipUtil: unpacks a zip archive with System.IO.Compression.
using System.IO;
using System.IO.Compression;

public static class ZipUtil
{
	// Existing files are overwritten; the destination folder is created if needed.
	public static void Unzip(string zipFilePath, string location)
	{
		Directory.CreateDirectory(location);
		ZipFile.ExtractToDirectory(zipFilePath, location, true);
	}
}
