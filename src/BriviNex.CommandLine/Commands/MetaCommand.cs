/*
 * Groups meta-commands under the single name "!". On each reset it adds a help option and
 * registers ErrorQCommand, so the error query is reached as a subcommand of "!".
 */
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    internal class MetaCommand : CommandBase
    {
        protected MetaCommand([NotNull] CommandLineApplication application, [NotNull] CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null)
        {
            application.Description = "Access meta-commands";
        }

        public static void AddToParent([NotNull] CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("!", (application) => new MetaCommand(application, parentCommand));
        }

        protected override void Reset([CanBeNull] CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The help option is added again after base.Reset on every reset, with -?, -h and
            // --help as its forms.
            this.Application.HelpOption("-?|-h|--help");

            // Reason for suppression: https://github.com/dotnet/docs/issues/4697
            // ReSharper disable once ExceptionNotDocumentedOptional
            ErrorQCommand.AddToParent(this);
        }
    }
}
