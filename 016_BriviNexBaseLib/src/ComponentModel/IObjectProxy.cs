using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Represents a proxy proxying an object.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IObjectProxy
    {
        /// <summary>
        /// Gets the object proxied.
        /// </summary>
        /// <value>
        /// The proxied object.
        /// </value>
        [CanBeNull]
        object ProxiedObject { get; }
    }
}
