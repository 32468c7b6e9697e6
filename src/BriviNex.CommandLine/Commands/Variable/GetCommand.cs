/*
 * Reads one user variable through the "get" ("g") command, which takes a variable name argument.
 * RunCommand looks the name up through UserVariableParameterResolver, matching case-insensitively
 * unless ProgramOptions.CaseSensitive is set. It stores the found value as the result under
 * "Variable value".
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Persistence.Stores.Extensions;

namespace BriviNex.CommandLine.Commands.Variable
{
    // --- Main Structure ---

    class GetCommand : ActionCommand
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="GetCommand"/> class.
        /// </summary>
        ///
        protected GetCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand), null, -1)
        {
            application.Description = "Get a variable value";
        }

        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            parentCommand.AddCommand("get|g",
                (CommandLineApplication app) => { var _ = new GetCommand(app, parentCommand); }
            );
        }

        #endregion

        #region Overridden Methods

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // Command arguments
            // ReSharper disable once RedundantLambdaParameterType
            AddArgument("name", "Name of a variable",
                (CommandLineApplication _, CommandArgument argument) => //  <---- Parser populating method
                {
                    // The populating callback only resets the name to empty; the actual name is
                    // copied in by the execution callback below.
                    _name = "";
                },
                (CommandLineApplication _, CommandArgument argument) => //  <---- Execution method
                {
                    _name = argument.ValueNotNull();
                }
            );
        }

        protected override int RunCommand()
        {
            // The flag passed is the inverse of CaseSensitive. With CaseSensitive false, "Path"
            // and "path" name the same variable.
            object variable = UserVariableParameterResolver.GetVariable(_name, !ProgramOptions.CaseSensitive);
            SetResultObject(variable, "Variable value");
            return 0;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Static, so every GetCommand instance reads and writes this one name.
        /// </summary>
        private static string _name = "";

        #endregion
    }
}
