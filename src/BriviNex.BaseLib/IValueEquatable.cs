using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Interface implemented by components that support value equality as opposed to reference equality.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Data objects are typically equatable on a value basis like integers or strings are.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IValueEquatable
    {
        /// <summary>
        /// Returns value equality comparison result.
        /// </summary>
        bool ValueEquals([CanBeNull] object other);
    }
}
