using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.ValueDomains;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

/// <summary>
/// An OPC-UA name qualified by a namespace.
/// </summary>
#pragma warning disable CS3009 // Base type is not CLS-compliant
[CLSCompliant(false)]
[ComVisible(true)]
[Description("An OPC-UA name qualified by a namespace.")]
[MembersFrom(typeof(_UANamespaceQualified))]
[MembersFrom(typeof(IStandardNamed))]
#pragma warning restore CS3009 // Base type is not CLS-compliant
[Guid("C33E897C-F0F5-4ADD-B836-1904602FF0CF")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UAQualifiedName
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();


    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);


    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();


    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();


    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(object.ToString))]
    string? DisplayString { [Description("The display string for the current object.")] get; }


    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// Determines whether the object has a non-zero namespace index.
    /// </summary>
    bool HasNamespaceIndex { [Description("Determines whether the object has a non-zero namespace index.")] get; }


    /// <summary>
    /// Determines whether the object has a non-empty namespace URI string.
    /// </summary>
    bool HasNamespaceUriString { [Description("Determines whether the object has a non-empty namespace URI string.")] get; }


    /// <summary>
    /// Determines whether the entity resides in the standard OPC UA namespace.
    /// </summary>
    bool IsStandard { [Description("Determines whether the entity resides in the standard OPC UA namespace.")] get; }


    /// <summary>
    /// Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.
    /// </summary>
    int NamespaceIndex
    {
        // The index is an int here, while HasNamespaceIndex only reports whether it is non-zero.
        // Code that sets both the index and NamespaceUriString should not assume which one wins
        // when they disagree; the summary prefers the URI.
        [Description("Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.")]
        get; set;
    }


    /// <summary>
    /// Namespace URI string. Determines the namespace of the node Id.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
    string NamespaceUriString
    {
        // The setter accepts null but the getter is declared never to return null, so assigning
        // null cannot be read back as null. Callers testing for "no URI" should use
        // HasNamespaceUriString rather than comparing with null.
        [Description("Namespace URI string. Determines the namespace of the node Id.")]
        get; [JetBrains.Annotations.CanBeNull] set;
    }


    /// <summary>
    /// Expanded text of the qualified name.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string ExpandedText
    {
        // The setter accepts null but the getter never returns null. Because this text carries the
        // namespace as well as the name, setting it may change Name, NamespaceUriString and
        // NamespaceIndex together.
        [Description("Expanded text of the qualified name.")]
        get; [JetBrains.Annotations.CanBeNull] set;
    }


    /// <summary>
    /// Determines whether the OPC-UA qualified name is null.
    /// </summary>
    bool IsNull { [Description("Determines whether the OPC-UA qualified name is null.")] get; }


    /// <summary>
    /// The name part of the qualified name (the part without namespace qualification).
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string Name
    {
        // The setter accepts null but the getter never returns null. Only the unqualified part
        // changes here, and the namespace properties keep their values.
        [Description("The name part of the qualified name (the part without namespace qualification).")]
        get; [JetBrains.Annotations.CanBeNull] set;
    }


    /// <summary>
    /// Formats the qualified name object into a string.
    /// </summary>
    /// <param name="defaultNamespaceUriString">Default namespace URI string to use if no other namespace information is
    /// available in the object.</param>
    /// <returns>A string representing the qualified name.</returns>
    [JetBrains.Annotations.NotNull]
    [Description("Formats the qualified name object into a string.")]
    string Format([JetBrains.Annotations.CanBeNull][ValueDomain(typeof(UANamespaceUriStringValueDomain))] string? defaultNamespaceUriString);


    /// <summary>
    /// Determines whether the node Id matches another node Id.
    /// </summary>
    /// <param name="other">The other node Id to match with.</param>
    /// <returns>A value indicating whether the node Id matches the other node Id.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Description("Determines whether the node Id matches another node Id.")]
    bool Match([JetBrains.Annotations.NotNull] object other);


    /// <summary>
    /// A symbolic name of the current value if it has a standard name. Empty otherwise.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string StandardName
    {
        // The getter yields an empty string, never null, when the value has no standard name. The
        // setter is declared to throw ArgumentException, so assigning a name outside the standard
        // set fails instead of being stored.
        [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
        get; [JetBrains.Annotations.CanBeNull]
        [Throws(typeof(ArgumentException))] set;
    }
}
