using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{

/// <summary>
/// Instrumentation. Used for conditional display of tracing/debugging information.
/// </summary>
[ComVisible(false)]
public static class Instrumentation
{
    /// <summary>Value to be specified in a <see cref="BooleanSwitch"/> if we want it to be switched off.</summary>
    public const string DebugSwitchValue = "0";


    #region BriviNex.EventTracing

    /// <summary>
    /// BriviNex.EventTracing switches.
    /// </summary>
    #region Usage Example
    /// <example>
    /// <code>
    /// using BriviNex.BaseLib;
    /// if (Instrumentation.EventTracing.TraceLogEntriesSwitch.Enabled) Trace.WriteLine("Log Entry received.");
    /// </code>
    /// </example>
    #endregion
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Subnamespaces.")]
    [ComVisible(false)]
    public static class EventTracing
    {
        /// <summary>
        /// The third argument is the default value, used when configuration gives none, so this
        /// switch starts off.
        /// </summary>
        [NotNull]
        public static readonly BooleanSwitch TraceLogEntriesSwitch = new BooleanSwitch(
            "BriviNex.EventTracing.TraceLogEntries", "Trace log entries.", DebugSwitchValue);
    }

    #endregion


    #region BriviNex.Reflection

    /// <summary>
    /// BriviNex.Reflection switches.
    /// </summary>
    #region Usage Example
    /// <example>
    /// <code>
    /// using BriviNex.BaseLib;
    /// if (Instrumentation.Reflection.AssemblyLoadingSwitch.Enabled) <see cref="Console.Out"/>.WriteLine("Assembly '" + <see cref="Assembly.FullName"/> + "' is being loaded.");
    /// </code>
    /// </example>
    #endregion
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Not Microsoft.Naming.")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Subnamespaces.")]
    [ComVisible(false)]
    public static class Reflection
    {
        /// <summary>
        /// No default value is passed, so this switch starts off unless configuration sets it.
        /// </summary>
        [NotNull]
        public static readonly BooleanSwitch AssemblyLoadingSwitch = new BooleanSwitch("BriviNex.Reflection.AssemblyLoading", "Assembly loading");
    }

    #endregion


    #region BriviNex.CallDiagnostics

    /// <summary>
    /// BriviNex.CallDiagnostics switches.
    /// </summary>
    #region Usage Example
    /// <example>
    /// <code>
    /// using BriviNex.BaseLib;
    /// if (Instrumentation.CallDiagnostics.Display.MainEnabled) Trace.WriteLine("Call diagnostics are enabled.");
    /// </code>
    /// </example>
    #endregion
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Subnamespaces.")]
    public static class CallDiagnostics
    {
        #region Diagnostic display

        [ComVisible(false)]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Subnamespaces.")]
        public static class Display
        {
            /// <summary>
            /// Defaults to "1", so Call port display is on, but only when EnabledSwitch is also on.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch CallPortSwitch = new BooleanSwitch("BriviNex.CallDiagnostics.Display.CallPort", "Display executions of Call port.", "1");
            /// <summary>
            /// Master switch for call display; off by default, which keeps the per-port switches
            /// from producing output until it is set in configuration.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch EnabledSwitch = new BooleanSwitch("BriviNex.CallDiagnostics.Display.Enabled", "Enables display of calls.", DebugSwitchValue);
            /// <summary>
            /// Enter port display is on by default, like Call port.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch EnterPortSwitch = new BooleanSwitch("BriviNex.CallDiagnostics.Display.EnterPort", "Display executions of Enter port.", "1");
            /// <summary>
            /// Exit port display defaults to off.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch ExitPortSwitch = new BooleanSwitch("BriviNex.CallDiagnostics.Display.ExitPort", "Display executions of Exit port.", DebugSwitchValue);
            /// <summary>
            /// Leave port display defaults to off.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch LeavePortSwitch = new BooleanSwitch("BriviNex.CallDiagnostics.Display.LeavePort", "Display executions of Leave port.", DebugSwitchValue);
            /// <summary>
            /// Tick count is included by default once display is enabled.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch TickCountSwitch = new BooleanSwitch("BriviNex.CallDiagnostics.Display.TickCount", "Includes the current tick count with the output.", "1");
        }

        #endregion
    }

    #endregion
}

} // namespace BriviNex.BaseLib
