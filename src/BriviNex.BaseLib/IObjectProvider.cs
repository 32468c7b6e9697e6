using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{

/// <summary>
/// Provides an object.
/// </summary>
/// <typeparam name="TObject">
/// The object type.
/// </typeparam>
[PublicAPI]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IObjectProvider<out TObject>
{

    /// <summary>
    /// Queries the object.
    /// </summary>
    /// <returns>
    /// Self-contained instance.
    /// </returns>
    [NotNull]
    TObject QueryObject();

}

}
