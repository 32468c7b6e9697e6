/*
 * Holds event data for executing one command: the command, its invocation args, and CommandResult
 * and ContinueTargetSuggestion values that handlers can set. These last two mirror the fields of
 * UICommandResultInformation. The constructor requires a non-null command and args, and the
 * invariant method keeps both backing fields non-null. ToString builds a short text that leaves
 * out parts still at their empty or default state.
 */
#pragma warning disable

#region Using Directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;
    
#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    [ComVisible(false)]
    public class UIExecuteCommandEventArgs : EventArgs
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UICommand _command;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UICommandEventArgs _commandEventArgs;

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UIExecuteCommandEventArgs([NotNull] UICommand command, [NotNull] UICommandEventArgs commandEventArgs)
        {
            // Both arguments are checked before the object exists, which keeps the invariant below
            // true from the start.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(command, "command");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(commandEventArgs, "commandEventArgs");
        }

        [NotNull]
        public UICommand Command
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UICommand>();
                return default(UICommand);
            }
        }

        [NotNull]
        public UICommandEventArgs CommandEventArgs
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UICommandEventArgs>();
                return default(UICommandEventArgs);
            }
        }

        /// <summary>
        /// This starts at default(UICommandResult), the enum's zero value, until a handler sets it.
        /// </summary>
        public UICommandResult CommandResult { get; set; }

        [CanBeNull]
        public IUICommandRoutingTarget ContinueTargetSuggestion { get; set; }

        public override string ToString()
        {
            string result = String.Format(CultureInfo.CurrentCulture, "Command = {0}", Command);
            // The != operator goes through UICommandEventArgs equality, not a reference
            // comparison.
            if (CommandEventArgs != UICommandEventArgs.Empty)
                result += String.Format(CultureInfo.CurrentCulture, ", EventArgs = {{{0}}}", CommandEventArgs);
            // The result is added only when it differs from the enum's zero value. For a command
            // whose text is Save, with data 5 and a non-default result X, the output is "Command =
            // Save, EventArgs = {Data = 5}, Result = X". With Empty args and the default result,
            // it is just "Command = Save".
            if (CommandResult != default(UICommandResult))
                result += String.Format(CultureInfo.CurrentCulture, ", Result = {0}", CommandResult);
            return result;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_command != null);
            Contract.Invariant(_commandEventArgs != null);
        }
    }
}
