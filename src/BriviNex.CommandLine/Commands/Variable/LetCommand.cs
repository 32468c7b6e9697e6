/*
 * Assigns a user variable from an evaluated expression, as the "let" ("l") command. Reset
 * registers a name argument and an expression argument; each is reset to empty while parsing and
 * then copied from the command line. It also documents the expression as either a $-prefixed
 * variable reference or a typed value. RunCommand evaluates the expression through the interactive
 * command and stores the resulting object under the name, matching names case-insensitively unless
 * ProgramOptions.CaseSensitive is set.
 */
using System;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Persistence.Extensions;

namespace BriviNex.CommandLine.Commands.Variable
{
    // --- Main Structure ---

    class LetCommand : CommonCommandBase
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="LetCommand"/> class.
        /// </summary>
        ///
        protected LetCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                  Always.PassThroughNonNull(parentCommand).ServiceProvider
                  , null, -1)
        {
            application.Description = "Let a variable be a value given by an expression";
        }

        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            parentCommand.AddCommand("let|l",
                (CommandLineApplication app) => { var _ = new LetCommand(app, parentCommand); }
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
                    _name = "";
                },
                (CommandLineApplication _, CommandArgument argument) => //  <---- Execution method
                {
                    _name = argument.ValueNotNull();
                    // System.String
                }
            );
            // ReSharper disable once RedundantLambdaParameterType
            AddArgument("expression", "An expression representing the new value of the variable",
                (CommandLineApplication _, CommandArgument argument) => //  <---- Parser populating method
                {
                    _expression = "";
                },
                (CommandLineApplication _, CommandArgument argument) => //  <---- Execution method
                {
                    _expression = argument.ValueNotNull();
                    // System.String
                }
            );
            // Help text for the expression: either "$" followed by a variable name, or whatever
            // typed-value syntax StockParameters.TypedValue describes for this command.
            AddParameter("expression", $"$<variableName>|{StockParameters.TypedValue(this)}");
        }

        protected override int RunCommand()
        {
            // Unlike set, which passes the raw string, this command evaluates the expression
            // first. The stored value is whatever object the evaluation returns, not necessarily a
            // string.
            object value = InteractiveCommand.EvaluateObject(_expression);
            UserVariableParameterResolver.SetVariable(_name, !ProgramOptions.CaseSensitive, value);
            return 0;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Both fields are static and so shared by every LetCommand instance.
        /// </summary>
        private static string _name = "";
        private static string _expression = "";

        #endregion
    }
}
