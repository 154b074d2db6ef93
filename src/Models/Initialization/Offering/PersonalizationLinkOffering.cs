/*
 * Wraps a Personalization data object as an offering whose install step opens a Control Panel item
 * by running the system control.exe with the stored Parameters. The read-only properties pass
 * display fields straight through from the data object. Launching leaves nothing on disk to
 * detect, so UpdateInstallationStatus reports NotInstalled on every call.
 * GreenPcPersonalizationOffering derives from this class and overrides Install to switch the power
 * plan instead of launching a control.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using PelteVel.PCImage.Common;
using PelteVel.PCImage.Models.PCImageServices;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// This is the PersonalizationLinkOffering class and is used for all links to personalization controls. 
    /// </summary>
    public class PersonalizationLinkOffering : Offering
    {
        #region Fields
        private readonly Personalization dataObject;
        #endregion

        #region Properties
        public string Parameters
        {
            get
            {
                return dataObject.Parameters;
            }
        }

        public string PersonalizationName
        {
            get
            {
                // Falls back to the base offering's Name when the data object's name is null or
                // empty.
                if (!string.IsNullOrEmpty(dataObject.Name))
                {
                    return dataObject.Name;
                }

                return Name;
            }
        }

        public string Logo
        {
            get
            {
                return dataObject.Logo;
            }
        }

        public string ImagePath
        {
            get
            {
                return dataObject.ImagePath;
            }
        }

        public string ToolTipContent
        {
            get
            {
                return dataObject.ToolTip;
            }
        }

        public string Margin
        {
            get
            {
                return dataObject.Margin;
            }
        }

        public string PersonalizationSubItem 
        {
            get
            {
                return dataObject.SubItem;
            }
        }
        #endregion

        #region Constructors
        public PersonalizationLinkOffering(Personalization offering)
            : base(offering)
        {
            // Rejecting null here lets every property getter dereference dataObject without its
            // own check.
            if (offering == null)
            {
                throw new ArgumentNullException("offering");
            }

            dataObject = offering;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Installs this instance.
        /// </summary>
        /// <returns><c>true</c> if installed; otherwise, <c>false</c>.</returns>
        public override bool Install(bool isSilentInstall)
        {
            try
            {
                // Success only means the process was started; the method does not wait for the
                // control to close or check what the user did.
                LaunchControl(Parameters);
                return true;
            }
            catch (Exception ex)
            {
                var analyticsData = new Dictionary<string, object>
                                        {
                                            { "FeedbackOfferingId", FeedbackOfferingId },
                                            { "Stack Trace", ex.StackTrace },
                                            { "Parameters", Parameters ?? string.Empty }
                                        };

                Logging.WriteLogEntry("Error occurred during launching personalization item", ex, TraceEventType.Error, analyticsData);
                return false;
            }
        }

        /// <summary>
        /// Updates the installation status based on detection.
        /// </summary>
        /// <returns>The updated installation status.</returns>
        public override InstallationStatus UpdateInstallationStatus()
        {
            return InstallationStatus.NotInstalled;
        }
        #endregion

        #region Private Methods
        public static void LaunchControl(string parameters)
        {
            // The executable path is built from the System special folder; parameters are passed
            // unchanged as the command-line argument string.
            var info = new ProcessStartInfo(Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\control.exe", parameters);
            // The using block releases the Process handle at once without stopping the launched
            // control; Process.Start may return null, which a using statement accepts.
            using (Process.Start(info))
            {
            }
        }
        #endregion
    }
}
