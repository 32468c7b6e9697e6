using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!set' command.
    /// </summary>
    internal class SetCommand : SetPropertyCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">CommandLineApplication.</param>
        /// <param name="parentCommand">Parent command.</param>
        protected SetCommand(CommandLineApplication application, TargetObjectCommand parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand))
        {
            // This description replaces the one set by the base constructor.
            application.Description = "Set target property to a given value";
        }

        /// <summary>
        /// Adds the '!set' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand">Parent command.</param>
        public static void AddToParent(TargetObjectCommand parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            parentCommand.AddCommand("set", application => { new SetCommand(application, parentCommand); });
        }

        /// <summary>
        /// Returns the target object.
        /// </summary>
        protected override object GetTargetObject()
        {
            // The cast holds because AddToParent and the constructor accept only a
            // TargetObjectCommand. Reading Target may create the object lazily at this point.
            return ((TargetObjectCommand)ParentCommand).Target;
        }

    } // class SetCommand
}
