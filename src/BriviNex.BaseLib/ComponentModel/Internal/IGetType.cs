using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
    // ==================================================================
    /// <summary>
    /// An object that supports as way of getting a type.
    /// Aimed primarily at development.
    /// </summary>
    // ==================================================================
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IGetType
    {
        // ------------------------------------------------------------------
        /// <summary>
        /// Returns a type given its name.
        /// </summary>
        // ------------------------------------------------------------------
        [CanBeNull]
        Exception TryGetType([NotNull] string typeName, bool ignoreCase, [CanBeNull] out Type type);
    }
}
