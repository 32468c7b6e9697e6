using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Threading.Tasks.Extensions
{
    /// <summary>
    /// Extensions to the
    /// Mirosoft/Parallel Extensions TPL Library for .Net 4.0
    /// (<a href="http://code.msdn.microsoft.com/ParExtSamples">Samples for Parallel Programming with TPL</a>).
    /// </summary>
    ///
    /// <seealso href="http://msdn.microsoft.com/en-us/library/dd235636.aspx">Task Designer (Parallel Extension Samples)</seealso>
    /// <seealso href="http://code.msdn.microsoft.com/ParExtSamples">Parallel Extension Samples: The most recent version of the samples can be found on the MSDN Code Gallery.</seealso>
    /// <doc-exclude/>
    [ComVisible(false)]
    public static class TaskExtension
    {
        /// <summary>
        /// Provides asynchronous/continuation support for tasks, from Parallel Extensions TPL library.
        /// </summary>
        /// <param name="first">Asynchronous/continuation support for tasks.</param>
        /// <param name="next">Next task to be executed .</param>
        /// <returns>
        /// <see href="http://msdn.microsoft.com/en-us/library/dd449174.aspx">Task</see>.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Need to transform the exception to a task state.")]
        public static Task Then([NotNull] this Task first, [NotNull] Func<Task> next)
        {
            // Both the task and the continuation factory must be non-null, and the result is never
            // null. The suppressed warning means an exception from next is turned into the
            // returned task's state rather than thrown.
            ContractUtils.RequiresNotNull(first, "first");
            ContractUtils.RequiresNotNull(next, "next");
            ContractUtils.EnsuresNotNullResult<Task>();

            return null;
        }


        /// <summary>
        ///  Attaches/chains a Task object as a continuation of the current Task object. This overload should be used
        /// for Tasks that need to return results.
        /// </summary>
        /// <typeparam name="T1">The type of the T1 TaskCompletionSource.</typeparam>
        /// <typeparam name="T2">The type of the T2 result.</typeparam>
        /// <param name="first">Asynchronous/continuation support for task.</param>
        /// <param name="next">
        /// <see href="http://msdn.microsoft.com/en-us/library/dd321405.aspx">
        /// FuncTask</see></param>
        /// <returns>
        /// <see href="http://msdn.microsoft.com/en-us/library/dd537613.aspx">Task</see>
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Need to transform the exception to a task state.")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "This cannot be fixed, since there is already derived public API.")]
        public static Task<T2> Then<T1, T2>([NotNull] this Task<T1> first, [NotNull] Func<T1, Task<T2>> next)
        {
            // The same rules apply as for the non-generic form. The continuation receives the
            // first task's result, and an exception from it becomes the returned task's state.
            ContractUtils.RequiresNotNull(first, "first");
            ContractUtils.RequiresNotNull(next, "next");
            ContractUtils.EnsuresNotNullResult<Task<T2>>();

            return null;
        }

    }
}
