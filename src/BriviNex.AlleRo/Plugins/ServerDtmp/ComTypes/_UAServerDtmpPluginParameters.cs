namespace BriviNex.EasyOpc.UA.Plugins.ServerDtmp.ComTypes
{
#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;

#endregion

/// <summary>
/// Contains parameters for OPC UA Server DTMP (Data Type Model Provider) plug-in.
/// </summary>
[Description("Contains parameters for OPC UA Server DTMP (Data Type Model Provider) plug-in.")]
[Guid("BEFA3307-B76D-49FA-A238-8C9095330799")]
[ComVisible(true)]
[InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAServerDtmpParameters))]
[CLSCompliant(false)]
public interface _UAServerDtmpPluginParameters
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object? obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    [ThrowsNothing]
    Type? GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string? DisplayString
    {
        // DisplayString has DispId 0, so COM clients use it as the default member of these
        // parameters.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// A symbolic name of the current parameter combination if it has a standard name.
    /// Empty otherwise.
    /// </summary>
    [NotNull]
    string StandardName
    {
        // StandardName is empty when the current settings match no standard combination, and
        // reading it never throws.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // Assigning a name that is not a standard one throws ArgumentException; null is accepted.
        [param:CanBeNull]
        [Throws(typeof(ArgumentException))]
        set;
    }

    /// <summary>
    /// Client selector. Only effective if the plug-in host does not specify its own client object.
    /// </summary>
    [NotNull]
    EasyUAClientSelector ClientSelector {[Description("Client selector. Only effective if the plug-in host does not specify its own client object.")] get; set;}
}
}
