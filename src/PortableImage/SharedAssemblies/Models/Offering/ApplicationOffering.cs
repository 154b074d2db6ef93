using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PelteVel.PCImage.Common;
using PelteVel.PCImage.Models.PCImageServices;
using Microsoft.Win32;
using Properties = PelteVel.PCImage.Common.Properties;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// Simple value object holder for Product object exposed by PCImage.
    /// </summary>
    public sealed class ApplicationOffering : Offering
    {
        /// <summary>
        /// Underlying service Product object.
        /// </summary>
        readonly Product applicationOffering;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationOffering"/> class.
        /// </summary>
        /// <param name="offering">The underlying service application object.</param>
        public ApplicationOffering(Product offering)
            : base(offering)
        {
            // Kept as a Product alongside the base's BaseOffering reference so that fields
            // specific to Product can be read without casting.
            this.applicationOffering = offering;
            // Application offerings always need their installer downloaded first.
            this.RequiresDownload = true;
        }

        #endregion

        #region Product Details
        /// <summary>
        /// Gets the download URI of the offering.
        /// </summary>
        /// <value>The download URI.</value>
        public string DownloadUri
        {
            get
            {
                return this.applicationOffering.DownloadURI ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this offering has native installer.
        /// </summary>
        /// <value><c>true</c> if this instance has native installer; otherwise, <c>false</c>.</value>
        public bool HasNativeInstaller
        {
            get
            {
                // Checked against the disk on every read, so the result changes as soon as the
                // file appears or disappears.
                return File.Exists(this.NativeInstallerPath);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this offering has silent installer.
        /// </summary>
        /// <value><c>true</c> if this instance has silent installer; otherwise, <c>false</c>.</value>
        public bool HasSilentInstaller
        {
            get
            {
                return File.Exists(this.SilentInstallerPath);
            }
        }

        /// <summary>
        /// Gets a list of error codes which, if returned from the installation process, will be ignored.
        /// </summary>
        /// <value>The install errors.</value>
        public List<string> IgnoredErrorCodes
        {
            get
            {
                // Built once per instance and cached. Later changes to IgnoreInstallErrors are not
                // picked up. Empty entries are kept, and an entry of "*" means every exit code is
                // accepted.
                if (this.ignoredErrorCodes == null)
                {
                    this.ignoredErrorCodes = new List<string>();

                    if(this.applicationOffering.IgnoreInstallErrors != null)
                    {
                        string[] errorCodes = this.applicationOffering.IgnoreInstallErrors.Split(',');
                        foreach (var errorCode in errorCodes)
                        {
                            this.ignoredErrorCodes.Add(errorCode);
                        }
                    }
                }

                return this.ignoredErrorCodes;
            }
        }

        /// <summary>
        /// Gets a list of install dependencies.
        /// </summary>
        /// <value>The install dependencies.</value>
        public List<string> InstallDependencies
        {
            get
            {
                if (this.installDependencies == null)
                {
                    // Built once and cached. Empty entries are kept, so "a,,b" yields three items,
                    // one of them empty.
                    this.installDependencies = new List<string>();
                    if (this.applicationOffering.InstallDependencies != null)
                    {
                        var dependencies = this.applicationOffering.InstallDependencies.Split(',');
                        foreach (var dependency in dependencies)
                        {
                            this.installDependencies.Add(dependency);
                        }
                    }
                }

                return this.installDependencies;
            }
        }

        /// <summary>
        /// Gets a value indicating if the underlying offering is installed for current user only.
        /// </summary>
        /// <value><c>true</c> if [installed for current user only]; otherwise, <c>false</c>.</value>
        public bool InstalledForCurrentUserOnly
        {
            get
            {
                return this.applicationOffering.IsSingleUserInstall;
            }
        }

        /// <summary>
        /// Gets the installed version.
        /// </summary>
        /// <value>The installed version.</value>
        public string InstalledVersion
        {
            get
            {
                return this.installedVersion;
            }

            set
            {
                this.installedVersion = value;
            }
        }

        /// <summary>
        /// Gets a value indicating if the underlying offering requires reboot after its installed.
        /// </summary>
        /// <value><c>true</c> if [is restart required]; otherwise, <c>false</c>.</value>
        public bool IsRestartRequired
        {
            get
            {
                return this.applicationOffering.IsRestartRequired;
            }
        }

        /// <summary>
        /// Gets the local download folder.
        /// </summary>
        /// <value>The local download folder.</value>
        public string LocalDownloadFolder
        {
            get
            {
                if (this.localDownloadFolder == null)
                {
                    // Characters invalid in file names are stripped, so "Foo: Bar?" becomes "Foo
                    // Bar". The folder is cached on first read, so renaming later does not move
                    // it. A null Name throws here.
                    var downloadFolderName = this.Name;
                    foreach (var invalidChar in Path.GetInvalidFileNameChars())
                    {
                        downloadFolderName = downloadFolderName.Replace(invalidChar.ToString(), "");
                    }

                    // Resolves to
                    // CommonApplicationData\<ApplicationDataSubfolder>\DigitalShelf\<cleaned
                    // name>.
                    this.localDownloadFolder =
                        Path.Combine(
                            Path.Combine(
                                Path.Combine(
                                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                    Utility.ApplicationDataSubfolder),
                                "DigitalShelf"),
                            downloadFolderName);
                }

                return this.localDownloadFolder;
            }
        }

        /// <summary>
        /// Gets the native install arguments.
        /// </summary>
        /// <value>The install arguments.</value>
        public string NativeInstallArguments
        {
            get
            {
                return this.applicationOffering.NativeInstallArguments ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the native installation path root.
        /// </summary>
        /// <value>The install path root.</value>
        public string NativeInstallerPath
        {
            get
            {
                // A null NativeInstallPath yields the folder itself, which File.Exists reports as
                // false. A rooted NativeInstallPath replaces the folder entirely.
                return Path.Combine(this.LocalDownloadFolder, this.applicationOffering.NativeInstallPath ?? string.Empty);
            }
        }

        /// <summary>
        /// Gets the plan SKU.
        /// </summary>
        /// <value>The plan SKU.</value>
        public string PlanSKU
        {
            get
            {
                return this.applicationOffering.PlanSKU;
            }
        }

        /// <summary>
        /// Gets list of commands to be executed after a successful native set up.
        /// </summary>
        /// <value>The post install commands.</value>
        public List<string> PostInstallCommands
        {
            get
            {
                if (this.postInstallCommands == null)
                {
                    this.postInstallCommands = new List<string>();
                    if (this.applicationOffering.PostInstallCommands != null)
                    {
                        // Unlike the other comma lists, empty entries are dropped here, so "a,,b"
                        // yields two commands.
                        var commands = this.applicationOffering.PostInstallCommands.Split(new []{','}, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var command in commands)
                        {
                            this.postInstallCommands.Add(command);
                        }
                    }
                }

                return this.postInstallCommands;
            }
        }

        /// <summary>
        /// Gets the price.
        /// </summary>
        /// <value>The price.</value>
        public double Price
        {
            get
            {
                // NaN marks "not overridden", and IsNaN is needed because NaN never equals itself.
                // Setting NaN falls back to the service price.
                if (!double.IsNaN(this.updatedPrice))
                {
                    return this.updatedPrice;
                }
                return (double)this.applicationOffering.Price;
            }
            set
            {
                this.updatedPrice = value;
            }
        }

        /// <summary>
        /// Gets the SKU.
        /// </summary>
        /// <value>The SKU.</value>
        public string ProductSKU
        {
            get { return this.applicationOffering.ProductSKU; }
        }

        /// <summary>
        /// Gets the name of the registry display.
        /// </summary>
        /// <value>The name of the registry display.</value>
        public string RegistryDisplayName
        {
            get
            {
                return this.applicationOffering.RegistryDisplayName;
            }
        }

        /// <summary>
        /// Gets the silent install arguments.
        /// </summary>
        /// <value>The silent install arguments.</value>
        public string SilentInstallArguments
        {
            get
            {
                return this.applicationOffering.SilentInstallArguments ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the silent install path root.
        /// </summary>
        /// <value>The silent install path root.</value>
        public string SilentInstallerPath
        {
            get
            {
                return Path.Combine(this.LocalDownloadFolder, this.applicationOffering.SilentInstallPath ?? string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the usage frequency.
        /// </summary>
        /// <value>The usage frequency.</value>
        public int UsageFrequency
        {
            get
            {
                return this.usageFrequency;
            }

            set
            {
                this.usageFrequency = value;
            }
        }

        /// <summary>
        /// Gets or sets the activation id.
        /// </summary>
        /// <value>The activation id.</value>
        public Guid ActivationId
        {
            get
            {
                return this.activationId;
            }
            set
            {
                this.activationId = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the offering's OfferingStatus property with the current installation status for the offering on the machine.
        /// </summary>
        /// <returns>
        /// The offering's updated OfferingStatus property.
        /// </returns>
        public override InstallationStatus UpdateInstallationStatus()
        {
            DateTime? date = null;

            // The current status is passed in as the starting value. The helper writes
            // installedVersion and usageFrequency straight into the fields through ref.
            var installStatus = this.OfferingStatus;
            ApplicationOfferingHelper.GetInstallationStatus(
                this.RegistryDisplayName,
                ref installStatus,
                ref date,
                ref this.installedVersion,
                ref this.usageFrequency);

            this.InstallationDate = date;
            // Assigning through the property raises InstallationStatusChanged when the value
            // differs.
            this.OfferingStatus = installStatus;

            return this.OfferingStatus;
        }

        /// <summary>
        /// Installs the offering.
        /// </summary>
        /// <param name="isSilentInstall">if set to <c>true</c> install the offerings silently.</param>
        /// <returns>
        /// <c>true</c> if installation started; otherwise <c>false</c>.
        /// </returns>
        public override bool Install(bool isSilentInstall)
        {
            // The same timeout applies both to the elevated host and to the per-user wait below.
            var offeringInstallTimeout = Properties.Settings.Default.OfferingInstallTimeout;
            if (isSilentInstall)
            {
                try
                {
                    if (File.Exists(this.SilentInstallerPath))
                    {
                        // "*" accepts every exit code. It is not numeric, so the parse loop below
                        // skips it.
                        var treatAllErrorCodesAsSuccessful = this.IgnoredErrorCodes.Contains("*");
                        var ignoredErrorCodes = new List<int>();
                        foreach (var ignoredErrorCode in this.IgnoredErrorCodes)
                        {
                            int ignoredErrorCodeAsInt;
                            if (int.TryParse(ignoredErrorCode, out ignoredErrorCodeAsInt))
                            {
                                ignoredErrorCodes.Add(ignoredErrorCodeAsInt);
                            }
                        }

                        // SilentInstallArguments is a format string whose {0} receives CDKey, and
                        // a null CDKey becomes empty. Unbalanced braces throw FormatException,
                        // which is caught below and marks the offering Broken.
                        var arguments = string.Format(this.SilentInstallArguments, this.CDKey);
                        // This value stays in place if the process never starts or has not exited,
                        // and it then falls through to the failure branch unless "*" is set.
                        var exitCode = int.MinValue; // invalid exit code
                        if (!this.InstalledForCurrentUserOnly)
                        {
                            // Machine-wide installs run through the elevated host; only per-user
                            // installs start the process directly.
                            exitCode = ElevatedServiceHost.Instance.StartProcess(this.SilentInstallerPath, arguments, offeringInstallTimeout);
                        }
                        else
                        {
                            var offeringProc = Process.Start(this.SilentInstallerPath, arguments);
                            if (offeringProc != null)
                            {
                                try
                                {
                                    int timeout;
                                    // TotalMilliseconds is a double. A whole value such as 600000
                                    // parses, but a fractional or out-of-range value fails and
                                    // waits up to int.MaxValue ms, about 24.8 days. A value of -1
                                    // waits forever.
                                    if (!int.TryParse(offeringInstallTimeout.TotalMilliseconds.ToString(), out timeout))
                                    {
                                        timeout = int.MaxValue;
                                    }

                                    // On timeout this returns false and leaves OfferingStatus
                                    // unchanged, unlike the other failures.
                                    var success = offeringProc.WaitForExit(timeout);

                                    // If the offering doesn't finish before the timeout has elapsed, move on.
                                    if (!success)
                                    {
                                        var timeoutMessage = string.Format(
                                            "The silent installation for {0} timed out.",
                                            this.DefaultName);
                                        this.LogErrorMessage(timeoutMessage);
                                        return false;
                                    }
                                }
                                finally
                                {
                                    // ExitCode throws while the process is still running, so it is
                                    // read only after exit.
                                    if (offeringProc.HasExited)
                                    {
                                        exitCode = offeringProc.ExitCode;
                                    }

                                    offeringProc.Dispose();
                                }
                            }
                        }


                        // If the program failed to install but we decided to ignore exit codes, move on as though we were successful.
                        if (treatAllErrorCodesAsSuccessful || ignoredErrorCodes.Contains(exitCode))
                        {
                            this.ExecutePostInstallCommands();
                            // 3010 is treated as a successful install that needs a reboot.
                            if (exitCode == 3010)
                            {
                                this.applicationOffering.IsRestartRequired = true;
                            }

                            this.InstallationDate = DateTime.Now;
                            this.OfferingStatus = InstallationStatus.Installed;

                            return true;
                        }

                        // Safe exit code
                        else if (exitCode == 0)
                        {
                            this.ExecutePostInstallCommands();
                            LogSuccessfulResult(this.DefaultName);
                            this.InstallationDate = DateTime.Now;
                            this.OfferingStatus = InstallationStatus.Installed;

                            return true;
                        }

                        // Successful Restart Required.
                        else if (exitCode == 3010)
                        {
                            this.ExecutePostInstallCommands();
                            this.applicationOffering.IsRestartRequired = true;

                            this.InstallationDate = DateTime.Now;
                            this.OfferingStatus = InstallationStatus.Installed;

                            return true;
                        }

                        var error = string.Format("The silent installation for {0} exited with code: {1}.", this.DefaultName, exitCode);
                        this.LogErrorMessage(error);
                        // Marking the offering Broken raises InstallationStatusChanged if the
                        // status was different.
                        this.OfferingStatus = InstallationStatus.Broken;

                        return false;
                    }
                    else
                    {
                        var error = string.Format("The silent installer for {0} could not be found.", this.DefaultName);
                        this.LogErrorMessage(error);
                        this.OfferingStatus = InstallationStatus.Broken;

                        return false;
                    }
                }
                catch (Exception ex)
                {
                    var message = string.Format("The silent installation for {0} threw an exception.", this.DefaultName);
                    this.LogException(message, ex);
                    this.OfferingStatus = InstallationStatus.Broken;

                    return false;
                }
            }
            else
            {
                try
                {
                    if (File.Exists(this.NativeInstallerPath))
                    {
                        // Returns true as soon as the installer starts. The status refresh happens
                        // later, on a thread-pool thread, when the process exits.
                        var nativeInstallProcess = Utility.StartProcess(
                            this.NativeInstallerPath,
                            this.NativeInstallArguments,
                            true);


                        if (nativeInstallProcess != null)
                        {
                            ThreadPool.QueueUserWorkItem(
                                p =>
                                    {
                                        // Blocks a pool thread with no timeout until the
                                        // interactive installer closes. The resulting status
                                        // change event is raised on that thread.
                                        nativeInstallProcess.WaitForExit();
                                        this.UpdateInstallationStatus();
                                    });

                            return true;
                        }

                        return false;
                    }
                    else
                    {
                        var error = string.Format("The native installer for {0} could not be found.", this.DefaultName);
                        this.LogErrorMessage(error);

                        return false;
                    }
                }
                catch (Win32Exception w)
                {
                    // Fail silently when the user cancels the elevation request for the install.
                    if (w.NativeErrorCode == 1223)
                    {
                        return false;
                    }

                    // Native failures log the error but, unlike silent failures, leave
                    // OfferingStatus unchanged.
                    var message = string.Format("The native installation for {0} threw an exception.", this.DefaultName);
                    this.LogException(message, w);
                    return false;
                }
                catch (Exception ex)
                {
                    var message = string.Format("The native installation for {0} threw an exception.", this.DefaultName);
                    this.LogException(message, ex);

                    return false;
                }
            }
        }

        /// <summary>
        /// Logs the successful result.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        private static void LogSuccessfulResult(string applicationName)
        {
            var message = string.Format("{0} has been installed successfully.", applicationName);
            Logging.WriteLogEntry(message, TraceEventType.Information);
        }

        /// <summary>
        /// Executes the post install commands.
        /// </summary>
        private void ExecutePostInstallCommands()
        {
            foreach (var command in this.PostInstallCommands)
            {
                try
                {
                    ProcessStartInfo processStartInfo;
                    // A well-formed relative path such as "setup.exe" runs from the download
                    // folder. A well-formed absolute URI is started as given. Anything else, for
                    // example text containing spaces, goes through "cmd /C".
                    if (Uri.IsWellFormedUriString(command, UriKind.Relative))
                    {
                        processStartInfo = new ProcessStartInfo(Path.Combine(this.LocalDownloadFolder, command));
                    }
                    else if (Uri.IsWellFormedUriString(command, UriKind.Absolute))
                    {
                        processStartInfo = new ProcessStartInfo(command);
                    }
                    else
                    {
                        processStartInfo = new ProcessStartInfo("cmd", "/C " + command);
                    }

                    // Machine-wide offerings run commands elevated with the install timeout, and
                    // their exit codes are ignored. Per-user commands are started and the handle
                    // is released at once, without waiting, so they can overlap.
                    if (!this.InstalledForCurrentUserOnly)
                    {
                        ElevatedServiceHost.Instance.StartProcess(
                            processStartInfo.FileName,
                            processStartInfo.Arguments,
                            Properties.Settings.Default.OfferingInstallTimeout);
                    }
                    else
                    {
                        using (Process.Start(processStartInfo))
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing command is logged, and the remaining commands still run.
                    Logging.WriteLogEntry(ex, TraceEventType.Error);                    
                }
            }
        }

        /// <summary>
        /// Logs the error message.
        /// </summary>
        /// <param name="message">Error message.</param>
        private void LogErrorMessage(string message)
        {
            // Passing null selects the message-only log overload below.
            this.LogException(message, null);
        }

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="ex">Exception details.</param>
        private void LogException(string message, Exception ex)
        {
            // FeedbackOfferingId parses the service string on each read and throws on a null or
            // non-numeric value. That exception would escape this logging call.
            var entryData = new Dictionary<string, object>
                                {
                                    { "FeedbackOfferingId", this.FeedbackOfferingId },
                                    { "DefaultName", this.DefaultName },
                                    { "NativeInstallerPath", this.NativeInstallerPath ?? string.Empty },
                                    { "NativeInstallArguments", this.NativeInstallArguments ?? string.Empty },
                                    { "SilentInstallerPath", this.SilentInstallerPath ?? string.Empty },
                                    { "SilentInstallArguments", this.SilentInstallArguments ?? string.Empty }
                                };

            if(ex == null)
            {
                Logging.WriteLogEntry(message, TraceEventType.Error, entryData);
            }
            else
            {
                Logging.WriteLogEntry(message, ex, TraceEventType.Error, entryData);
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets a CD-Key for an application which requires it.  If this is set to a non-empty value, then this value
        /// will be used instead of the value from the server when calling out to the application for installation, as well as
        /// if the application requires it to be passed in as a command-line argument.
        /// </summary>
        public string CDKey { get; set; }

        #region private fields
        /// <summary>
        /// The price.
        /// </summary>
        private double updatedPrice = double.NaN;

        /// <summary>
        /// The ignored error codes.
        /// </summary>
        private List<string> ignoredErrorCodes;

        /// <summary>
        /// Field for commands backing property.
        /// </summary>
        private List<string> postInstallCommands;

        /// <summary>
        /// The installedVersion.
        /// </summary>
        private string installedVersion;

        /// <summary>
        /// The localDownloadFolder.
        /// </summary>
        private string localDownloadFolder;

        /// <summary>
        /// Field for InstallDependencies backing property.
        /// </summary>
        private List<string> installDependencies;

        /// <summary>
        /// The usage frequency.
        /// </summary>
        private int usageFrequency;

        /// <summary>
        /// The activation id.
        /// </summary>
        private Guid activationId;
        #endregion
    }
}
