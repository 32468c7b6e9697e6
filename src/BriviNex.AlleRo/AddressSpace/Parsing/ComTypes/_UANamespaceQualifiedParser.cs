using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes;

/// <summary>
/// A parser for OPC-UA namespace-qualified entities.
/// </summary>
#pragma warning disable CS3009 // Base type is not CLS-compliant
[MembersFrom(typeof(_Info))]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A parser for OPC-UA namespace-qualified entities.")]
#pragma warning restore CS3009 // Base type is not CLS-compliant
[Guid("21F048BF-5DB0-4825-95CB-2DA73C319CA0")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UANamespaceQualifiedParser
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
    /// The default namespace URI string to be used if no namespace is specified in the input string.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
    string? DefaultNamespaceUriString
    {
        // Null is allowed, so input without its own namespace is then left unqualified, or is
        // rejected where a namespace is required. The value goes through the namespace URI value
        // domain, as the qualified name's NamespaceUriString does.
        [Description("The default namespace URI string to be used if no namespace is specified in the input string.")]
        get; set;
    }


    /// <summary>
    /// Determines whether names of standard OPC-UA entities will be parsed.
    /// </summary>
    [DefaultValue(true)]
    [ThrowsNothing]
    bool UseStandardNames
    {
        // The declared default is true, unlike the false declared on IUANamespaceQualifiedParser.
        // A COM client that never sets this gets standard names parsed, while a .NET caller going
        // by the other interface might expect the opposite. Keep both declarations in mind when
        // changing either one.
        [Description("Determines whether names of standard OPC-UA entities will be parsed.")]
        get; set;
    }
}
