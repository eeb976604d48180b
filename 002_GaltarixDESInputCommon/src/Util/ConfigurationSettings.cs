using System.Configuration;

namespace Galtarix.DES.Input.Common.Util
{
	public static class ConfigurationSettings
	{
		/// <summary>
		/// The appSettings value of this assembly's own .config file (Galtarix.DES.Input.Common.dll.config),
		/// or the default when the file or the key is missing.
		/// </summary>
		public static string GetAssemblySettingOrDefault(string key, string defaultValue)
		{
			try
			{
				Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(ConfigurationSettings).Assembly.Location);
				KeyValueConfigurationElement element = config.AppSettings.Settings[key];
				if (element != null)
				{
					return element.Value;
				}
			}
			catch (ConfigurationErrorsException)
			{
			}
			return defaultValue;
		}
	}
}
