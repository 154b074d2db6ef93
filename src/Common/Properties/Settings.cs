using System;
using System.Configuration;

namespace PelteVel.PCImage.Common.Properties
{
	/// <summary>The library's settings, read from the application's configuration file.</summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default { get { return defaultInstance; } }

		/// <summary>Gets the time a silent install may take.</summary>
		[ApplicationScopedSetting]
		[DefaultSettingValue("00:30:00")]
		public TimeSpan OfferingInstallTimeout { get { return (TimeSpan)this["OfferingInstallTimeout"]; } }
	}
}
