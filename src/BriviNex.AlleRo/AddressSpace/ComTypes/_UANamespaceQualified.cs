using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

/// <exclude/>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Base class for objects that are qualified by an OPC UA namespace.")]
[Guid("3183FB7B-4A61-4AE6-99DA-5D458F9E4C8E")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Info))]
[InterfaceKind(ComInterfaceKind.IncompleteDual)]
public interface _UANamespaceQualified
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
        // DisplayString has DispId 0, so COM clients reach it as the default member; its value
        // comes from Object.ToString.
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
        // This is true only for a non-zero index, so an object in namespace 0 reports false even
        // though its index is set.
        [Description("Determines whether the object has a non-zero namespace index.")]
        get;
    }

    /// <summary>Determines whether the object has a non-empty namespace URI string.</summary>
    bool HasNamespaceUriString
    {
        // This tests only that the URI string is non-empty. A node qualified by index alone can
        // still report false here.
        [Description("Determines whether the object has a non-empty namespace URI string.")]
        get;
    }

    /// <summary>Determines whether the entity resides in the standard OPC UA namespace.</summary>
    bool IsStandard
    {
        // HasNamespaceIndex and HasNamespaceUriString do not settle the namespace on their own;
        // this property is the one that answers whether the entity is in the standard namespace.
        [Description("Determines whether the entity resides in the standard OPC UA namespace.")]
        get;
    }

    /// <summary>Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.</summary>
    [ValueLimits(0, 65535)]
    int NamespaceIndex
    {
        // ValueLimits restricts the index to 0 through 65535. The property is an int so COM
        // clients can pass it, but only that range is accepted.
        [Description("Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.")]
        get;

        // A value outside 0 to 65535 raises ArgumentOutOfRangeException, so callers converting
        // from wider types must range-check first.
        [Throws(typeof(ArgumentOutOfRangeException))]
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
        // Null is accepted on input even though the getter never returns null, so assigning null
        // is a valid way to set the value.
        [param: CanBeNull]
        set;
    }
}
