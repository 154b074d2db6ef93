/*
 * Decides whether an application appears installed by searching the Windows uninstall registry
 * keys for a subkey whose DisplayName matches a pattern. It then reads that subkey's install date
 * and version, plus a usage count. GetInstallationStatus drives the flow: FindInstalledSubKey
 * tries HKLM, then the Wow6432Node branch on 64-bit systems, then HKCU, running
 * FindUninstallSubKey and GetMatchedSubKey for each. The matching hive and path are left in the
 * static fields regKeyHive and currentRegistryPath, which the detail readers use afterwards, so
 * those readers must run after a successful search. Most errors are logged and become empty
 * results rather than being thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Microsoft.Win32;
using System.Management;
using System.Windows.Threading;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Globalization;
using System.IO;
using PelteVel.PCImage.Common;

namespace PelteVel.PCImage.Models
{
    public static class ApplicationOfferingHelper
    {
        /// <summary>
        /// Per-user hive used only for the ARPCache lookup; the hive switching in
        /// FindInstalledSubKey does not change it.
        /// </summary>
        private static readonly RegistryKey currentUserRegKey = Registry.CurrentUser;
        /// <summary>
        /// Uninstall path under which the last match was found. It is set only on a match, so after
        /// a failed search it still holds an earlier path.
        /// </summary>
        private static string currentRegistryPath = String.Empty;

        private const string registryLMUninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string registryLMUninstallPath_64 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string registryCUUninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string arpCachePath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Management\ARPCache";
        private const string registryDisplayName = "DisplayName";

        /// <summary>
        /// Hive currently being searched. FindInstalledSubKey switches it from LocalMachine to
        /// CurrentUser, and the later reads open subkeys against whichever hive held the match.
        /// </summary>
        private static RegistryKey regKeyHive;

        /// <summary>
        /// Fills the ref arguments for one application: status, install date, version and usage
        /// count. The registryDisplayName parameter shadows the constant of the same name and is
        /// used as a case-insensitive regular expression against each DisplayName.
        /// </summary>
        public static void GetInstallationStatus(string registryDisplayName, ref InstallationStatus installationStatus, ref DateTime? installationDate, ref String installationVersion, ref int usageFrequency)
        {
            // With no pattern there is nothing to search for; version and usage count are left as
            // passed in.
            if (String.IsNullOrEmpty(registryDisplayName))
            {
                installationStatus = InstallationStatus.NotInstalled;
                installationDate = null;
                return;
            }

            string matchedSubKey = FindInstalledSubKey(registryDisplayName);

            // Starts at DateTime.MinValue, so if neither the registry nor the file fallback
            // supplies a date, the check below reports null.
            DateTime date = new DateTime();

            if (!String.IsNullOrEmpty(matchedSubKey))
            {
                RetrieveApplicationInstallationDetail(ref installationStatus, ref date, ref installationVersion, ref usageFrequency, matchedSubKey);
            }
            else
            {
                installationStatus = InstallationStatus.NotInstalled;
                installationDate = null;
                return;
            }

            if (date > DateTime.MinValue)
            {
                installationDate = date;
            }
            else
            {
                installationDate = null;
            }
        }

        /// <summary>
        /// checks for the registry entry
        /// </summary>
        /// <param name="offeringName"></param>
        /// <returns>returns the registry sub key which contains the application offering</returns>
        private static string FindInstalledSubKey(string offeringName)
        {
            // Machine-wide entries are searched first. The hive field is set before each search
            // because FindUninstallSubKey and GetMatchedSubKey read it.
            regKeyHive = Registry.LocalMachine;
            string matchedSubKey = FindUninstallSubKey(offeringName, registryLMUninstallPath);

            // The Wow6432Node branch is searched only on a 64-bit OS, and only when the native
            // branch found nothing.
            if (String.IsNullOrEmpty(matchedSubKey) && Utility.IsOSArchitecture64Bit)
            {
                matchedSubKey = FindUninstallSubKey(offeringName, registryLMUninstallPath_64);
            }

            if (String.IsNullOrEmpty(matchedSubKey))
            {
                // Falls back to the per-user uninstall key. If this also finds nothing, regKeyHive
                // is left on CurrentUser.
                regKeyHive = Registry.CurrentUser;
                matchedSubKey = FindUninstallSubKey(offeringName, registryCUUninstallPath);
            }

            return matchedSubKey;
        }

        private static string FindUninstallSubKey(string offeringName, string registryPath)
        {
            if (regKeyHive == null)
            {
                return String.Empty;
            }

            string matchedSubKey = String.Empty;

            try
            {
                // First priority: the subkeys named by a product code, e.g. {7D2F625F-16EF-4F06-AE3A-0E5C549F0F55}
                matchedSubKey = GetMatchedSubKey(registryPath, offeringName, new Regex(@"^(\{.*)", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace));

                // Second priority: all other subkeys, e.g. {4E32D22E-CB31-4500-82D7-080260FA6EE7}_is1 = Intuit QuickBooks 2012
                if (String.IsNullOrEmpty(matchedSubKey))
                {
                    matchedSubKey = GetMatchedSubKey(registryPath, offeringName, new Regex(@"^([^\{].*)", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace));
                }

                if (!String.IsNullOrEmpty(matchedSubKey))
                {
                    // Recorded only on a match, so the detail readers open the subkey under the
                    // same path the search used.
                    currentRegistryPath = registryPath;
                }
            }
            catch (NullReferenceException)
            {
                // A NullReferenceException is treated as no match and, unlike other exceptions, is
                // not logged.
                matchedSubKey = String.Empty;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a registry access error or an invalid pattern
                // rejected by the Regex constructor, is logged and reported as no match.
                matchedSubKey = String.Empty;
                StringBuilder logComment = new StringBuilder();
                logComment.Append("Application Offering Helper : Checking if uninstalled registry sub key has ");
                logComment.Append(ApplicationOfferingHelper.registryDisplayName);
                logComment.Append(" key, threw an exception :");
                Logging.WriteLogEntry(logComment.ToString(), ex, TraceEventType.Error);
            }

            return matchedSubKey;
        }

        /// <summary>
        /// Get Matching sub key
        /// </summary>
        /// <param name="registryPath">Registry Path</param>
        /// <param name="keyValueData">Key Display Name</param>
        /// <returns>Returns the sub key in the registry path</returns>
        private static string GetMatchedSubKey(string registryPath, string keyValueData)
        {
            // A null filter makes every subkey name a candidate.
            return GetMatchedSubKey(registryPath, keyValueData, null);
        }

        private static string GetMatchedSubKey(string registryPath, string keyValueData, Regex regexSubKey)
        {
            // Opened read-only. Only the subkey names are needed, so the key is closed right after
            // listing them.
            RegistryKey uninstallKey = regKeyHive.OpenSubKey(registryPath);
            if (uninstallKey == null)
            {
                return String.Empty;
            }
            string[] subKeyNames = uninstallKey.GetSubKeyNames();
            uninstallKey.Close();

            if (subKeyNames == null || subKeyNames.Length <= 0)
            {
                return String.Empty;
            }

            string matchedSubKey = String.Empty;
            // The offering name is a pattern, not a literal, and may match anywhere in
            // DisplayName: "office" matches "Microsoft Office 2010", while characters such as + or
            // ( act as regex syntax.
            Regex regKeyValueData = new Regex(keyValueData, RegexOptions.IgnoreCase);
            RegistryKey subKey;

            foreach (string keyName in subKeyNames)
            {
                if (regexSubKey == null || regexSubKey.IsMatch(keyName))
                {
                    subKey = regKeyHive.OpenSubKey(registryPath + @"\" + keyName);
                    // A subkey without a DisplayName value is skipped. The first name, in
                    // GetSubKeyNames order, whose DisplayName matches is returned and the loop
                    // stops.
                    if (subKey != null && subKey.GetValue(registryDisplayName) != null && regKeyValueData.Match(Convert.ToString(subKey.GetValue(registryDisplayName))).Success)
                    {
                        matchedSubKey = keyName;
                        subKey.Close();
                        break;
                    }

                    if (subKey != null)
                    {
                        subKey.Close();
                    }
                }
            }

            return matchedSubKey;
        }

        private static void RetrieveApplicationInstallationDetail(ref InstallationStatus installationStatus, ref DateTime installationDate, ref String installationVersion, ref int usageFrequency, string matchedSubKey)
        {
            RegistryKey uninstallSubKey = null;
            RegistryKey arpCacheSubKey = null;

            try
            {
                // Status is set before any value is read, so an application whose details fail to
                // load still counts as AppearsInstalled. A registry or parse error is logged and
                // leaves the other outputs as already set.
                installationStatus = InstallationStatus.AppearsInstalled;
                uninstallSubKey = regKeyHive.OpenSubKey(currentRegistryPath + @"\" + matchedSubKey);

                if (uninstallSubKey != null && !String.IsNullOrEmpty(matchedSubKey))
                {
                    // InstallDate is preferred. If it is absent, the creation time of the program
                    // file named in DisplayIcon or UninstallString is used instead.
                    if (uninstallSubKey.GetValue("InstallDate") != null)
                    {
                        SetInstalledDate(out installationDate, uninstallSubKey.GetValue("InstallDate"));
                    }
                    else
                    {
                        GetLastAccessDateFromFile(ref installationDate, matchedSubKey);
                    }


                    // Version falls back from DisplayVersion to VersionMajor.VersionMinor (for
                    // example 14 and 0 give "14.0"), then to an empty string when neither exists.
                    if (uninstallSubKey.GetValue("DisplayVersion") != null)
                    {
                        installationVersion = Convert.ToString(uninstallSubKey.GetValue("DisplayVersion"));
                    }
                    else if (!String.IsNullOrEmpty(Convert.ToString(uninstallSubKey.GetValue("VersionMajor", string.Empty))))
                    {
                        installationVersion = Convert.ToString(uninstallSubKey.GetValue("VersionMajor", string.Empty)) + "." + Convert.ToString(uninstallSubKey.GetValue("VersionMinor", string.Empty));
                    }
                    else
                    {
                        installationVersion = String.Empty;
                    }

                    uninstallSubKey.Close();
                }

                // The usage count comes from the per-user ARPCache entry with the same subkey
                // name, whichever hive held the uninstall entry. If there is no such entry,
                // usageFrequency is unchanged.
                arpCacheSubKey = currentUserRegKey.OpenSubKey(arpCachePath + @"\" + matchedSubKey);
                if (arpCacheSubKey != null)
                {
                    byte[] slowInfoCache = (byte[])arpCacheSubKey.GetValue("SlowInfoCache");
                    // Reads a 32-bit integer starting at byte 24 of the binary value. A missing
                    // value, or one shorter than 28 bytes, throws and is logged.
                    usageFrequency = BitConverter.ToInt32(slowInfoCache, 24);
                    arpCacheSubKey.Close();
                }
            }
            catch (Exception ex)
            {
                Logging.WriteLogEntry("Application Offering Helper : Error while fetching installation detail", ex, TraceEventType.Error);
            }
            finally
            {
                if (uninstallSubKey != null)
                {
                    uninstallSubKey.Close();
                    uninstallSubKey = null;
                }

                if (arpCacheSubKey != null)
                {
                    arpCacheSubKey.Close();
                    arpCacheSubKey = null;
                }
            }
        }

        private static void SetInstalledDate(out DateTime installationDate, object installedDate)
        {
            // A value containing a slash or backslash is parsed as a date with invariant culture,
            // for example "03/15/2012". Anything else is read as yyyyMMdd.
            if (Convert.ToString(installedDate).Contains("/") || Convert.ToString(installedDate).Contains(@"\"))
            {
                installationDate = Convert.ToDateTime(installedDate, DateTimeFormatInfo.InvariantInfo);
            }
            else
            {
                // Fixed positions: "20120315" gives year 2012, month 03, day 15. A shorter or
                // non-numeric value throws, and the caller logs it.
                int year = Convert.ToInt32(Convert.ToString(installedDate).Substring(0, 4));
                int month = Convert.ToInt32(Convert.ToString(installedDate).Substring(4, 2));
                int day = Convert.ToInt32(Convert.ToString(installedDate).Substring(6, 2));
                installationDate = new DateTime(year, month, day);
            }
        }

        private static void GetLastAccessDateFromFile(ref DateTime installationDate, string matchedSubKey)
        {
            RegistryKey uninstallSubKey = null;
            string uninstallString = String.Empty;

            try
            {
                // Depends on currentRegistryPath from the preceding search; an empty path leaves
                // installationDate unchanged.
                if (!String.IsNullOrEmpty(matchedSubKey) && !String.IsNullOrEmpty(currentRegistryPath))
                {
                    uninstallSubKey = regKeyHive.OpenSubKey(currentRegistryPath + @"\" + matchedSubKey);
                    // Takes a drive-letter path ending in a file with a three-letter extension.
                    // The greedy .* backtracks to the last backslash that fits, so "C:\Program
                    // Files\App\app.exe,0" yields C:\Program Files\App\app.exe, and surrounding
                    // quotes or arguments are dropped.
                    Regex regexUninstallString = new Regex(@"([a-z]{1}\:.*\\\w*\.[a-z]{3})", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

                    if (!String.IsNullOrEmpty(uninstallSubKey.GetValue("DisplayIcon", string.Empty).ToString()))
                    {
                        uninstallString = uninstallSubKey.GetValue("DisplayIcon", string.Empty).ToString();
                    }

                    if ((String.IsNullOrEmpty(uninstallString)) && !String.IsNullOrEmpty(uninstallSubKey.GetValue("UninstallString", string.Empty).ToString()))
                    {
                        uninstallString = uninstallSubKey.GetValue("UninstallString", string.Empty).ToString();
                    }

                    string installedPath = regexUninstallString.Match(uninstallString).ToString();
                    if (!String.IsNullOrEmpty(installedPath) && File.Exists(installedPath))
                    {
                        // The file's creation time stands in for the install date. A path that
                        // does not match or does not exist leaves the date at its earlier value.
                        installationDate = File.GetCreationTime(installedPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.WriteLogEntry("Application Offering Helper : Error while fetching installation date", ex, TraceEventType.Error);
            }
            finally
            {
                if (uninstallSubKey != null)
                {
                    uninstallSubKey.Close();
                    uninstallSubKey = null;
                }
            }
        }
    }
}
