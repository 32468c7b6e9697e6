/*
 * Runs a ping test against a host name or address supplied as an argument, registered as
 * "pingTest|pt". ExecuteCommand passes the argument to PingTest. PingTest announces the test
 * through InteractionProvider, calls PingUtilities.PingTest and stores the returned result as the
 * command's result object with the text "Success".
 */
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Interaction.Extensions;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.CommandLine.Commands.System.NetworkInformation
{

// ReSharper disable once InconsistentNaming

    public class PingTestCommand : ActionCommand
    {
        /// <summary>
        /// Empty until the argument is supplied; an empty value is passed to PingTest as it stands.
        /// </summary>
        private string _hostNameOrAddress = "";


        public PingTestCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand)
        {
            application.Description = "Test whether a remote computer is accessible over the network";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("pingTest|pt", app => new PingTestCommand(app, parentCommand));
        }


        /// <summary>
        /// Always returns true; the ping outcome is carried by the result object rather than by
        /// this return value.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            PingTest(_hostNameOrAddress);
            return true;
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddArgument(
                "hostNameOrAddress", "The computer that is the destination for the ICMP echo message",
                (application, argument) => _hostNameOrAddress = "",
                (application, argument) => _hostNameOrAddress = argument.ValueNotNull());
        }
        

        /// <summary>
        /// The attribute tags the parameter with DnsComputerNameValueDomain; this method body
        /// itself does no check on the value.
        /// </summary>
        private void PingTest([ValueDomain(typeof(DnsComputerNameValueDomain))] string hostNameOrAddress)
        {
            InteractionProvider.Information(
                ServiceProvider, "Performing ping test to '", hostNameOrAddress, "'...");

            var pingTestResult = PingUtilities.PingTest(InteractionProvider, ServiceProvider, hostNameOrAddress, true);
            SetResultObject(pingTestResult, "Success");
        }
    }

}
