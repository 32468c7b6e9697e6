/*
 * Stores a string in a user variable, as the "set" ("s") command. Reset registers a name argument
 * and a value argument; each is cleared to empty while parsing and then copied from the command
 * line. RunCommand hands both to UserVariableParameterResolver.SetVariable, matching names
 * case-insensitively unless ProgramOptions.CaseSensitive is set.
 */
using System;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Persistence.Extensions;

namespace BriviNex.CommandLine.Commands.Variable
{
    // --- Main Structure ---

    class SetCommand : CommonCommandBase
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="SetCommand"/> class.
        /// </summary>
        ///
        protected SetCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                  Always.PassThroughNonNull(parentCommand).ServiceProvider
                  , null, -1)
        {
            application.Description = "Set a variable value to a specified string";
        }

        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            parentCommand.AddCommand("set|s",
                (CommandLineApplication app) => { var _ = new SetCommand(app, parentCommand); }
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
            AddArgument("value", "The string value to be set",
                (CommandLineApplication _, CommandArgument argument) => //  <---- Parser populating method
                {
                    _value = "";
                },
                (CommandLineApplication _, CommandArgument argument) => //  <---- Execution method
                {
                    // The text is kept as given. Unlike let, this command does no expression
                    // evaluation, so an argument "1+2" is passed on as the string "1+2".
                    _value = argument.ValueNotNull();
                    // System.String
                }
            );
        }

        protected override int RunCommand()
        {
            // Passing _value as-is means the variable is given a string. The inverted
            // CaseSensitive flag makes "Name" and "name" refer to the same variable when
            // CaseSensitive is false.
            UserVariableParameterResolver.SetVariable(_name, !ProgramOptions.CaseSensitive, _value);
            return 0;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Static, so both fields are shared by every SetCommand instance.
        /// </summary>
        private static string _name = "";
        private static string _value = "";

        #endregion
    }
}
