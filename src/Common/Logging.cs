/*
 * Every overload funnels into the four-argument WriteLogEntry. That method folds any exception
 * into the message, writes one line to Trace, and then passes the entry to LogEntryWritten
 * subscribers with a null sender.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteVel.PCImage.Common
{
	/// <summary>Writes the application's log entries and tells listeners about each one.</summary>
	public static class Logging
	{
		#region Events (1)

		/// <summary>Occurs after an entry has been written to the log.</summary>
		public static event EventHandler<LogEntryWrittenEventArgs> LogEntryWritten;

		#endregion Events

		#region Methods (5)

		public static void WriteLogEntry(string message, TraceEventType severity)
		{
			WriteLogEntry(message, null, severity, null);
		}

		public static void WriteLogEntry(string message, TraceEventType severity, Dictionary<string, object> additionalProperties)
		{
			WriteLogEntry(message, null, severity, additionalProperties);
		}

		public static void WriteLogEntry(string message, Exception exception, TraceEventType severity)
		{
			WriteLogEntry(message, exception, severity, null);
		}

		public static void WriteLogEntry(Exception exception, TraceEventType severity)
		{
			WriteLogEntry(null, exception, severity, null);
		}

		/// <summary>Writes an entry, with the exception's text after the message, and raises <see cref="LogEntryWritten"/>.</summary>
		public static void WriteLogEntry(string message, Exception exception, TraceEventType severity, Dictionary<string, object> additionalProperties)
		{
			// With no message, the exception's full ToString is the message; otherwise it follows
			// on a new line, e.g. "Save failed", a newline, then the exception text.
			if (exception != null)
				message = string.IsNullOrEmpty(message) ? exception.ToString() : message + Environment.NewLine + exception;

			// A null message becomes an empty string and null properties become an empty
			// dictionary, so subscribers need no null checks.
			var entry = new LogEntryWrittenEventArgs
			{
				Message = message ?? string.Empty,
				Severity = severity,
				Timestamp = DateTime.Now,
				AdditionalProperties = additionalProperties ?? new Dictionary<string, object>()
			};

			// The timestamp uses the round-trip "o" format.
			Trace.WriteLine(string.Format("{0:o} {1}: {2}", entry.Timestamp, severity, entry.Message));

			// The delegate is copied first, so a subscriber removed on another thread between the
			// check and the call cannot leave a null to invoke.
			var handler = LogEntryWritten;
			if (handler != null)
				handler(null, entry);
		}

		#endregion Methods
	}
}
