/*
 * Reads a property path given as the "key" argument and prints the value found on a target object.
 * By default the target is the parent command, and subclasses change it by overriding
 * GetTargetObject. The argument callbacks store the path in a static field, and RunCommand then
 * resolves it with EvaluateGetObjectPropertyPath and outputs the result.
 */
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Commands
{
    internal class GetPropertyCommand : CommonCommandBase
    {
        protected GetPropertyCommand([NotNull] CommandLineApplication application, [NotNull] CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, -1)
        {
            application.Description = "Get command property and display its value (see documentation)";
        }

        public static void AddToParent([NotNull] CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("!getProperty|!gp", (application) => new GetPropertyCommand(application, parentCommand));
        }

        /// <summary>
        /// Because this field is static, it is shared by every instance of this class and of its
        /// subclasses, and each parse overwrites it through the argument callbacks.
        /// </summary>
        [Browsable(false), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string _key = "";

        protected virtual object GetTargetObject()
        {
            return this.ParentCommand;
        }

        protected override void Reset([CanBeNull] CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The first callback resets the key to "" and the second stores the text that was
            // given.
            this.AddArgument("key", "Path to a property",
                (_1, _2) => { _key = ""; },
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                (_, argument) => { _key = argument.ValueNotNull(); });
        }

        protected override int RunCommand()
        {
            // All required checks are done by command parameter binding
            // ReSharper disable once ExceptionNotDocumentedOptional
            var targetObject = this.GetTargetObject();
            var value = this.EvaluateGetObjectPropertyPath(_key, targetObject);
            this.OutputResult(value, "Property value");

            return 0;
        }
    }
}
