#region Using directives

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Provides parameters for the routed "CheckCommandEnabled" event.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UICheckCommandEnabledEventArgs : UIExecuteCommandEventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UICheckCommandEnabledEventArgs(
            [NotNull] UICommand command,
            [NotNull] UICommandEventArgs commandEventArgs)
            : base(command, commandEventArgs)
        {
            // These checks repeat the base constructor's preconditions, so the contract tools see
            // them declared on this type too.
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(commandEventArgs, nameof(commandEventArgs));
        }

        /// <summary>
        /// Indicates whether the command can be executed.
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
