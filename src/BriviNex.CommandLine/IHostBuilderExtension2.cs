using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine
{
    /// <summary>
    /// Provides extension methods for the <see cref="IHostBuilder"/> interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class IHostBuilderExtension2
    {
        /// <summary>
        /// Adds INI configuration sources for "appsettings.{Environment.EnvironmentName}.ini" and
        /// (specifically to fix bug in ConfigureAppConfiguration) "appsettings.ini".
        /// </summary>
        public static IHostBuilder ConfigureIniConfiguration(this IHostBuilder hostBuilder, bool reloadOnChange)
        {
            Always.RequiresNotNull(hostBuilder, "hostBuilder");

            return hostBuilder.ConfigureAppConfiguration(
                (hostingContext, config) =>
                    {
                        IHostEnvironment env = hostingContext.HostingEnvironment;
                        // Sources added later override earlier ones, so the environment-specific
                        // file takes precedence over appsettings.ini. Both files are optional.
                        config
                            .AddIniFile("appsettings.ini", true, reloadOnChange)
                            .AddIniFile("appsettings." + env.EnvironmentName + ".ini", true, reloadOnChange);
                    });
        }

        /// <summary>
        /// Adds XML configuration sources for "appsettings.{Environment.EnvironmentName}.xml" and
        /// (specifically to fix bug in ConfigureAppConfiguration) "appsettings.xml".
        /// </summary>
        public static IHostBuilder ConfigureXmlConfiguration(this IHostBuilder hostBuilder, bool reloadOnChange)
        {
            Always.RequiresNotNull(hostBuilder, "hostBuilder");

            return hostBuilder.ConfigureAppConfiguration(
                (hostingContext, config) =>
                    {
                        IHostEnvironment env = hostingContext.HostingEnvironment;
                        // As with the INI files, appsettings.xml is loaded first and the
                        // environment-specific file overrides it. A missing file is not an error.
                        config
                            .AddXmlFile("appsettings.xml", true, reloadOnChange)
                            .AddXmlFile("appsettings." + env.EnvironmentName + ".xml", true, reloadOnChange);
                    });
        }
    }
}
