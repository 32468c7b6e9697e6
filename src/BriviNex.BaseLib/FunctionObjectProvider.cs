using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Provides a method to get info using a caller-specific function.
    /// </summary>
    /// <typeparam name="TObject">Type of the info object to obtain.</typeparam>
    /// <seealso cref="IObjectProvider{TObject}"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class FunctionObjectProvider<TObject> : IObjectProvider<TObject>
    {
        /// <summary>
        /// Hidden from the debugger view, so inspecting the provider never shows the delegate.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Func<TObject> _queryObjectFunction;

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="queryObjectFunction">Function to obtain an object information.</param>
        /// <exception cref="ArgumentNullException"><i>queryObjectFunction</i> is a null reference.</exception>
        public FunctionObjectProvider([NotNull] Func<TObject> queryObjectFunction)
        {
            // Rejecting null here lets QueryObject call the delegate without a check; the field is
            // readonly, so it cannot become null later.
            Always.RequiresNotNull(queryObjectFunction, nameof(queryObjectFunction));
            _queryObjectFunction = queryObjectFunction;
        }

        /// <summary>
        /// Returns the object.
        /// </summary>
        /// <returns>The object.</returns>
        public TObject QueryObject()
        {
            // The delegate is invoked afresh on every call with no caching, so each call returns
            // the function's current result and any exception it throws reaches the caller.
            return _queryObjectFunction();
        }
    }
}
