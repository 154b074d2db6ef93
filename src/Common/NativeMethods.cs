/*
 * Declares Windows API entry points for reading and switching the active power scheme, freeing
 * memory Windows allocated, and writing initialization files. The power functions return a Win32
 * error code, zero on success. WriteToFile is the only way into the private profile writer.
 */
using System;
using System.Runtime.InteropServices;

namespace PelteVel.PCImage.Common
{
	/// <summary>Windows functions called through P/Invoke.</summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// Windows allocates the GUID pointer this returns, and it must be released with LocalFree.
		/// </summary>
		[DllImport("powrprof.dll")]
		internal static extern uint PowerGetActiveScheme(IntPtr userRootPowerKey, ref IntPtr activePolicyGuid);

		[DllImport("powrprof.dll")]
		internal static extern uint PowerReadFriendlyName(IntPtr rootPowerKey, IntPtr schemeGuid, IntPtr subGroupOfPowerSettingsGuid, IntPtr powerSettingGuid, IntPtr buffer, ref uint bufferSize);

		[DllImport("powrprof.dll")]
		internal static extern uint PowerSetActiveScheme(IntPtr userRootPowerKey, IntPtr schemeGuid);

		[DllImport("kernel32.dll")]
		internal static extern IntPtr LocalFree(IntPtr memory);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool WritePrivateProfileString(string section, string key, string value, string filePath);

		/// <summary>Writes key=value into [section] of an initialization file.</summary>
		internal static bool WriteToFile(string section, string key, string value, string filePath)
		{
			return WritePrivateProfileString(section, key, value, filePath);
		}
	}
}
