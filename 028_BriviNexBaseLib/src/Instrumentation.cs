using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using InteropServices = System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Instrumentation-related static functions and definitions.
    /// </summary>
    [InteropServices.ComVisible(false)]
    public static class Instrumentation
    {
        /// <summary>
        /// The default value of debugging switches.
        /// </summary>
        public const string DebugSwitchValue = "0";

        /// <summary>
        /// Call diagnostics-related switch settings.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [InteropServices.ComVisible(false)]
        public static class CallDiagnostics
        {
            /// <summary>
            /// Settings to apply when displaying call diagnostics information.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
            [InteropServices.ComVisible(false)]
            public static class Display
            {
                /// <summary>
                /// Enables displaying call diagnostics.
                /// <para>
                /// In the past, this setting was partialy controlled by older settings of now unused
                /// constants CheckEnterPort, CheckExitPort and CheckLeavePort. 
                /// Currently the individual ports can be enabled but the overall setting needs
                /// to be enabled as well.
                /// </para>
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch EnabledSwitch = new BooleanSwitch(
                    "BriviNex.CallDiagnostics.Display.Enabled", "Enables display of calls.", "0");

                /// <summary>
                /// Settings for displaying the Call port.
                /// This setting has effect only if the Call port is actually
                /// called when <see cref="CallPortSwitch"/> <see cref="EnabledSwitch"/> are enabled.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch CallPortSwitch = new BooleanSwitch(
                    "BriviNex.CallDiagnostics.Display.CallPort", "Display executions of Call port.", "1");

                /// <summary>
                /// Settings for displaying the Enter port.
                /// This setting has effect only if the Enter port is actually
                /// called when <see cref="CallPortSwitch"/> <see cref="EnabledSwitch"/> are enabled.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch EnterPortSwitch = new BooleanSwitch(
                    "BriviNex.CallDiagnostics.Display.EnterPort", "Display executions of Enter port.", "1");

                /// <summary>
                /// Settings for displaying the Exit port.
                /// This setting has effect only if the Exit port is actually
                /// called when <see cref="CallPortSwitch"/> <see cref="EnabledSwitch"/> are enabled.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch ExitPortSwitch = new BooleanSwitch(
                    "BriviNex.CallDiagnostics.Display.ExitPort", "Display executions of Exit port.", "0");

                /// <summary>
                /// Settings for displaying the Leave port.
                /// This setting has effect only if the Leave port is actually
                /// called when <see cref="CallPortSwitch"/> <see cref="EnabledSwitch"/> are enabled.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch LeavePortSwitch = new BooleanSwitch(
                    "BriviNex.CallDiagnostics.Display.LeavePort", "Display executions of Leave port.", "0");

                /// <summary>
                /// Settings for displaying the tick count (in milliseconds as returned by
                /// <see cref="Environment.TickCount"/>).
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch TickCountSwitch = new BooleanSwitch(
                    "BriviNex.CallDiagnostics.Display.TickCount", "Includes the current tick count with the output.", "1");

                /// <summary>
                /// Class invariant, specifying restrictions to be guaranteed at completion of all methods.
                /// </summary>
                [JetBrains.Annotations.UsedImplicitly]
                [ContractInvariantMethod]
                private static void ClassInvariant()
                {
                    // Static readonly fields are assigned by the type initializer, so these hold
                    // once the class is in use.
                    Contract.Invariant(CallPortSwitch != null);
                    Contract.Invariant(EnabledSwitch != null);
                    Contract.Invariant(EnterPortSwitch != null);
                    Contract.Invariant(ExitPortSwitch != null);
                    Contract.Invariant(LeavePortSwitch != null);
                    Contract.Invariant(TickCountSwitch != null);
                }
            }
        }

        /// <summary>
        /// Event tracing-related switch settings.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [InteropServices.ComVisible(false)]
        public static class EventTracing
        {
            /// <summary>
            /// Tracing that a log entry has been called.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch TraceLogEntriesSwitch = new BooleanSwitch(
                "BriviNex.EventTracing.TraceLogEntries", "Trace log entries.", "0");

            /// <summary> 
            /// Class invariant, specifying restrictions to be guaranteed at completion of all methods.
            /// </summary>
            [ContractInvariantMethod, UsedImplicitly]
            private static void ClassInvariant()
            {
                // The switch defaults to "0", so log entries are not traced unless it is turned on
                // in configuration.
                Contract.Invariant(TraceLogEntriesSwitch != null);
            }
        }

        /// <summary>
        /// System.Reflection-related switch settings.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        [InteropServices.ComVisible(false)]
        public static class Reflection
        {
            /// <summary>
            /// Tracing assembly loading.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch AssemblyLoadingSwitch = new BooleanSwitch(
                "BriviNex.Reflection.AssemblyLoading", "Assembly loading");

            /// <summary> 
            /// Class invariant, specifying restrictions to be guaranteed at completion of all methods.
            /// </summary>
            [ContractInvariantMethod, UsedImplicitly]
            private static void ClassInvariant()
            {
                // This switch is built without a default value, so it stays off unless
                // configuration sets it.
                Contract.Invariant(AssemblyLoadingSwitch != null);
            }
        }
    }
}
