/*
 * Adds an "!execute" subcommand that reads a script file name and up to nine script arguments into
 * one list. It hands that list to the parent command's ExecuteScriptFile, whose return value
 * becomes the exit code. The list is cleared on every Reset and filled by the argument callbacks,
 * so RunCommand only sees values from the current parse.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    internal class ExecuteCommand : CommonCommand
    {
        protected ExecuteCommand([NotNull] CommandLineApplication application, [NotNull] CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, -1)
        {
            application.Description = "Executes a command script from a file";
        }

        public static void AddToParent([NotNull] CommonCommand parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("!execute|!x", (application) => new ExecuteCommand(application, parentCommand));
        }

        /// <summary>
        /// Index 0 holds the script file path, and indexes 1 to 9 hold argument1 to argument9 in
        /// order.
        /// </summary>
        private readonly List<string> _scriptArgumentList = new List<string>();

        protected override void Reset([CanBeNull] CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // Without this clear, arguments from an earlier run would stay in any slots that the
            // current run leaves unset.
            this._scriptArgumentList.Clear();

            // Reason for suppression: https://github.com/dotnet/docs/issues/4697
            // ReSharper disable once ExceptionNotDocumentedOptional
            this.AddArgument("filePathAndName", "The name of the script file to execute",
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                (_, argument) => this._scriptArgumentList.SetAtOrAdd(0, argument.ValueNotNull()));

            for (var index = 1; index <= 9; index++)
            {
                // A C# for loop shares one variable across all iterations, so without this copy
                // every callback would see the final value 10 instead of its own index.
                var index1 = index;
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                this.AddArgument($"argument{index}", $"Argument #{index} of the script",
                    // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                    // ReSharper disable once ExceptionNotDocumentedOptional
                    (_, argument) => this._scriptArgumentList.SetAtOrAdd(index1, argument.ValueNotNull()));
            }
        }

        /// <summary>
        /// The cast to CommonCommand holds for instances made through AddToParent, which only
        /// accepts a CommonCommand parent.
        /// </summary>
        protected override int RunCommand()
        {
            // All required checks are done by command parameter binding
            // ReSharper disable once ExceptionNotDocumentedOptional
            return ((CommonCommand)this.ParentCommand).ExecuteScriptFile(this._scriptArgumentList);
        }
    }
}
