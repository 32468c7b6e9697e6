namespace BriviNex.EasyOpc.UA.NodeSpace
{
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Testing;

/// <summary>
/// Kind of OPC-UA node.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Provides classification of OPC Unified Architecture nodes.")]
[Designable]
[DisplayName2("OPC-UA Node Kind")]
[Editor("BriviNex.EasyOpc.UA.Forms.Design.UANodeKindEditor, BriviNex.EasyOpcForms, Version=5.80.75.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[Guid("4C753624-C41E-448F-A5E7-81262AB6DF30")]
public enum UANodeKind
{
    /// <summary>
    /// No value.
    /// </summary>
    [Description("The node kind is not set.")]
    None = 0,

    /// <summary>
    /// The node is a variable.
    /// </summary>
    [Description("The node is a variable.")]
    Variable = 1,

    /// <summary>
    /// The node is a folder.
    /// </summary>
    [Description("The node is a folder.")]
    Folder = 2,

    /// <summary>
    /// The node is a root.
    /// </summary>
    [Description("The node is a root.")]
    Root = 3
} // UANodeKind
}
