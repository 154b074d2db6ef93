using System;
using System.IO;

namespace PelteVel.PCImage.Common
{
	/// <summary>Tells about the drive that offerings are installed to.</summary>
	public static class HardDiskInfo
	{
		/// <summary>Gets the free bytes on the drive that holds the machine's application data.</summary>
		public static ulong FreeSpace
		{
			get
			{
				var root = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
				return (ulong)new DriveInfo(root).AvailableFreeSpace;
			}
		}
	}
}
