using System;
using System.Diagnostics;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;

namespace BriviNex.DotProlog.Debugging
{
    /// <summary>
    /// Debugger whose instances send the debugging output to trace (.NET Trace class).
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class TracingDebugger : IDebugger
    {
        /// <summary>
        /// Default arguments instance.
        /// </summary>
        /// <remarks>
        /// For this type, each <see cref="Default"/> invocation results in a new instance being created and returned.
        /// This is done because the type is not immutable, and <see href="https://codereview.stackexchange.com/questions/143846/calls-to-default-for-mutable-structures">it is therefore unsafe to return a single, shared instance generated in a static initializer</see>.
        /// </remarks>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static TracingDebugger Default => new TracingDebugger();

        /// <summary>
        /// Enables the <see cref="Output"/> method to write to the debugger terminal.
        /// </summary>
        /// <remarks>
        /// Note that regardless of this property, output from calls to the <see cref="Spy"/> method is always written.
        /// </remarks>
        public bool EnableOutput { get; set; }

        /// <summary>
        /// String that is prepended to each debugger line on writing.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Prefix
        {
            get { return _prefix; }
            // Null is refused because Write concatenates Prefix onto every line; an empty string
            // means no prefix.
            set { _prefix = Always.PassThroughNonNull(value, nameof(value)); }
        }
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _prefix = "";

        /// <summary>
        /// Method invoked when an output operation is to be performed.
        /// </summary>
        public void Output([NotNull] string message)
        {
            Always.RequiresNotNull(message, nameof(message));
            // Only Output is gated by EnableOutput, which starts false; Spy lines are written
            // regardless.
            if (EnableOutput)
                Write(message);
        }

        /// <summary>
        /// Method invoked when an execution context has been entered in the specified port.
        /// </summary>
        public void Spy(ExecutionPort executionPort, long entryCount, [NotNull] IExecutionContext executionContext)
        {
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Indent is one space per level, then invocation number, entry count, port and goal;
            // for level 2, invocation 5, entry 1 this gives "  (5.1) Call: goal".
            Write("{0}({1}.{2}) {3}: {4}",
                new string(' ', executionContext.GetLevel()),
                executionContext.InvocationNumber,
                entryCount,
                executionPort,
                executionContext.Goal);
        }

        /// <summary>
        /// Writes the given message to the tracing output.
        /// </summary>
        protected void Write([NotNull] string message)
        {
            Always.RequiresNotNull(message, nameof(message));

            // Prefix is prepended here, so both Output and Spy lines carry it.
            ManagedTracer.Instance.SafeWriteLine(Prefix + message);
        }

        /// <summary>
        /// Writes the formatted message to the tracing output.
        /// </summary>
        protected void Write([NotNull] string format, [NotNull, ItemCanBeNull] params object[] args)
        {
            Always.RequiresNotNull(format, nameof(format));
            Always.RequiresNotNull(args, nameof(args));

            // Invariant culture keeps numeric fields such as invocation number independent of the
            // current locale.
            Write(String.Format(CultureInfo.InvariantCulture, format, args));
        }

        #region Object invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
