using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing;

/// <summary>
/// Enumeration of possible format error codes in an OPC-UA node namespace qualified entity strings.
/// </summary>
#pragma warning disable CS3009 // Base type is not CLS-compliant
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Enumeration of possible format error codes in an OPC-UA node namespace qualified entity strings.")]
[Designable]
[DisplayName2("OPC-UA Namespace Qualified Format Error Code")]
#pragma warning restore CS3009 // Base type is not CLS-compliant
[Guid("8593B236-DB08-41A9-A075-CED3DC66E958")]
public enum UANamespaceQualifiedFormatErrorCode
{
    /// <summary>
    /// No format error in an OPC-UA namespace qualified entity.
    /// </summary>
    [Description("No format error in an OPC-UA namespace qualified entity.")]
    None = 0,

    /// <summary>
    /// Invalid server index.
    /// </summary>
    [Description("Invalid server index.")]
    InvalidServerIndex = 1,


    /// <summary>
    /// Invalid namespace uri.
    /// </summary>
    [Description("Invalid namespace uri.")]
    InvalidNamespaceUri = 2,


    /// <summary>
    /// Escaped character in namespace uri too short.
    /// </summary>
    [Description("Escaped character in namespace uri too short.")]
    EscapedCharacterTooShort = 3,


    /// <summary>
    /// Escaped character in namespace uri contains an invalid hexadecimal digit.
    /// </summary>
    [Description("Escaped character in namespace uri contains an invalid hexadecimal digit.")]
    EscapedCharacterHexadecimalDigit = 4,


    /// <summary>
    /// Invalid namespace index.
    /// </summary>
    [Description("Invalid namespace index.")]
    InvalidNamespaceIndex = 5,


    /// <summary>
    /// The format of server index is invalid.
    /// </summary>
    [Description("The format of server index is invalid.")]
    ServerIndexFormat = 6,


    /// <summary>
    /// Server index overflow.
    /// </summary>
    [Description("Server index overflow.")]
    ServerIndexOverflow = 7,


    /// <summary>
    /// The format of namespace index is invalid.
    /// </summary>
    [Description("The format of namespace index is invalid.")]
    NamespaceIndexFormat = 8,


    /// <summary>
    /// Namespace index overflow.
    /// </summary>
    [Description("Namespace index overflow.")]
    NamespaceIndexOverflow = 9,


    /// <summary>
    /// The format of numeric identifier is invalid.
    /// </summary>
    [Description("The format of numeric identifier is invalid.")]
    NumericIdentifierFormat = 10,


    /// <summary>
    /// Numeric identifier overflow.
    /// </summary>
    [Description("Numeric identifier overflow.")]
    NumericIdentifierOverflow = 11,


    /// <summary>
    /// The format of Guid identifier is invalid.
    /// </summary>
    [Description("The format of Guid identifier is invalid.")]
    GuidIdentifierFormat = 12,


    /// <summary>
    /// Guid identifier overflow.
    /// </summary>
    [Description("Guid identifier overflow.")]
    GuidIdentifierOverflow = 13,


    /// <summary>
    /// The format of opaque identifier is invalid.
    /// </summary>
    [Description("The format of opaque identifier is invalid.")]
    OpaqueIdentifierFormat = 14,
}
