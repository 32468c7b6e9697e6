/*
 * Reads the current value of one named switch and prints it. The command registers under
 * "getValue" or "gv" and takes the switch name as its only argument. On execution it queries the
 * switch manager singleton and passes the returned string to the shared result output. Two kinds
 * of lookup failure are shown as operation errors, and in that case no value is output.
 */
using System;
using System.Configuration;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.CommandLine.Commands.Diagnostics.Switches
{
    public class GetValueCommand : CommonCommandBase
    {
        public GetValueCommand(CommandLineApplication application, CommandBase parentCommand) :
            base(application.PassThroughNonNull(nameof(application)), parentCommand, parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Get and display value of the specified switch";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.PassThroughNonNull(nameof(parentCommand))
                .AddCommand("getValue|gv", app => _ = new GetValueCommand(app, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            GetValue(_switchName!);
            return true;
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // The first callback sets the name back to empty and the second records the supplied
            // argument; GetValue is called with the field as those callbacks left it.
            AddArgument("switchName", "Name of the switch to get",
                (application, argument) => _switchName = "",
                (application, argument) => _switchName = argument.ValueNotNull());
            AddParameter("switchName", "<string>");
        }

        private void GetValue(string switchName)
        {
            string switchValue;
            // Configuration errors and invalid-operation errors from the lookup are turned into an
            // error message followed by an early return. ExecuteCommand reports success
            // regardless, and exceptions of other types are not caught here.
            try
            {
                switchValue = SwitchManager.Instance.GetSwitchValue(switchName);
            }
            catch (ConfigurationErrorsException exception)
            {
                OutputOperationError(exception);
                return;
            }
            catch (InvalidOperationException exception)
            {
                OutputOperationError(exception);
                return;
            }
            // Output the list with respect to output format
            OutputResult(switchValue, "Switch value");
            return;

        }

        private string _switchName = "";

    }
}
