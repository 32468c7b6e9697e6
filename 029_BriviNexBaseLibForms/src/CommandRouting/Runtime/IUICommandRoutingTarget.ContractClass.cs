/*
 * Declares Code Contracts for the routing-target interface through ContractClassFor. Both command
 * methods require a non-null command and args and promise a non-null UICommandResultInformation.
 * UpdateUI and ObservableControl stay abstract, so they carry no conditions.
 */
#region Using Directives

using System.Diagnostics.Contracts;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    [ContractClassFor(typeof(IUICommandRoutingTarget))]
    abstract class IUICommandRoutingTargetContract : IUICommandRoutingTarget
    {
        /// <summary>
        /// The ref isEnabled flag is not constrained here. Only the command, the args and the
        /// result carry conditions.
        /// </summary>
        public UICommandResultInformation CheckCommandEnabled(ref bool isEnabled, UICommand command, UICommandEventArgs args)
        {
            ContractUtils.RequiresNotNull(command, "command");
            ContractUtils.RequiresNotNull(args, "args");
            ContractUtils.EnsuresNotNullResult<UICommandResultInformation>();
            return default(UICommandResultInformation);
        }

        public UICommandResultInformation ExecuteCommand(UICommand command, UICommandEventArgs args)
        {
            ContractUtils.RequiresNotNull(command, "command");
            ContractUtils.RequiresNotNull(args, "args");
            ContractUtils.EnsuresNotNullResult<UICommandResultInformation>();
            return default(UICommandResultInformation);
        }

        /// <summary>
        /// No contract is stated for this member, so implementers are free in how they refresh the
        /// UI.
        /// </summary>
        public abstract void UpdateUI();

        public abstract Control ObservableControl { get; }
    }
}
