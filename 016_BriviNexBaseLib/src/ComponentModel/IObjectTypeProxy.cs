using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Represents a proxy proxying an object type.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IObjectTypeProxy
    {
        /// <summary>
        /// Gets the type of the object proxied.
        /// </summary>
        /// <value>
        /// The type of the proxied object.
        /// </value>
        [CanBeNull]
        Type ProxiedObjectType { get; }
    }
}
