/*
 * Looks up one switch by name and prints what is known about it. The command registers under
 * "getInfo" or "gi" and takes the switch name as its single argument. On execution it asks the
 * switch manager singleton for that switch's info and passes the result to the shared result
 * output. Lookup failures of two exception types are reported as operation errors instead of
 * producing output.
 */
using System;
using System.Configuration;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.CommandLine.Commands.Diagnostics.Switches
{
    public class GetInfoCommand : CommonCommandBase
    {
        public GetInfoCommand(CommandLineApplication application, CommandBase parentCommand) :
            base(application.PassThroughNonNull(nameof(application)), parentCommand, parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Get and display information about specified switch";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.PassThroughNonNull(nameof(parentCommand))
                .AddCommand("getInfo|gi", app => _ = new GetInfoCommand(app, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            GetInfo(_switchName!);
            return true;
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // The first callback resets the stored name to empty and the second stores the
            // argument's value, so GetInfo receives whatever the last callback left in
            // _switchName.
            AddArgument("switchName", "Name of the switch to get",
                (application, argument) => _switchName = "",
                (application, argument) => _switchName = argument.ValueNotNull());
            AddParameter("switchName", "<string>");
        }

        private void GetInfo(string switchName)
        {
            SwitchInfo switchInfo;
            // Only configuration and invalid-operation errors are caught. Each one prints an error
            // and returns without output, while ExecuteCommand still returns true, and any other
            // exception propagates.
            try
            {
                switchInfo = SwitchManager.Instance.GetSwitchInfo(switchName);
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
            OutputResult(switchInfo, "Switch info");
            return;

        }

        private string _switchName = "";

    }
}
