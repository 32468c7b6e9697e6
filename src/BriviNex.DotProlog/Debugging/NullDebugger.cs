using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Execution;

namespace BriviNex.DotProlog.Debugging
{
    /// <summary>
    /// Debugger whose instances does nothing but just throws the debugging output away.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // Empty methods are ok for this type.
    public class NullDebugger : IDebugger
    {
        /// <summary>
        /// Default arguments instance.
        /// </summary>
        /// <remarks>
        /// For this type, each <see cref="Default"/> invocation results in a new instance being created and returned.
        /// This is done because the type is not immutable, and <see href="https://codereview.stackexchange.com/questions/143846/calls-to-default-for-mutable-structures">it is therefore unsafe to return a single, shared instance generated in a static initializer</see>.
        /// </remarks>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static NullDebugger Default => new NullDebugger();

        /// <summary>
        /// Method invoked when an output operation is to be performed.
        /// </summary>
        public void Output([NotNull] string message)
        {
            // Null is still rejected so misuse shows up with this debugger as it would with one
            // that writes.
            Always.RequiresNotNull(message, nameof(message));
            // Output is thrown away
        }

        /// <summary>
        /// Method invoked when an execution context has been entered in the specified port.
        /// </summary>
        public void Spy(ExecutionPort executionPort, long entryCount, [NotNull] IExecutionContext executionContext)
        {
            // Entry counts start at 1; zero or negative values are rejected even though nothing is
            // written, so callers fail the same way as with a debugger that does output.
            Always.Requires(entryCount >= 1, nameof(entryCount));
            Always.RequiresNotNull(executionContext, nameof(executionContext));
            // no action
        }
    }
}
