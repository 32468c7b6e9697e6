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
    /// Represents a branch in OPC Data Access address space of another application.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use <b>DABranchFrontEnd</b> as a base class for a class that is modeled after a branch element in the address space.
    /// Typically, you would want
    /// to create your own collection of these objects that contains properties pertaining to a particular kind of information that
    /// needs to be retrieved.
    /// </para>
    /// </remarks>
    [Serializable]
    [ToolboxItem(false)]
    [DisplayName("OPC-DA Branch Front End")]
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Editor("BriviNex.EasyOpc.DataAccess.Forms.Design.IDANodeEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public class DABranchFrontEnd : NodeFrontEnd, IDABranch
    {
        /// <summary>
        /// The default equals the fixed getter result, so the designer never serializes this
        /// read-only kind.
        /// </summary>
        [DefaultValue(DANodeKind.Branch)]
        [Category("Classification")]
        [Description("Determines whether the node is a leaf, branch, or a root.")]
        [DisplayName("Node Kind")]
        public virtual DANodeKind NodeKind
        {
            get { return DANodeKind.Branch; }
        }

        public override bool IsBranch
        {
            get { return true; }
        }

        /// <summary>
        /// Same instance is equal at once; other instances are compared only on base state, since a
        /// branch adds no fields.
        /// </summary>
        protected bool ValueEquals([NotNull] DABranchFrontEnd other)
        {
            Always.RequiresNotNull(other, nameof(other));
            if (other == this)
                return true;
            return base.ValueEquals(other);
        }

        /// <summary>
        /// Default branches start with an empty name; only null is rejected by the name
        /// constructor.
        /// </summary>
        public DABranchFrontEnd() : this("")
        { }

        /// <summary>
        /// Public copy constructor used by Clone; the source must not be null.
        /// </summary>
        public DABranchFrontEnd([NotNull] DABranchFrontEnd branchFrontEnd) : base(Always.PassThroughNonNull(branchFrontEnd, nameof(branchFrontEnd)))
        { }

        /// <summary>
        /// Clone always yields a DABranchFrontEnd, so derived classes must override it to keep
        /// their own type.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        [NotNull]
        private DABranchFrontEnd DeepClone()
        {
            return new DABranchFrontEnd(this);
        }

        protected DABranchFrontEnd([NotNull] string name) : base(Always.PassThroughNonNull(name, nameof(name)))
        { }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
