using JetBrains.Annotations;
using BriviNex.DotProlog.Execution;

namespace BriviNex.DotProlog.Debugging
{
    /// <summary>
    /// An object that provides debugger functions.
    /// </summary>

    public interface IDebugger
    {
        /// <summary>
        /// Outputs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        void Output([NotNull] string message);

        /// <summary>
        /// Spies the given port.
        /// </summary>
        /// <param name="executionPort">The execution port.</param>
        /// <param name="entryCount">The entry count.</param>
        /// <param name="executionContext">The execution context.</param>
        void Spy(ExecutionPort executionPort, long entryCount, [NotNull] IExecutionContext executionContext);

    }
}
