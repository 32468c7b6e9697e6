using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

/// <exclude/>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Stores an identifier for a node in a server's address space, together with a complete namespace URI.")]
[Guid("888C25BD-F172-47AC-81C6-4451F084C995")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UANamespaceQualified))]
[MembersFrom(typeof(BriviNex.BaseLib.IStandardNamed))]
[InterfaceKind(ComInterfaceKind.IncompleteDual)]
public interface _UANodeId
{
    /// <summary>Returns a string that represents the current object.</summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>Returns a hash code for the current object.</summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>Gets the Type of the current instance.</summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    new Type GetType();

    /// <summary>The display string for the current object.</summary>
    [ImplementedThrough(typeof(Object), "ToString")]
    [DispId(0)]
    [CanBeNull]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM clients; its value is taken from
        // Object.ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>Creates a new object that is a copy of the current instance.</summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    Object Clone();

    /// <summary>Determines whether the object has a non-zero namespace index.</summary>
    bool HasNamespaceIndex
    {
        // This is true only for a non-zero index; namespace 0 reports false.
        [Description("Determines whether the object has a non-zero namespace index.")]
        get;
    }

    /// <summary>Determines whether the object has a non-empty namespace URI string.</summary>
    bool HasNamespaceUriString
    {
        // This tests only that the URI string is non-empty. A node Id qualified by index alone can
        // still report false.
        [Description("Determines whether the object has a non-empty namespace URI string.")]
        get;
    }

    /// <summary>Determines whether the entity resides in the standard OPC UA namespace.</summary>
    bool IsStandard
    {
        // Being in the standard namespace is reported here rather than inferred from the index or
        // the URI.
        [Description("Determines whether the entity resides in the standard OPC UA namespace.")]
        get;
    }

    /// <summary>Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.</summary>
    int NamespaceIndex
    {
        // Unlike the base interface, no ValueLimits or Throws attribute is declared here, so any
        // range rule is left to the implementation.
        [Description("Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.")]
        get;

        // The namespace can be given by this index or by NamespaceUriString; the index is
        // described as not recommended.
        set;
    }

