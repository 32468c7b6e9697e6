using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Identifies an object being a proxy for another type.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IObjectTypeProxy
{
    /// <summary>
    /// Exposes an object type (ie. class) that is proxied.
    /// </summary>
    [CanBeNull]
    Type ProxiedObjectType
    {
        // Null is allowed, meaning no proxied type is exposed.
        get;
    }
}

}
