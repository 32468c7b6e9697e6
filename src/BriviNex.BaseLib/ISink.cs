#region Using directives

using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

namespace BriviNex.BaseLib
{

/// <summary>
/// Supports receiving a notification that result information is available.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface ISink<in T>
{
    /// <summary>
    /// Notifies a sink about the availability of result information.
    /// </summary>
    void OnNext([CanBeNull] T value);
}

}
