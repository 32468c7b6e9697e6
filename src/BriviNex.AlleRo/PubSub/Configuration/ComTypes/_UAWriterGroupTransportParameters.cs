/*
 * Declares to COM clients the common members of transport-mapping-specific writer group
 * parameters, in the same shape as the message parameter interface: object members, display
 * string, Clone and StandardName. Slot order and the Guid of this IUnknown-based interface must
 * stay fixed for built clients.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

/// <summary>
/// Represents the '_UAWriterGroupTransportParameters' type as seen by COM.
/// </summary>
[Description("A semi-abstract base type for transport mapping specific writer group parameters.")]
[Guid("97808850-B8D5-4750-A986-C44E7DFED7DA")]
[CLSCompliant(false)]
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Methods)]
[MembersFrom(typeof(_Parameters))]
public interface _UAWriterGroupTransportParameters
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
    
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }
    
    /// <summary>
    /// Clone returns object, so COM callers cast the copy back to the parameter type they hold.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// The getter gives an empty string rather than null when there is no standard name. Assigning
    /// a value may raise ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull, Throws(typeof(ArgumentException))] set; }
}
