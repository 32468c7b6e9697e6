using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
    // ==================================================================
    /// <summary>
    /// An object that supports as way of getting existing types.
    /// Aimed primarily at development.
    /// </summary>
    // ==================================================================
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IGetTypes
    {
        // ------------------------------------------------------------------
        /// <summary>
        /// Returns all types which are derived from a specified base type.
        /// </summary>
        // ------------------------------------------------------------------
        [CanBeNull]
        Exception TryGetTypes([NotNull] Type baseType, [CanBeNull] [ElementsNotNull] out ICollection types);
    }
}
