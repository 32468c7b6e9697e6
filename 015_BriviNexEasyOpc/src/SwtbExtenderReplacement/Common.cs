namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;


/// <summary>
///   A class that contains common delegates and stuff.
/// </summary>
/// <remarks>
///   <b>English:</b>
///   <para>
///     This is a hack introduced in order to make migrating old code easier.
///   </para>
/// </remarks>
[Obsolete("This class is only made available to assist in migrating older code."), ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
public static class Common
{
    #region Public Types
    /// <summary>
    /// Completion callback that receives the tag results, an exception if one was caught (otherwise
    /// null), and the user's tag object.
    /// </summary>
    [Obsolete("This delegate is only made available to assist in migrating older code."), ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public delegate void AsyncComplete([NotNull] ITagVTQ[] tags, [CanBeNull] Exception caughtException, [CanBeNull] object tag);

    /// <summary>
    /// Legacy choice of whether data is taken from the device or from the cache.
    /// </summary>
    [Obsolete("This enumeration is only made available to assist in migrating older code."), ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public enum DataLocation
    {
        Device,
        Cache
    }

    /// <summary>
    /// Legacy notification that carries new tag values together with the user's tag object, which
    /// may be null.
    /// </summary>
    [Obsolete("This delegate is only made available to assist in migrating older code."), ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public delegate void NewDataEvent([NotNull] ITagVTQ[] tags, [CanBeNull] object tag);
    #endregion
}
}