    /// <summary>Namespace URI string. Determines the namespace of the node Id.</summary>
    [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))]
    [NotNull]
    string NamespaceUriString
    {
        // The getter is marked NotNull, so a client never receives null from it.
        [Description("Namespace URI string. Determines the namespace of the node Id.")]
        get;
        // Null is accepted on input, while the getter never returns null.
        [param: CanBeNull]
        set;
    }

    /// <summary>Expanded text of the node Id (also contains the namespace URI).</summary>
    [NotNull]
    string ExpandedText
    {
        // Unlike the plain text form, this text also contains the namespace URI, so it can
        // identify a node without a separate namespace.
        [Description("Expanded text of the node Id (also contains the namespace URI).")]
        get;
        // Null is accepted on input, while the getter never returns null.
        [param: CanBeNull]
        set;
    }

    /// <summary>GUID identifier value (Globally Unique Identifier).</summary>
    [VBScriptCompatible(false)]
    Guid GuidIdentifier
    {
        // VBScript cannot use this property because of its Guid type; GuidIdentifierString exposes
        // the same value as a string.
        set;
        // The getter returns the GUID value of the node Id's identifier.
        [Description("GUID identifier value (Globally Unique Identifier).")]
        get;
    }

    /// <summary>GUID identifier value (Globally Unique Identifier), expressed as a string.</summary>
    [NotNull]
    string GuidIdentifierString
    {
        // A string that does not parse as a GUID raises FormatException. Null is accepted.
        [Throws(typeof(FormatException))]
        [param: CanBeNull]
        set;
        // The getter is marked NotNull, so it always returns a string.
        [Description("GUID identifier value (Globally Unique Identifier), expressed as a string.")]
        get;
    }

    /// <summary>Identifier value, either numeric, string, GUID, or opaque, or none.</summary>
    [CanBeNull]
    object Identifier
    {
        // A value that is not numeric, string, GUID or opaque raises ArgumentException. Null is
        // allowed and stands for no identifier.
        [Throws(typeof(ArgumentException))]
        set;
        // The value returned here is typed as object; NodeIdType tells which identifier kind it
        // holds.
        [Description("Identifier value, either numeric, string, GUID, or opaque, or none.")]
        get;
    }

    /// <summary>Determines whether the node Id is null.</summary>
    bool IsNull
    {
        // "Null" here means an empty node Id value, not a null reference. The object itself still
        // exists.
        [Description("Determines whether the node Id is null.")]
        get;
    }

    /// <summary>Selects the type of the node Id.</summary>
    UANodeIdType NodeIdType
    {
        // An undefined UANodeIdType value raises InvalidEnumArgumentException.
        [Throws(typeof(InvalidEnumArgumentException))]
        set;

        // The getter returns None, Numeric, String, Guid or Opaque.
        [Description("Selects the type of the node Id.")]
        get;
    }

    /// <summary>Numeric identifier value, expressed as signed integer.</summary>
    int NumericIdentifier
    {
        // The value is a signed int for COM use, so large unsigned identifiers appear as negative
        // numbers.
        set;
        // The getter returns the numeric identifier as a signed integer.
        [Description("Numeric identifier value, expressed as signed integer.")]
        get;
    }

    /// <summary>Opaque identifier value (in namespace specific format).</summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(OverflowException))]
    [NotNull]
    [ItemNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    object[] OpaqueIdentifier
    {
        // VB6 cannot use this setter; SetOpaqueIdentifier takes a byte array instead. Each element
        // must convert to a byte, otherwise FormatException, InvalidCastException or
        // OverflowException is raised; null raises ArgumentNullException.
        [VB6Compatible(false)]
        set;
        // The getter never returns null, and no item in the array is null.
        [Description("Opaque identifier value (in namespace specific format).")]
        get;
    }

    /// <summary>String identifier value.</summary>
    [NotNull]
    string StringIdentifier
    {
        // Null is accepted on input, while the getter never returns null.
        [param: CanBeNull]
        set;
        // The getter returns the string identifier value.
        [Description("String identifier value.")]
        get;
    }

    /// <summary>Formats the qualified name object into a string.</summary>
    [Description("Formats the qualified name object into a string.")]
    [NotNull]
    string Format([CanBeNull] string defaultNamespaceUriString, [ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] bool useStandardNames);

    // ------------
    // UANodeId only

    /// <summary>Determines whether the node Id matches another node Id.</summary>
    [Description("Determines whether the node Id matches another node Id.")]
    [Throws(typeof(ArgumentNullException))]
    bool Match([NotNull] object other);

    /// <summary>Sets the identifier value, either numeric, string, GUID, or opaque, or none.</summary>
    [Description("Sets the identifier value, either numeric, string, GUID, or opaque, or none.")]
    [Throws(typeof(ArgumentException))]
    void SetIdentifier([CanBeNull] object identifier);

    /// <summary>Sets the opaque identifier value (in namespace specific format).</summary>
    [Description("Sets the opaque identifier value (in namespace specific format).")]
    [VBScriptCompatible(false)]
    [Throws(typeof(ArgumentNullException))]
    void SetOpaqueIdentifier([NotNull] ref byte[] opaqueIdentifier);

    /// <summary>Creates an empty browse path with this node as its starting node.</summary>
    [Description("Creates an empty browse path with this node as its starting node.")]
    [NotNull]
    BriviNex.EasyOpc.UA.Navigation.UABrowsePath ToBrowsePath();

    /// <summary>Converts the node Id that represents a data type (data type Id) to a built-in type it corresponds to.</summary>
    [Description("Converts the node Id that represents a data type (data type Id) to a built-in type it corresponds to.")]
    [ThrowsNothing]
    UABuiltInType ToUABuiltInType();

    /// <summary>A symbolic name of the current value if it has a standard name. Empty otherwise.</summary>
    [NotNull]
    string StandardName
    {
        // A name that is not a known standard name raises ArgumentException. Null is accepted.
        [Throws(typeof(ArgumentException))]
        [param: CanBeNull]
        set;
        // The getter returns an empty string, not null, when there is no standard name.
        [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
        get;
    }
}
