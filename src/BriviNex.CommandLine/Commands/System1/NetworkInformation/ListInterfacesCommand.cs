/*
 * Lists the local machine's network interfaces as the leaf command "listInterfaces" ("li").
 * ExecuteCommand calls ShowInterfaces, which fetches the interfaces inside TryOperation and, only
 * when that succeeds, stores the array as the command's result under the caption "Network
 * interfaces".
 */
using System.Net.NetworkInformation;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.System1.NetworkInformation
{
    // --- Main Structure ---

    public class ListInterfacesCommand : ActionCommand
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="ListInterfacesCommand"/> class.
        /// </summary>
        ///
        public ListInterfacesCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), parentCommand, null, null)
        {
            application.Description = "Show information that describes all network interfaces on the local computer";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            parentCommand.AddCommand("listInterfaces|li",
                (CommandLineApplication app) => { var _ = new ListInterfacesCommand(app, parentCommand); }
            );
        }

        #endregion

        #region Protected Methods

        #region Overridden Methods

        protected override bool ExecuteCommand()
        {
            ShowInterfaces();
            // Returns true even when the lookup failed, so a failure shows up only as a result
            // that was never set, not in this return value.
            return true;
        }

        #endregion

        #endregion

        #region Private Methods

        private void ShowInterfaces()
        {
            // Assigned inside the lambda and still null if TryOperation reports failure, which is
            // why the early return must come before SetResultObject.
            NetworkInterface[] interfaces = null;
            if (!TryOperation("Getting all network interfaces...",
                () => { interfaces = NetworkInterface.GetAllNetworkInterfaces(); }))
            {
                return;
            }
            SetResultObject(interfaces, "Network interfaces");
        }

        #endregion
    }
}
