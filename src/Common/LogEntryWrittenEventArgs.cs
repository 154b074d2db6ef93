using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteVel.PCImage.Common
{
	/// <summary>Describes an entry that has been written to the log.</summary>
	public sealed class LogEntryWrittenEventArgs : EventArgs
	{
		public string Message { get; set; }

		public TraceEventType Severity { get; set; }

		public DateTime Timestamp { get; set; }

		public Dictionary<string, object> AdditionalProperties { get; set; }
	}
}
