using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Allows an object or an assembly to provide a name for a licensing caller.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface INamedCaller
    {
        /// <summary>
        /// Never null, since the licensing code uses it as the caller's name.
        /// </summary>
        [NotNull]
        string CallerName { get; }
    }
}
