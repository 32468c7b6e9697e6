/*
 * Reads or writes the program options held by the parent command, depending on whether a value was
 * given. The key and typed-value arguments are stored in static fields by their callbacks.
 * RunCommand then either evaluates the key as a property path on ProgramOptions and outputs the
 * result, or passes the key and value to EvaluateSetObjectPropertyPair.
 */
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    internal class OptionCommand : CommonCommandBase
    {
        protected OptionCommand([NotNull] CommandLineApplication application, [NotNull] CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, -1)
        {
            application.Description = "Set a program option value, or display one or all program options";
        }

        public static void AddToParent([NotNull] CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("!option|!op", (application) => new OptionCommand(application, parentCommand));
        }

        /// <summary>
        /// Like _typedValue below, this field is static, so both are shared by all instances and
        /// overwritten on each parse by the argument callbacks.
        /// </summary>
        [Browsable(false), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string _key = "";

        [Browsable(false), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string _typedValue = "";

        protected override void Reset([CanBeNull] CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // For each argument, the first callback resets its field to "" and the second stores
            // the text that was given.
            this.AddArgument("key", "Name of a property or a path",
                (_1, _2) => { _key = ""; },
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                (_, argument) => { _key = argument.ValueNotNull(); });
            this.AddArgument("typedValue", "The typed value to be set",
                (_1, _2) => { _typedValue = ""; },
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                (_, argument) => { _typedValue = argument.ValueNotNull(); });
        }

        protected override int RunCommand()
        {
            // All required checks are done by command parameter binding
            // ReSharper disable once ExceptionNotDocumentedOptional
            var programOptions = this.ParentCommand.ProgramOptions;

            // An empty typed value selects the read path, so "!option Color" shows one option and
            // "!option Color Red" sets it. As a result, an empty string cannot be written through
            // this command.
            if (string.IsNullOrEmpty(_typedValue))
            {
                // GET
                var value = this.EvaluateGetObjectPropertyPath(_key, programOptions);
                // With no key the caption is "Program options"; with the key Color it is "Program
                // option 'Color'".
                this.OutputResult(value, string.IsNullOrEmpty(_key)
                    ? "Program options"
                    : $"Program option '{_key}'");
            }
            else
            {
                // SET
                this.EvaluateSetObjectPropertyPair(_key, _typedValue, programOptions);
            }

            return 0;
        }
    }
}
