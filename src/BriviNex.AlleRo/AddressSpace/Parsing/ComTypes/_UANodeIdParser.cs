using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes;

/// <summary>
/// A parser for OPC-UA node IDs.
/// </summary>
#pragma warning disable CS3009 // Base type is not CLS-compliant
[MembersFrom(typeof(_UANamespaceQualifiedParser))]
[CLSCompliant(false)]
[ComVisible(true)]
#pragma warning restore CS3009 // Base type is not CLS-compliant
[Description("A parser for OPC-UA node IDs.")]
[Guid("4A66442A-68A8-4FCD-BB63-F4DA1BC8CE2A")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UANodeIdParser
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
        // Null is allowed. When requireNamespace is false, input without a namespace takes this
        // value. When requireNamespace is true, a missing namespace is a format error whatever
        // this holds, as UANodeIdFormatErrorCode.NoNamespace shows.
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
        // The declared default is true here, differing from IUANamespaceQualifiedParser. Parse and
        // TryParse below accept a null string, unlike the .NET TryParse, which throws
        // ArgumentNullException on null. Parse reports bad input by throwing
        // UANodeIdFormatException. TryParse returns null on success and an error object on
        // failure, and its out value is typed object for COM, so callers must cast it to UANodeId
        // and treat it as meaningful only when no error comes back.
        [Description("Determines whether names of standard OPC-UA entities will be parsed.")]
        get; set;
    }


    /// <summary>
    /// Parses a string containing an OPC-UA node Id (its expanded text), and returns a corresponding node Id object.
    /// </summary>
    /// <param name="s">The string containing the node Id.</param>
    /// <param name="requireNamespace">True if the input string requires a namespace (an expanded text), false otherwise.</param>
    /// <returns>The corresponding <see cref="UANodeId" /> object.</returns>
    [Throws(typeof(UANodeIdFormatException))]
    [Description("Parses a string containing an OPC-UA node Id (its expanded text), and returns a corresponding node Id object.")]
    [JetBrains.Annotations.NotNull]
    UANodeId Parse([JetBrains.Annotations.CanBeNull] string s, bool requireNamespace);


    /// <summary>
    /// Converts the string representation of an OPC-UA node Id to equivalent node Id object. A return value indicates
    /// whether the conversion succeeded.
    /// </summary>
    /// <param name="s">The string representation of an OPC-UA node Id.</param>
    /// <param name="requireNamespace">True if the namespace must be present in the input string, false otherwise.</param>
    /// <param name="nodeId">The corresponding node Id object.</param>
    /// <returns>A value indicating whether the conversion succeeded.</returns>
    [JetBrains.Annotations.CanBeNull]
    [Description("Converts the string representation of an OPC-UA node Id to equivalent node Id object. A return value indicates whether the conversion succeeded.")]
    StringParsingError? TryParse([JetBrains.Annotations.CanBeNull] string s, bool requireNamespace, [JetBrains.Annotations.CanBeNull] out object nodeId);
}
