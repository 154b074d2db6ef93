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
        private static readonly RegistryKey currentUserRegKey = (RegistryKey)Registry.CurrentUser;
        private static string currentRegistryPath = String.Empty;

        private const string registryLMUninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string registryLMUninstallPath_64 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string registryCUUninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string arpCachePath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Management\ARPCache";
        private const string registryDisplayName = "DisplayName";

        private static RegistryKey regKeyHive;

        public static void GetInstallationStatus(string registryDisplayName, ref InstallationStatus installationStatus, ref DateTime? installationDate, ref String installationVersion, ref int usageFrequency)
        {
            if (String.IsNullOrEmpty(registryDisplayName))
            {
                installationStatus = InstallationStatus.NotInstalled;
                installationDate = null;
                return;
            }

            string matchedSubKey = IsInstalled(registryDisplayName);

            DateTime date = new DateTime();

            if (!String.IsNullOrEmpty(matchedSubKey))
            {
                RetriveApplicationInstallationDetail(ref installationStatus, ref date, ref installationVersion, ref usageFrequency, matchedSubKey);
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
        private static string IsInstalled(string offeringName)
        {
            regKeyHive = Registry.LocalMachine;
            string matchedSubKey = HasUninstallKeyValue(offeringName, registryLMUninstallPath);

            if (String.IsNullOrEmpty(matchedSubKey) && Utility.IsOSArchitecture64Bit)
            {
                matchedSubKey = HasUninstallKeyValue(offeringName, registryLMUninstallPath_64);
            }

            if (String.IsNullOrEmpty(matchedSubKey))
            {
                regKeyHive = Registry.CurrentUser;
                matchedSubKey = HasUninstallKeyValue(offeringName, registryCUUninstallPath);
            }

            return matchedSubKey;
        }

        private static string HasUninstallKeyValue(string offeringName, string registryPath)
        {
            if (regKeyHive == null)
            {
                return String.Empty;
            }

            string matchedSubKey = String.Empty;

            try
            {
                //First Priority: Check for all "MASTER EntriESSSSSS" ie eg:-----> {7D2F625F-16EF-4F06-AE3A-0E5C549F0F55}
                matchedSubKey = GetMatchedSubKey(registryPath, offeringName, new Regex(@"^(\{.*)", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace));

                //Second Priority: Check for all but "MASTER EntriESSSSSS" ie eg:-----> {4E32D22E-CB31-4500-82D7-080260FA6EE7}_is1 = Intuit QuickBooks 2012
                if (String.IsNullOrEmpty(matchedSubKey))
                {
                    matchedSubKey = GetMatchedSubKey(registryPath, offeringName, new Regex(@"^([^\{].*)", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace));
                }

                if (!String.IsNullOrEmpty(matchedSubKey))
                {
                    currentRegistryPath = registryPath;
                }
            }
            catch (NullReferenceException)
            {
                matchedSubKey = String.Empty;
            }
            catch (Exception ex)
            {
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
            return GetMatchedSubKey(registryPath, keyValueData, null);
        }

        private static string GetMatchedSubKey(string registryPath, string keyValueData, Regex regexSubKey)
        {
            RegistryKey localMachineSubKey = regKeyHive.OpenSubKey(registryPath);
            if (localMachineSubKey == null)
            {
                return String.Empty;
            }
            string[] subkeysLM = localMachineSubKey.GetSubKeyNames();
            localMachineSubKey.Close();

            if (subkeysLM == null || subkeysLM.Length <= 0)
            {
                return String.Empty;
            }

            string matchedSubKey = String.Empty;
            Regex regKeyValueData = new Regex(keyValueData, RegexOptions.IgnoreCase);
            RegistryKey subKey;

            foreach (string keyName in subkeysLM)
            {
                if (regexSubKey == null || regexSubKey.IsMatch(keyName))
                {
                    subKey = regKeyHive.OpenSubKey(registryPath + @"\" + keyName);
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

        private static void RetriveApplicationInstallationDetail(ref InstallationStatus installationStatus, ref DateTime installationDate, ref String installationVersion, ref int usageFrequency, string matchedSubKey)
        {
            RegistryKey subKeyLM = null;
            RegistryKey pcImageSubKeyCU = null;

            try
            {
                installationStatus = InstallationStatus.AppearsInstalled;
                subKeyLM = regKeyHive.OpenSubKey(currentRegistryPath + @"\" + matchedSubKey);

                if (subKeyLM != null && !String.IsNullOrEmpty(matchedSubKey))
                {
                    if (subKeyLM.GetValue("InstallDate") != null)
                    {
                        SetInstalledDate(out installationDate, subKeyLM.GetValue("InstallDate"));
                    }
                    else
                    {
                        GetLastAccessDateFromFile(ref installationDate, matchedSubKey);
                    }


                    if (subKeyLM.GetValue("DisplayVersion") != null)
                    {
                        installationVersion = Convert.ToString(subKeyLM.GetValue("DisplayVersion"));
                    }
                    else if (!String.IsNullOrEmpty(Convert.ToString(subKeyLM.GetValue("VersionMajor", string.Empty))))
                    {
                        installationVersion = Convert.ToString(subKeyLM.GetValue("VersionMajor", string.Empty)) + "." + Convert.ToString(subKeyLM.GetValue("VersionMinor", string.Empty));
                    }
                    else
                    {
                        installationVersion = String.Empty;
                    }

                    subKeyLM.Close();
                }

                pcImageSubKeyCU = currentUserRegKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Management\ARPCache\" + matchedSubKey);
                if (pcImageSubKeyCU != null)
                {
                    byte[] byteArrayWithValue = (byte[])pcImageSubKeyCU.GetValue("SlowInfoCache");
                    byte[] fourBytes = new byte[] { byteArrayWithValue[24], byteArrayWithValue[25], byteArrayWithValue[26], byteArrayWithValue[27] };
                    int intValue = BitConverter.ToInt32(fourBytes, 0);
                    usageFrequency = intValue;
                    pcImageSubKeyCU.Close();
                }
            }
            catch (Exception ex)
            {
                Logging.WriteLogEntry("Application Offering Helper : Error while fetching installation detail", ex, TraceEventType.Error);
            }
            finally
            {
                if (subKeyLM != null)
                {
                    subKeyLM.Close();
                    subKeyLM = null;
                }

                if (pcImageSubKeyCU != null)
                {
                    pcImageSubKeyCU.Close();
                    pcImageSubKeyCU = null;
                }
            }
        }

        private static void SetInstalledDate(out DateTime installationDate, object installedDate)
        {
            if (Convert.ToString(installedDate).Contains("/") || Convert.ToString(installedDate).Contains(@"\"))
            {
                installationDate = Convert.ToDateTime(installedDate, DateTimeFormatInfo.InvariantInfo);
            }
            else
            {
                int year = Convert.ToInt32(Convert.ToString(installedDate).Substring(0, 4));
                int month = Convert.ToInt32(Convert.ToString(installedDate).Substring(4, 2));
                int day = Convert.ToInt32(Convert.ToString(installedDate).Substring(6, 2));
                installationDate = new DateTime(year, month, day);
            }
        }

        private static void GetLastAccessDateFromFile(ref DateTime installationDate, string matchedSubKey)
        {
            RegistryKey subKeyLM = null;
            string uninstallString = String.Empty;

            try
            {
                if (!String.IsNullOrEmpty(matchedSubKey) && !String.IsNullOrEmpty(currentRegistryPath))
                {
                    subKeyLM = regKeyHive.OpenSubKey(currentRegistryPath + @"\" + matchedSubKey);
                    Regex regexUninstallString = new Regex(@"([a-z]{1}\:.*\\\w*\.[a-z]{3})", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

                    if (!String.IsNullOrEmpty(subKeyLM.GetValue("DisplayIcon", string.Empty).ToString()))
                    {
                        uninstallString = subKeyLM.GetValue("DisplayIcon", string.Empty).ToString();
                    }

                    if ((String.IsNullOrEmpty(uninstallString)) && !String.IsNullOrEmpty(subKeyLM.GetValue("UninstallString", string.Empty).ToString()))
                    {
                        uninstallString = subKeyLM.GetValue("UninstallString", string.Empty).ToString();
                    }

                    string installedPath = regexUninstallString.Match(uninstallString).ToString();
                    if (!String.IsNullOrEmpty(installedPath) && File.Exists(installedPath))
                    {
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
                if (subKeyLM != null)
                {
                    subKeyLM.Close();
                    subKeyLM = null;
                }
            }
        }
    }
}
