/*
 * Groups the library's System.Diagnostics BooleanSwitch instances into nested static classes by
 * area: boxing, configuration, event tracing, reflection and call diagnostics display. Each switch
 * is a public static readonly field created in its class's type initializer. A switch's name is
 * the key that an application configuration's system.diagnostics switches entry can use to
 * override the default given as the third constructor argument, and most of those defaults come
 * from DebugSwitchValue. Because the switches live in separate nested classes, reading a switch of
 * one class runs only that class's initializer. Each class also declares a Code Contracts
 * invariant method stating that its switch fields are non-null.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics
{
    /// <summary>
    /// Diagnostics switches.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Switches
    {
        /// <summary>
        /// Shared default for switches meant to start off. BooleanSwitch parses "0" as false, so
        /// these switches stay disabled unless configuration sets a nonzero value. Changing it to
        /// "1" would turn on every switch built from it at once, including the call display
        /// Enabled, ExitPort and LeavePort switches.
        /// </summary>
        public const string DebugSwitchValue = "0";

        #region Nested type: Boxing

        /// <summary>
        /// Boxing-related switches.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Boxing
        {
            #region Invariant Checking

            [ContractInvariantMethod]
            [UsedImplicitly]
            static void ClassInvariant()
            {
                // ReSharper disable ObjectCreationAsStatement
                Contract.Invariant(DisplayProgressSwitch != null, "DisplayProgressSwitch != null");
                // ReSharper restore ObjectCreationAsStatement
            }

            #endregion

            /// <summary>
            /// Display the status of Boxed App SDK calls.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch DisplayProgressSwitch = new BooleanSwitch(
                "BriviNex.Boxing.DisplayProgress", "Display boxing progress.", DebugSwitchValue);
        }

        #endregion

        #region Nested type: Configuration

        /// <summary>
        /// Configuration-related switches.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Configuration
        {
            #region Invariant Checking

            /// <summary>
            /// Same invariant pattern for DisplayGetSwitch, which is keyed
            /// "BriviNex.Configuration.DisplayGet" in configuration and starts off through
            /// DebugSwitchValue.
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            static void ClassInvariant()
            {
                // ReSharper disable ObjectCreationAsStatement
                Contract.Invariant(DisplayGetSwitch != null, "DisplayGetSwitch != null");
                // ReSharper restore ObjectCreationAsStatement
            }

            #endregion

            /// <summary>
            /// Provide information about settings retrieved.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch DisplayGetSwitch = new BooleanSwitch(
                "BriviNex.Configuration.DisplayGet", "Display settings obtained.", DebugSwitchValue);
        }

        #endregion

        #region Nested type: EventTracing

        /// <summary>
        /// Diagnostics-related switches.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class EventTracing
        {
            #region Invariant Checking

            /// <summary>
            /// Invariant for TraceLogEntriesSwitch. That switch also starts disabled through
            /// DebugSwitchValue, so it reads false until configuration enables
            /// "BriviNex.EventTracing.TraceLogEntries".
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            static void ClassInvariant()
            {
                // ReSharper disable ObjectCreationAsStatement
                Contract.Invariant(TraceLogEntriesSwitch != null, "TraceLogEntriesSwitch != null");
                // ReSharper restore ObjectCreationAsStatement
            }

            #endregion

            /// <summary>
            /// Display entries in LogPort to Debug.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch TraceLogEntriesSwitch = new BooleanSwitch(
                "BriviNex.EventTracing.TraceLogEntries", "Trace log entries.", DebugSwitchValue);
        }

        #endregion

        #region Nested type: Reflection

        /// <summary>
        /// Reflection-related switches.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Reflection
        {
            #region Invariant Checking

            /// <summary>
            /// Invariant for AssemblyLoadingSwitch. Unlike the other switches, that field uses the
            /// two-argument BooleanSwitch constructor with no default value. It is therefore off
            /// unless configuration sets "BriviNex.Reflection.AssemblyLoading", and changes to
            /// DebugSwitchValue do not affect it.
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            static void ClassInvariant()
            {
                // ReSharper disable ObjectCreationAsStatement
                Contract.Invariant(AssemblyLoadingSwitch != null, "AssemblyLoadingSwitch != null");
                // ReSharper restore ObjectCreationAsStatement
            }

            #endregion

            /// <summary>
            /// Trace loading of .NET assemblies.
            /// </summary>
            [NotNull]
            public static readonly BooleanSwitch AssemblyLoadingSwitch = new BooleanSwitch(
                "BriviNex.Reflection.AssemblyLoading", "Assembly loading");
        }

        #endregion

        #region Nested type: CallDiagnostics

        /// <summary>
        /// Call-diagnostics-related switches.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class CallDiagnostics
        {
            #region Nested type: Display

            /// <summary>
            /// Display-related switches.
            /// </summary>
            [System.Runtime.InteropServices.ComVisible(false)]
            [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
            public static class Display
            {
                #region Invariant Checking

                /// <summary>
                /// Checks all six Display switches for non-null in one invariant, so a switch added
                /// to this class needs its own line here to stay covered. The defaults are mixed:
                /// CallPort, EnterPort and TickCount pass the literal "1" and start enabled, while
                /// Enabled, ExitPort and LeavePort pass DebugSwitchValue and start disabled.
                /// </summary>
                [ContractInvariantMethod]
                [UsedImplicitly]
                static void ClassInvariant()
                {
                    // ReSharper disable ObjectCreationAsStatement
                    Contract.Invariant(CallPortSwitch != null, "CallPortSwitch != null");
                    Contract.Invariant(EnabledSwitch != null, "EnabledSwitch != null");
                    Contract.Invariant(EnterPortSwitch != null, "EnterPortSwitch != null");
                    // ExitPort, checked here, and LeavePort share the DebugSwitchValue default,
                    // unlike EnterPort, which defaults to "1".
                    Contract.Invariant(ExitPortSwitch != null, "ExitPortSwitch != null");
                    Contract.Invariant(LeavePortSwitch != null, "LeavePortSwitch != null");
                    // TickCount defaults to "1", so it reads true without any configuration entry.
                    Contract.Invariant(TickCountSwitch != null, "TickCountSwitch != null");
                    // ReSharper restore ObjectCreationAsStatement
                }

                #endregion

                /// <summary>
                /// Display executions of Call port.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch CallPortSwitch = new BooleanSwitch(
                    "BriviNex.CallDiagnostics.Display.CallPort", "Display executions of Call port.", "1");

                /// <summary>
                /// Enables display of calls.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch EnabledSwitch = new BooleanSwitch(
                    "BriviNex.CallDiagnostics.Display.Enabled", "Enables display of calls.", DebugSwitchValue);

                /// <summary>
                /// Display executions of Enter port.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch EnterPortSwitch = new BooleanSwitch(
                    "BriviNex.CallDiagnostics.Display.EnterPort", "Display executions of Enter port.", "1");

                /// <summary>
                /// Display executions of Exit port.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch ExitPortSwitch = new BooleanSwitch(
                  "BriviNex.CallDiagnostics.Display.ExitPort", "Display executions of Exit port.", DebugSwitchValue);

                /// <summary>
                /// Display executions of Leave port.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch LeavePortSwitch = new BooleanSwitch(
                  "BriviNex.CallDiagnostics.Display.LeavePort", "Display executions of Leave port.", DebugSwitchValue);

                /// <summary>
                /// Includes the current tick count with the output.
                /// </summary>
                [NotNull]
                public static readonly BooleanSwitch TickCountSwitch = new BooleanSwitch(
                  "BriviNex.CallDiagnostics.Display.TickCount", "Includes the current tick count with the output.", "1");
            }

            #endregion
        }

        #endregion
    }
}
