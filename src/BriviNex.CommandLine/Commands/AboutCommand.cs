/*
 * Adds an "about" subcommand to a parent command. When run, it looks up a legal information
 * provider from the application assembly, passes it to the application's about display and reports
 * success.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Reflection.Utilities;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Command displaying license information.
    /// </summary>
    /// <seealso cref="CommandBase" />
    internal class AboutCommand : CommonCommand
    {
        public AboutCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand, Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Displays software information and legal notices";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("about", app => new AboutCommand(app, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            var assembly = AssemblyUtilities.ApplicationAssembly;
            // If no application assembly is found, the null-conditional yields null, and ShowAbout
            // receives null instead of failing here.
            var legalInfoProvider = assembly?.GetLegalInfoProvider();
            Application.ShowAbout(legalInfoProvider);
            // The result is true whatever the lookup found.
            return true;
        }
    }
}
