/*
 * Copies the major and minor version values of an SDK configuration version into a library
 * configuration version. The method named UAConfigurationVersion does the copying, and CreateFrom
 * applies it to a new object.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities
{
	/// <summary>
	/// Contains utilities for class UAConfigurationVersion.
	/// </summary>
	internal static class UAConfigurationVersionUtilities
	{
		/// <summary>
		/// Overwrites both version properties of the target and touches no other state.
		/// </summary>
		public static void UAConfigurationVersion(BriviNex.EasyOpc.UA.PubSub.Configuration.UAConfigurationVersion uaConfigurationVersion, Opc.Ua.ConfigurationVersionDataType sdkConfigurationVersion)
		{
			uaConfigurationVersion.MajorVersionTime = sdkConfigurationVersion.MajorVersion;
			uaConfigurationVersion.MinorVersionTime = sdkConfigurationVersion.MinorVersion;
		}

		[NotNull]
		public static BriviNex.EasyOpc.UA.PubSub.Configuration.UAConfigurationVersion CreateFrom(Opc.Ua.ConfigurationVersionDataType sdkConfigurationVersion)
		{
			var uaConfigurationVersion = new BriviNex.EasyOpc.UA.PubSub.Configuration.UAConfigurationVersion();
			UAConfigurationVersion(uaConfigurationVersion, sdkConfigurationVersion);
			return uaConfigurationVersion;
		}
	}
}
