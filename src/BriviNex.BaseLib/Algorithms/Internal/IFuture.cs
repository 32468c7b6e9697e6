using System;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// A potential future value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(true)]
    public interface IFuture<out TResult>
    {
        /// <summary>
        /// Gets the result or default if not available.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        TResult Result { get; }
    }
}
