// Stand-in for the SimpleDiskUtils plug-in: free space, in MB, of the drive holding the data folder (EngineHost.DataDir).
using System.IO;
using UnityEngine;

namespace SimpleDiskUtils
{
	public static class DiskUtils
	{
		static int? freeForTest;

		// Tests only: from now on the drive reports this many MB free.
		public static void SetFreeSpaceForTest(int megabytes)
		{
			freeForTest = megabytes;
		}

		// The flag (external storage on a device) changes nothing here: there is one data folder.
		public static int CheckAvailableSpace(bool isExternalStorage)
		{
			if (freeForTest.HasValue)
			{
				return freeForTest.Value;
			}
			long free = new DriveInfo(Path.GetFullPath(EngineHost.DataDir)).AvailableFreeSpace;
			return (int)System.Math.Min(int.MaxValue, free / (1024 * 1024));
		}
	}
}
