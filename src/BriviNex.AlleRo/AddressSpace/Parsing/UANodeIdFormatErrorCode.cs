using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing;

/// <summary>
/// Enumeration of possible format error codes in an OPC-UA node ID string.
/// </summary>
#pragma warning disable CS3009 // Base type is not CLS-compliant
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Enumeration of possible format error codes in an OPC-UA node ID string.")]
[DisplayName2("OPC-UA Node ID Format Error Code")]
#pragma warning restore CS3009 // Base type is not CLS-compliant
[Designable]
[Guid("8DA75E11-10FC-4673-A402-5E80CBC91B54")]
public enum UANodeIdFormatErrorCode
{
    /// <summary>
    /// No format error in an OPC-UA node ID.
    /// </summary>
    [Description("No format error in an OPC-UA node ID.")]
    None = 0,

    /// <summary>
    /// The OPC-UA expanded node Id contains neither the namespace URI nor the namespace index.
    /// </summary>
    [Description("The OPC-UA expanded node Id contains neither the namespace URI nor the namespace index.")]
    NoNamespace = 1,

    /// <summary>
    /// The OPC-UA expanded node Id does not contain the identifier.
    /// </summary>
    [Description("The OPC-UA expanded node Id does not contain the identifier.")]
    NoIdentifier = 2,
}
