/*
 * Declares to COM clients the common members of message-mapping-specific writer group parameters:
 * the standard object members, a default display string, Clone and StandardName. The interface is
 * IUnknown-based, so member order and the Guid fix the slots that built clients call, and neither
 * should change.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

/// <summary>
/// Represents the '_UAWriterGroupMessageParameters' type as seen by COM.
/// </summary>
[Description("A semi-abstract base type for message mapping specific writer group parameters.")]
[Guid("D0DABF28-BD3D-4595-B4EC-04303BFB8CA2")]
[CLSCompliant(false)]
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Methods)]
[MembersFrom(typeof(_Parameters))]
public interface _UAWriterGroupMessageParameters
{
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();
    
    /// <summary>
    /// DispId 0 makes the display string the default value of the object for automation clients.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }
    
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// Reading is declared not to throw and never to return null; when the combination has no
    /// standard name it gives an empty string. Setting may throw ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull, Throws(typeof(ArgumentException))] set; }
}
