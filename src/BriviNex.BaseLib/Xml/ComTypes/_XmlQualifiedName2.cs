/*
 * Exposes an XML qualified name to COM through an IUnknown-based interface with a fixed GUID. The
 * name is a pair of a name and a namespace, and both can be read and set. It can also be tested
 * for emptiness, displayed through a default member and cloned, alongside the re-declared
 * System.Object members.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Xml.ComTypes;

/// <summary>
/// Represents an XML qualified name.
/// </summary>
[ComVisible(true)]
[Description("Represents an XML qualified name.")]
[System.Runtime.InteropServices.Guid("DA85E762-EDC8-4259-91E3-9B2B8D95897C")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
public interface _XmlQualifiedName2
{
    #region Methods

    /// <summary>
    /// Re-declared because COM callers see only the members this interface lists.
    /// </summary>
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
    /// DispId(0) makes this the default value member, and the ImplementedThrough annotation ties it
    /// to object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    bool IsEmpty { [Description("Gets a value indicating whether the XmlQualifiedName2 is empty.")] get; }

    /// <summary>
    /// The getter is annotated never to return null, while the setter accepts null.
    /// </summary>
    [NotNull]
    string Name { [Description("Gets a string representation of the qualified name of the XmlQualifiedName2.")] get; [param: CanBeNull] set; }

    /// <summary>
    /// Same contract as Name: a non-null getter and a setter that may receive null.
    /// </summary>
    [NotNull]
    string Namespace { [Description("Gets a string representation of the namespace of the XmlQualifiedName2.")] get; [param: CanBeNull] set; }

    /// <summary>
    /// Returns the copy typed as object, so callers must cast it to use it as a qualified name.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    #endregion
}
