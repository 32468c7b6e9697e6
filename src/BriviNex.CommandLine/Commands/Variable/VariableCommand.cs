/*
 * Groups the variable commands under "!variable" ("!var"), and each Reset re-adds get, let, remove
 * and set as subcommands after the base reset. Run on its own, it lists every user variable under
 * the caption "Variables", as a dictionary from name to a ValueInfo wrapping the stored value.
 */
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.CommandLine.Commands.Variable
{
    // --- Main Structure ---

    class VariableCommand : CommonCommandBase
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableCommand"/> class.
        /// </summary>
        ///
        protected VariableCommand(CommandLineApplication application, CommonCommandBase parentCommand) : base(Always.PassThroughNonNull(application),
            Always.PassThroughNonNull(parentCommand),
            Always.PassThroughNonNull(parentCommand).ServiceProvider
            , null
            , -1)
        {
            application.Description =
                "Displays and/or manipulates command variables, which are also used in macro expansions.";
        }

        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            parentCommand.AddCommand("!variable|!var",
                (CommandLineApplication app) => { var _ = new VariableCommand(app, parentCommand); }
            );
        }

        #endregion

        #region Overridden Methods

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // Subcommands
            GetCommand.AddToParent(this);
            LetCommand.AddToParent(this);
            RemoveCommand.AddToParent(this);
            SetCommand.AddToParent(this);
        }

        protected override int RunCommand()
        {
            // ToDictionary keeps each key unchanged and wraps each value, so a variable "x"
            // holding 5 shows as "x" mapped to a ValueInfo for 5. OutputResult writes it out
            // directly instead of setting a result object.
            OutputResult(UserVariableParameterResolver.ToDictionary(pair => pair.Key, pair => new ValueInfo(pair.Value)),
                "Variables");

            return 0;
        }

        #endregion
    }
}
