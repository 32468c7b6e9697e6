/*
 * Declares ways to run delegates concurrently. One method runs a whole batch and returns nothing,
 * and two start a single delegate and hand back an IAsyncResult, with an optional AsyncCallback as
 * in .NET's Begin-style asynchronous pattern.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Threading
{
    /// <include file='CodeDoc/IParallelism_T.xml' path='doc/target[@name="class"]/*' />
    /// <include file='CodeDoc/IParallelism.xml' path='doc/target[@name="class"]/*' />
    [ContractClass(typeof(ParallelismContract))]
    [ComVisible(false)]
    public interface IParallelism
    {
        /// <summary>
        /// Gives the caller no handle to wait on, since nothing is returned.
        /// </summary>
        void Perform([NotNull] IEnumerable<Action> actions);

        /// <summary>
        /// The returned IAsyncResult is annotated as never null, while the callback may be null.
        /// </summary>
        [NotNull]
        IAsyncResult Start([NotNull] Action action, [CanBeNull] AsyncCallback callback);

        /// <summary>
        /// Works like the Action overload but for a delegate with a TResult. No End method is
        /// declared, so how the result is read back is left to the implementation.
        /// </summary>
        [NotNull]
        IAsyncResult Start<TResult>([NotNull] Func<TResult> func, [CanBeNull] AsyncCallback callback);
    }
}
