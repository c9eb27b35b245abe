using System;
using System.Configuration;

namespace Renvitix
{
	/// <summary>
	/// Gateway settings, read from the appSettings of the application's config file under the
	/// keys "Renvitix.PreIntegration", "Renvitix.Debug" ("true" or "false"),
	/// "Renvitix.ConnectionType" (HTTPS or HTTP), "Renvitix.Host", "Renvitix.Port" and
	/// "Renvitix.Path".
	/// </summary>
	internal class Configuration
	{
		internal static bool PreIntegration
		{
			get { return "true".Equals(Setting("PreIntegration"), StringComparison.OrdinalIgnoreCase); }
		}

		internal static bool Debug
		{
			get { return "true".Equals(Setting("Debug"), StringComparison.OrdinalIgnoreCase); }
		}

		internal static ConnectionType ConnectionType
		{
			// Anything other than HTTP gives HTTPS, as in TransactionClient.GetUrl.
			get { return "HTTP".Equals(Setting("ConnectionType"), StringComparison.OrdinalIgnoreCase) ? ConnectionType.HTTP : ConnectionType.HTTPS; }
		}

		internal static string Host
		{
			get { return Setting("Host"); }
		}

		internal static int Port
		{
			get { return Convert.ToInt32(Setting("Port")); }
		}

		internal static string Path
		{
			get { return Setting("Path"); }
		}

		// The file is opened by name rather than through ConfigurationManager.AppSettings: on Mono,
		// in an application domain that a host creates (the test runner's), once System.Web has been
		// used (HttpUtility does), AppSettings answers from the web configuration instead of the
		// application's file.
		private static readonly KeyValueConfigurationCollection settings = ConfigurationManager.OpenMappedExeConfiguration(
			new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile },
			ConfigurationUserLevel.None).AppSettings.Settings;

		private static string Setting(string name)
		{
			KeyValueConfigurationElement setting = settings["Renvitix." + name];
			return setting == null ? null : setting.Value;
		}
	}
}
