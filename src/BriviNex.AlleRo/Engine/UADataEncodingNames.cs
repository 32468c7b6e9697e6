using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Engine;

#region Static Class UADataEncodingNames
/// <summary>
/// Contains available data encoding names.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[System.ComponentModel.Description("Contains available data encoding names.")]
public static class UADataEncodingNames
{
    #region Public Constants
    /// <summary>
    /// OPC UA Binary data encoding.
    /// </summary>
    [System.ComponentModel.Description("OPC UA Binary data encoding.")]
    public const string Binary = "Binary";

    /// <summary>
    /// OPC UA XML data encoding.
    /// </summary>
    [System.ComponentModel.Description("OPC UA XML data encoding.")]
    public const string Xml = "XML";
    #endregion
}
#endregion
