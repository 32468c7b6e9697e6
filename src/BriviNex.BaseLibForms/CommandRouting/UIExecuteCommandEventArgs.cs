using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Arguments for the event with a command execution.
    /// </summary>
    [ComVisible(false)]
    public class UIExecuteCommandEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="command">A <see cref="UICommand"/> object for the command that the event is about.</param>
        /// <param name="commandEventArgs">The command event arguments.</param>
        public UIExecuteCommandEventArgs([NotNull] UICommand command, [NotNull] UICommandEventArgs commandEventArgs)
        {
            // Both arguments must be non-null. The Command and CommandEventArgs getters are marked
            // NotNull and return these fields without further checks.
            Always.RequiresNotNull(command, nameof(command));
            Always.RequiresNotNull(commandEventArgs, nameof(commandEventArgs));
            _command = command;
            _commandEventArgs = commandEventArgs;
            // A new event starts with no result, so ToString leaves out the result part until a
            // handler sets one.
            CommandResult = UICommandResult.None;
        }

        /// <summary>
        /// Gets the <see cref="UICommand"/> object for the command.
        /// </summary>
        [NotNull]
        public UICommand Command
        {
            get => _command;
        }

        /// <summary>
        /// Gets the command event arguments.
        /// </summary>
        [NotNull]
        public UICommandEventArgs CommandEventArgs
        {
            get => _commandEventArgs;
        }

        /// <summary>
        /// Gets or sets the command result.
        /// </summary>
        public UICommandResult CommandResult { get; set; }

        /// <summary>
        /// Gets or sets the command target that should continue on the routing, as suggested by the command sender.
        /// </summary>
        [CanBeNull]
        public IUICommandRoutingTarget ContinueTargetSuggestion { get; set; }

        /// <summary>
        /// Returns a string representation of the object, suitable for debugging.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            string s = string.Format(CultureInfo.CurrentCulture, "Command = {0}", Command);
            // This uses value equality, not identity. Any plain UICommandEventArgs whose Data is
            // null equals Empty and prints no braces, while a derived type never equals Empty and
            // is always shown.
            if (CommandEventArgs != UICommandEventArgs.Empty)
                // Is not empty - then let the arguments output their info
                s += string.Format(CultureInfo.CurrentCulture, " {{{0}}}", CommandEventArgs);
            if (CommandResult != UICommandResult.None)
                s += string.Format(CultureInfo.CurrentCulture, " -> {0}", CommandResult);
            return s;
        }

        /// <summary>
        /// Hidden in the debugger because the Command and CommandEventArgs properties show the same
        /// values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UICommand _command;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UICommandEventArgs _commandEventArgs;

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
