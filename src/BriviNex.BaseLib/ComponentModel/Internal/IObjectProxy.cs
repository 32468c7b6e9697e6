using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Identifies an object being a proxy for another object.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IObjectProxy
{
    /// <summary>
    /// Exposes the object proxied (passed to the proxy constructor).
    /// </summary>
    [CanBeNull]
    object ProxiedObject
    {
        // Null is allowed by contract, so a proxy may expose no proxied object.
        get;
    }
}

}
