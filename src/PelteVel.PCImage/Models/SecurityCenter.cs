/*
 * Both public checks run a WMI query for all instances of one class in root\SecurityCenter2 and
 * answer true when at least one product is registered. Any exception, such as that namespace
 * missing on the machine, is logged as a warning and read as false, so false means either no
 * product or no answer.
 */
using System;
using System.Diagnostics;
using System.Management;
using PelteVel.PCImage.Common;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// Asks Windows Security Center which security products are registered on this machine.
    /// </summary>
    public static class SecurityCenter
    {
        public static bool HasAntiVirus()
        {
            return HasProduct("AntiVirusProduct");
        }

        public static bool HasAntiSpyware()
        {
            return HasProduct("AntiSpywareProduct");
        }

        private static bool HasProduct(string productClass)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(@"root\SecurityCenter2", "SELECT * FROM " + productClass))
                using (var products = searcher.Get())
                {
                    return products.Count > 0;
                }
            }
            catch (Exception ex)
            {
                Logging.WriteLogEntry("Windows Security Center could not be asked for " + productClass + ".", ex, TraceEventType.Warning);
                return false;
            }
        }
    }
}
