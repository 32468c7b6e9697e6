using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Configuration.Abstract.Internal
{

/// <summary>
/// Gives access to the original object and type which the configurable part represents.
/// </summary>
[ComVisible(false)]
public interface IConfigurablePart
{
    /// <summary>
    /// Gets the configurable object.
    /// </summary>
    /// <value>
    /// The configurable object.
    /// </value>
    [NotNull]
    object ConfigurableObject
    {
        // Never null; the part always wraps an object.
        get;
    }

    /// <summary>
    /// Gets the type of the part.
    /// </summary>
    /// <value>
    /// The type of the part.
    /// </value>
    [NotNull]
    Type PartType
    {
        // Never null; this type is the key under which the part is stored.
        get;
    }
}

}
