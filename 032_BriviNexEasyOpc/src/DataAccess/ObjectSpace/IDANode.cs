using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{
// ReSharper restore CheckNamespace

/// <summary>
/// Provides classification of OPC Data Access (OPC-DA) nodes.
/// </summary>
[Description("Provides classification of OPC Data Access (OPC-DA) nodes.")]
[Guid("F4951D22-BC66-46DF-BD83-A46FCEE41555")]
[CLSCompliant(true)]
[Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeKindEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
[Designable]
[ComVisible(true)]
public enum DANodeKind
{
    /// <summary>
    /// The node kind is not set.
    /// </summary>
    [Description("The node kind is not set.")]
    None = 0,
    /// <summary>
    /// The node is a leaf.
    /// </summary>
    [Description("The node is a leaf.")]
    Leaf = 1,
    /// <summary>
    /// The node is a branch.
    /// </summary>
    [Description("The node is a branch.")]
    Branch = 2,
    /// <summary>
    /// The node is a root.
    /// </summary>
    [Description("The node is a root.")]
    Root = 3
}

}

namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{

/// <summary>
/// DA node.
/// </summary>
[ComVisible(false)]
public interface IDANode
{
    /// <summary>
    /// Kind of this node as a DANodeKind value. The enum starts at None (0) for a kind that is not
    /// set, so an implementation that never assigns a kind reports None rather than Leaf, Branch or
    /// Root. Leaf is 1, Branch 2 and Root 3.
    /// </summary>
    DANodeKind NodeKind { get; }
}

}
