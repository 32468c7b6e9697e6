/*
 * A branch node of an OPC-DA server's address space that adds no state to its front-end base; it
 * only supplies its own constructors, cloning and value comparison, so copies and comparisons stay
 * typed as DAServerBranch.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
    /// <summary>
    /// Represents a branch in OPC Data Access (OPC-DA) address space of the OPC server.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    [DisplayName("OPC-DA Server Branch")]
    [ComVisible(false)]
    [Description("Represents a branch in OPC Data Access (OPC-DA) address space of the OPC server.")]
    [TypeConverter(typeof(DAServerBranchConverter))]
    public class DAServerBranch : DABranchFrontEnd
    {
        public DAServerBranch() : this("")
        { }

        /// <summary>
        /// Copy constructor; a null source is rejected before the base copy runs.
        /// </summary>
        public DAServerBranch([NotNull] DAServerBranch serverRoot) : base(Always.PassThroughNonNull(serverRoot, nameof(serverRoot)))
        { }

        public override object Clone()
        {
            return DeepClone();
        }

        [NotNull]
        private DAServerBranch DeepClone()
        {
            // Clone always goes through the copy constructor, so how deep the copy is depends on
            // what the base copy constructor copies.
            return new DAServerBranch(this);
        }

        public DAServerBranch([NotNull] string name) : base(Always.PassThroughNonNull(name, nameof(name)))
        { }

        /// <summary>
        /// Reference-equal nodes match at once; otherwise the base comparison alone decides.
        /// </summary>
        protected bool ValueEquals([NotNull] DAServerBranch other)
        {
            Always.RequiresNotNull(other, nameof(other));
            if (other == this)
                return true;
            return base.ValueEquals(other);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
