/*
 * Deletes one user variable, as the "remove" ("r") command. Reset registers a single name
 * argument, cleared to empty while parsing and then copied from the command line. RunCommand
 * passes it to UserVariableParameterResolver.RemoveVariable, matching case-insensitively unless
 * ProgramOptions.CaseSensitive is set.
 */
using System;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Persistence.Stores.Extensions;

namespace BriviNex.CommandLine.Commands.Variable
{
    // --- Main Structure ---

    class RemoveCommand : CommonCommandBase
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveCommand"/> class.
        /// </summary>
        ///
        protected RemoveCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                  Always.PassThroughNonNull(parentCommand).ServiceProvider
                  , null, -1)
        {
            application.Description = "Removes a specified variable";
        }

        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            parentCommand.AddCommand("remove|r",
                (CommandLineApplication app) => { var _ = new RemoveCommand(app, parentCommand); }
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
                    // Reset to empty while parsing; the execution callback below supplies the name
                    // that RunCommand later uses.
                    _name = "";
                },
                (CommandLineApplication _, CommandArgument argument) => //  <---- Execution method
                {
                    _name = argument.ValueNotNull();
                    // System.String
                }
            );
        }

        protected override int RunCommand()
        {
            // Always returns 0 and sets no result, so nothing in this method reports whether a
            // variable by that name existed.
            UserVariableParameterResolver.RemoveVariable(_name, !ProgramOptions.CaseSensitive);
            return 0;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Static, so shared by every RemoveCommand instance.
        /// </summary>
        private static string _name = "";

        #endregion
    }
}
