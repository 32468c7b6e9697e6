using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Provides classification of OPC Data Access (OPC-DA) nodes.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [DesignableAttribute]
    [Guid("F4951D22-BC66-46DF-BD83-A46FCEE41555")]
    [Description("Provides classification of OPC Data Access (OPC-DA) nodes.")]
    // Editor only when designing
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeKindEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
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
        Root = 3,
    }
}
