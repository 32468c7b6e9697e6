using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing;

/// <summary>
/// Enumeration of possible format error codes in an OPC-UA qualified name string.
/// </summary>
#pragma warning disable CS3009 // Base type is not CLS-compliant
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Enumeration of possible format error codes in an OPC-UA qualified name string.")]
[Designable]
[DisplayName2("OPC-UA Qualified Name Format Error Code")]
#pragma warning restore CS3009 // Base type is not CLS-compliant
[Guid("3D73F01E-4348-462F-8CA9-5EEB29CF385D")]
public enum UAQualifiedNameFormatErrorCode
{
    /// <summary>
    /// No format error in an OPC-UA qualified name.
    /// </summary>
    [Description("No format error in an OPC-UA qualified name.")]
    None = 0,

    /// <summary>
    /// The OPC-UA qualified name has an identifier that is not of string type.
    /// </summary>
    [Description("The OPC-UA qualified name has an identifier that is not of string type.")]
    NotAStringId = 1,

    /// <summary>
    /// The OPC-UA qualified name contains neither the namespace index nor the namespace URI.
    /// </summary>
    [Description("The OPC-UA qualified name contains neither the namespace index nor the namespace URI.")]
    NoNamespace = 2,
}
