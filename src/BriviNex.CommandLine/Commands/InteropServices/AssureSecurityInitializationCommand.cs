using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime.InteropServices;
using McMaster.Extensions.CommandLineUtils;


namespace BriviNex.CommandLine.Commands.InteropServices
{
    /// <summary>
    /// Represents a command that performs assurance of COM security initialization.
    /// </summary>
    public class AssureSecurityInitializationCommand : ActionCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AssureSecurityInitializationCommand(CommandLineApplication application, CommandBase parentCommand) :
            base(Always.PassThroughNonNull(application, nameof(application)), parentCommand)
        {
            application.Description = "Assure that COM security is initialized";
        }

        /// <summary>
        /// Adds the command to the specified parent command.
        /// </summary>
        public static void AddToParent(CommandBase parentCommand)
        {
            // Checks parentCommand up front, because the lambda below uses it only later, when the
            // command is built.
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            parentCommand.AddCommand(
                "assureSecurityInitialization|asi",
                app =>
                {
                    new AssureSecurityInitializationCommand(app, parentCommand);
                });
        }

        /// <summary>
        /// <c>Overridable</c>. The method implements the body of command execution. Commands are heavily based on their base
        /// classes, overriding one or more members of a chain of base classes. This method is one of these overridable
        /// members.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            AssureSecurityInitialization();
            return true;
        }

        /// <summary>
        /// <c>Value</c> implementation. Assures that COM security is initialized.
        /// </summary>
        private void AssureSecurityInitialization()
        {
            // The call returns a result object instead of throwing, so failure is read from
            // Succeeded.
            ValueResult<bool> result = ComManagement.Instance.AssureSecurityInitialization();
            if (result.Succeeded)
            {
                // The boolean is reported under the label "Made system call", so it tells whether
                // this run made the system call.
                SetResultObject(result.Value, "Made system call");
            }
            else
            {
                // The failure is recorded as the command error; ExecuteCommand still returns true.
                SetError(result.Exception);
            }
        }
    }
}
