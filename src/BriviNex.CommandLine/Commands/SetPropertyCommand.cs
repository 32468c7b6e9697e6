using Alba.CsConsoleFormat;
using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!setProperty' command.
    /// </summary>
    internal class SetPropertyCommand : CommonCommandBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">CommandLineApplication.</param>
        /// <param name="parentCommand">Parent command.</param>
        protected SetPropertyCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                Always.PassThroughNonNull(parentCommand).ServiceProvider, interactiveUsage: -1)
        {
            // An interactive usage of -1 makes interactive help list the arguments.
            application.Description = "Set command property to a given value (see documentation)";
        }

        /// <summary>
        /// Adds the '!setProperty' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand">Parent command.</param>
        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // The target defaults to the parent command itself, which lets the properties of a
            // command be set. Subclasses redirect this through GetTargetObject.
            parentCommand.AddCommand("!setProperty|!sp", application => { new SetPropertyCommand(application, parentCommand); });
        }

        /// <summary>
        /// Returns the target object.
        /// </summary>
        protected virtual object GetTargetObject()
        {
            return ParentCommand;
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <param name="parentCommand"></param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // Both arguments reset to empty on every run, so an omitted argument reaches the
            // evaluation as an empty string.
            AddArgument("key", "Path to a property",
                application: (_, __) => _key = "",
                bind: (_, argument) => _key = argument.ValueNotNull());
            AddArgument("typedValue", "The typed value to be set",
                application: (_, __) => _typedValue = "",
                bind: (_, argument) => _typedValue = argument.ValueNotNull()
            );
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <returns></returns>
        protected override int RunCommand()
        {
            var targetObject = GetTargetObject();
            EvaluateSetObjectPropertyPair(_key, _typedValue, targetObject);
            return 0;
        }

        /// <summary>
        /// These fields are static, so all instances and subclasses such as SetCommand share them.
        /// Concurrent parses would overwrite each other's values.
        /// </summary>
        private static string _key = "";
        private static string _typedValue = "";

    } // class SetPropertyCommand
}
