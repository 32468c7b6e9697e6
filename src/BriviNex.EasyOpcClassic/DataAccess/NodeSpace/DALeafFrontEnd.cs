using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
    /// <summary>
    /// Represents a leaf in OPC Data Access address space of another application.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use <b>DALeafFrontEnd</b> as a base class for a class that is modeled after a leaf element in the address space.
    /// Typically, you would want
    /// to create your own collection of these objects that contains properties pertaining to a particular kind of information that
    /// needs to be retrieved.
    /// </para>
    /// </remarks>
    [Serializable]
    [ToolboxItem(false)]
    [DisplayName("OPC-DA Leaf Front End")]
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Editor("BriviNex.EasyOpc.DataAccess.Forms.Design.IDANodeEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public class DALeafFrontEnd : NodeFrontEnd, IDALeaf
    {
        /// <summary>
        /// The parameterless constructor gives the leaf an empty name; the name overload only
        /// rejects null, so an empty string passes.
        /// </summary>
        public DALeafFrontEnd() : this("")
        { }

        /// <summary>
        /// The default value matches what the getter always returns, so the designer never treats
        /// this property as changed and never serializes it.
        /// </summary>
        [DefaultValue(DANodeKind.Leaf)]
        [Category("Classification")]
        [Description("Determines whether the node is a leaf, branch, or a root.")]
        [DisplayName("Node Kind")]
        public virtual DANodeKind NodeKind
        {
            get { return DANodeKind.Leaf; }
        }

        public override bool IsLeaf
        {
            get { return true; }
        }

        /// <summary>
        /// Copy constructor used by cloning; a null source fails here before the base class copies
        /// anything.
        /// </summary>
        protected DALeafFrontEnd([NotNull] DALeafFrontEnd leafFrontEnd) : base(Always.PassThroughNonNull(leafFrontEnd, nameof(leafFrontEnd)))
        { }

        /// <summary>
        /// Cloning goes through the copy constructor, so the result is a new DALeafFrontEnd even
        /// when called on a derived type that does not override Clone.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        [NotNull]
        private DALeafFrontEnd DeepClone()
        {
            return new DALeafFrontEnd(this);
        }

        protected DALeafFrontEnd([NotNull] string name) : base(Always.PassThroughNonNull(name, nameof(name)))
        { }

        /// <summary>
        /// Reference equality short-circuits; otherwise comparison falls through to the base, as
        /// this class adds no state of its own.
        /// </summary>
        protected bool ValueEquals([NotNull] DALeafFrontEnd other)
        {
            Always.RequiresNotNull(other, nameof(other));
            if (other == this)
                return true;
            return base.ValueEquals(other);
        }
    }
}
