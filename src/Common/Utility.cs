using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace PelteVel.PCImage.Common
{
	/// <summary>Helpers shared by the models: data folders, phone numbers and processes.</summary>
	public static class Utility
	{
		#region Properties (3)

		/// <summary>Gets the name of the folder that holds the application's data.</summary>
		public static string ApplicationDataSubfolder { get { return "PelteVelPCImage"; } }

		/// <summary>Gets the folder the program runs from.</summary>
		public static string BaseDirectoryPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }

		public static bool IsOSArchitecture64Bit { get { return Environment.Is64BitOperatingSystem; } }

		#endregion Properties

		#region Methods (5)

		/// <summary>Creates the given folder.</summary>
		public static void CreateDataPath(string folder)
		{
			Directory.CreateDirectory(folder);
		}

		/// <summary>Creates a subfolder of the application's data folder; path is its full path, or null where it can't be created.</summary>
		public static void CreateDataPath(string subfolder, out string path)
		{
			// Any failure is logged and turns into a null path, so callers must check for null
			// rather than catch.
			try
			{
				// Gives LocalApplicationData\PelteVelPCImage\subfolder. A null subfolder throws
				// here and so also ends as a null path.
				path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationDataSubfolder, subfolder);
				CreateDataPath(path);
			}
			catch (Exception ex)
			{
				Logging.WriteLogEntry("Could not create the data folder " + subfolder, ex, TraceEventType.Warning);
				path = null;
			}
		}

		/// <summary>Splits a phone number's digits into area code, exchange and the last four digits.</summary>
		public static void SplitPhoneNumberIntoParts(string phoneNumber, out string areaCode, out string exchange, out string lineNumber)
		{
			// Only digits count, and null reads as empty. "(555) 123-4567" becomes "5551234567".
			var digits = new string((phoneNumber ?? string.Empty).Where(char.IsDigit).ToArray());
			// With 10 digits, exchangeStart is 3 and lineNumberStart is 6, giving 555, 123 and
			// 4567. Below 7 digits the area code is empty, and below 4 everything goes to
			// lineNumber. Digits beyond 10 stay in the area code, so "15551234567" gives "1555".
			var exchangeStart = Math.Max(0, digits.Length - 7);
			var lineNumberStart = Math.Max(0, digits.Length - 4);
			areaCode = digits.Substring(0, exchangeStart);
			exchange = digits.Substring(exchangeStart, lineNumberStart - exchangeStart);
			lineNumber = digits.Substring(lineNumberStart);
		}

		/// <summary>Joins the parts of a phone number as 555-123-4567.</summary>
		public static string BuildPhoneNumber(string areaCode, string exchange, string lineNumber)
		{
			// Empty parts are dropped, so there is no doubled dash. For example, "", "123", "4567"
			// gives "123-4567".
			return string.Join("-", new[] { areaCode, exchange, lineNumber }.Where(part => !string.IsNullOrEmpty(part)));
		}

		/// <summary>Starts a program, asking Windows to elevate it where <paramref name="elevated"/> is set.</summary>
		/// <exception cref="Win32Exception">NativeErrorCode 1223 where the user declines the elevation.</exception>
		public static Process StartProcess(string fileName, string arguments, bool elevated)
		{
			// The runas verb takes effect only with UseShellExecute on.
			var startInfo = new ProcessStartInfo(fileName, arguments) { UseShellExecute = true };
			if (elevated)
				startInfo.Verb = "runas";

			return Process.Start(startInfo);
		}

		#endregion Methods
	}
}
