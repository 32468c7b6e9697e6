/*
 * Prints diagnostic details about the running application instance: its two store file providers,
 * its configuration path and the current configuration file contents. ExecuteCommand runs Dump,
 * which gets the contents through ReadConfigurationToString. If that read fails, a warning takes
 * the place of the contents, and the earlier lines still appear.
 */
using System;
using System.IO;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.IO.Extensions;


namespace BriviNex.CommandLine.Commands.Application
{
    public class ConfigurationCommand : CommonCommandBase
    {
        public ConfigurationCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), parentCommand, Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Show information about the configuration";
        }

        /// <summary>
        /// The factory lambda captures parentCommand, so each instance it creates is built with
        /// this parent and its ServiceProvider.
        /// </summary>
        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            // We need access to the parent class fields.
            parentCommand.AddCommand("configuration|c", app => new ConfigurationCommand(app, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            Dump();
            return true; // Do not continue processing
        }

        private void Dump()
        {
            var applicationInstance = ApplicationInstance.Running;

            // Providers
            GenericInteraction.Information(ServiceProvider, "User store file provider: ", applicationInstance.UserStoreFileProvider?.ToStringBetter());
            GenericInteraction.Information(ServiceProvider, "Roaming user store file provider: ", applicationInstance.RoamingUserStoreFileProvider?.ToStringBetter());

            // Path
            GenericInteraction.Information(ServiceProvider, "Application configuration path: ", applicationInstance.AppConfigurationPath);

            // Configuration file contents
            var exception = ReadConfigurationToString(out var configurationString);
            if (exception != null)
            {
                GenericInteraction.Warning(ServiceProvider, "Failure reading configuration to string", exception);
            }
            else
            {
                GenericInteraction.Information(ServiceProvider, "Current application configuration:");
                GenericInteraction.Information(ServiceProvider, "", configurationString);
            }
        }

        /// <summary>
        /// Returns the first failure reported by either Try call, or null on success with the text
        /// in configurationString. On any failure configurationString stays null. Exceptions that
        /// are thrown rather than returned are not caught here.
        /// </summary>
        private Exception ReadConfigurationToString(out string configurationString)
        {
            configurationString = null;
            var applicationInstance = ApplicationInstance.Running;
            Stream stream = null;
            // The finally block disposes the stream on every exit, including both early returns.
            // The stream stays null when creation fails, which is why the dispose call is
            // null-conditional.
            try
            {
                var exception = applicationInstance.TryCreateAppConfigurationStream(false, out stream);
                if (exception != null)
                    return exception;
                exception = stream.TryReadToString(out configurationString);
                if (exception != null)
                    return exception;
            }
            finally
            {
                stream?.Dispose();
            }
            return null;
        }
    }
}
