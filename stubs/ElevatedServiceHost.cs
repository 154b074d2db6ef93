// Stand-in for the PC Image elevated install service, the Windows service that runs installers with
// administrator rights for the client. This one runs the installer itself, as the current user.
using System;
using System.Diagnostics;

namespace PelteVel.PCImage.Common
{
    public sealed class ElevatedServiceHost
    {
        private static readonly ElevatedServiceHost instance = new ElevatedServiceHost();

        public static ElevatedServiceHost Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the service can't be started, as where the user
        /// refuses it. Off unless a test sets it.
        /// </summary>
        public bool IsUnavailable { get; set; }

        /// <summary>Starts the service; <c>true</c> where it is ready to run installs.</summary>
        public bool StartService()
        {
            return !IsUnavailable;
        }

        /// <summary>Runs a program and returns its exit code, or int.MinValue where it outlasts the timeout.</summary>
        public int StartProcess(string fileName, string arguments, TimeSpan timeout)
        {
            using (var process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false }))
            {
                var milliseconds = (int)Math.Min(timeout.TotalMilliseconds, int.MaxValue);
                return process.WaitForExit(milliseconds) ? process.ExitCode : int.MinValue;
            }
        }
    }
}
