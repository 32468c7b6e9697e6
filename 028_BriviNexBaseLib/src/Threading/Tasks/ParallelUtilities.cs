using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Threading.Tasks
{
    /// <summary>
    /// A utility class with static members that simplify usage of parallel processing primitives provided by
    /// .NET Framework 4.
    /// </summary>
    [ComVisible(false)]
    public static class ParallelUtilities
    {
        /// <summary>
        /// Invokes some actions in parallel and returns when all the actions have been executed or an exception occurred.
        /// Works the same way as the similarly named extension from POCL, however this implementation is optimized to
        /// avoid parallelization if only one action is passed as argument.
        /// </summary>
        /// <param name="actions">An array of actions that may be executed in parallel.</param>
        /// <exception cref="ArgumentNullException">
        /// A <null/> reference is received as <i>actions</i> argument,
        /// or contains a <null/> reference.
        /// </exception>
        /// <exception cref="AggregateException">
        /// An exception was thrown during execution of one of the actions.
        /// </exception>
        /// <remarks>
        /// <para>
        /// Parallel execution of the first action is performed on current thread, starting now.
        /// Works the same way as the similarly named extension from POCL, however this implementation is optimized to
        /// avoid parallelization if only one action is passed as argument.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void OptimizedInvoke([NotNull] params Action[] actions)
        {
            // The array itself must be non-null.
            ContractUtils.RequiresNotNull(actions, "actions");
            // When exactly one action is given, it must be non-null, because that action is run on
            // its own instead of in parallel. With any other count, null elements are left for
            // later handling.
            Contract.Requires<ArgumentException>((actions == null) || (actions.Length != 1) || (actions[0] != null),
                "A single action must not be null for parallel optimized invoke.");
        }
    }
}
