/*
 * Shows the exception recorded by the nearest interactive ancestor command, either as the
 * exception value itself or as a list of descend entries built by ExceptionUtilities. Reset clears
 * the --value flag before registering the option again, so each parse starts from the descend
 * view. ExecuteCommand refuses to run unless the ancestor it finds is interactive.
 */
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Commands
{
    public class ErrorQCommand : CommonCommand
    {
        public ErrorQCommand([NotNull] CommandLineApplication application, [NotNull] CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), parentCommand, Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, null)
        {
            application.Description = "Show error information from the last command";
        }

        public static void AddToParent([NotNull] CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            // Registers under the aliases "error?" and "er?"; the factory captures parentCommand,
            // so every instance it creates is tied to that same parent.
            parentCommand.AddCommand("error?|er?", (application) => new ErrorQCommand(application, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            var parentCommand = this.ParentCommand?.FindAncestorCommand<CommonCommandBase>();
            // A missing ancestor and a non-interactive one are handled the same way: a usage
            // error, ExitCode 1 and a false result.
            if ((parentCommand == null) || (!parentCommand.IsInteractive))
            {
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                this.Application.UsageError("This command must be run interactively.");
                this.ExitCode = 1;
                return false;
            }

            this.ShowError(parentCommand);

            return true;
        }

        private bool _value;

        protected override void Reset([CanBeNull] CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // This reset is needed because the option callback only ever sets the flag to true;
            // without it, a --value from an earlier run would carry over into the next one.
            this._value = false;

            this.AddOption("--value|-v", "Display the error as a value and not as an exception descend", CommandOptionType.NoValue,
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                (_, __) => { _value = true; });
        }

        private void ShowError([NotNull] CommonCommandBase parentCommand)
        {
            var lastError = parentCommand.Error;
            // There are three outcomes: a warning when no error is stored, the raw exception when
            // --value was given, and otherwise its descend infos.
            if (lastError == null)
            {
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                this.GenericInteraction.Warning(this.ServiceProvider, "No error.", null);
            }
            else if (this._value)
            {
                this.OutputResult(lastError, "Error");
            }
            else
            {
                this.OutputResult(ExceptionUtilities.GetDescendInfos(lastError), "Error descend");
            }
        }
    }
}
