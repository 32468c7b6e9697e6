namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.ObjectSpace;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    /// Defines an OPC DA branch in the namespace, the general type (but not an instance).
    /// </summary>
    [Designable]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.IDANodeEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.ComponentModel.ToolboxItem(false)]
    [Serializable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    public class DABranchFrontEnd : BranchFrontEnd, IDABranch
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="DABranchFrontEnd"/> class.
        /// </summary>
        public DABranchFrontEnd()
            : this("")
        {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DABranchFrontEnd"/> class.
        /// </summary>
        /// <param name="branchFrontEnd">The branch front end.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DABranchFrontEnd([NotNull] DABranchFrontEnd branchFrontEnd)
            : base(branchFrontEnd)
        {
            // Code contracts - preconditions
            ContractUtils.RequiresNotNull(branchFrontEnd, "branchFrontEnd");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DABranchFrontEnd"/> class with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        protected DABranchFrontEnd([NotNull] string name)
            : base(name)
        {
            // Code contracts - preconditions
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Clones self, overridden to provide proper return type.
        /// </summary>
        public override object Clone()
        {
            // DeepClone returns DABranchFrontEnd, so clones keep the branch type rather than the
            // base type.
            return this.DeepClone();
        }

        /// <summary>
        /// Gets the <see cref="DANodeKind"/> of this node.
        /// </summary>
        /// <value>
        /// The <see cref="DANodeKind"/> of this node.
        /// </value>
        [Category("Classification")]
        [Description("Determines whether the node is a leaf, branch, or a root.")]
        [DefaultValue(DANodeKind.Branch)]
        public virtual DANodeKind NodeKind
        {
            // Fixed for this class; a derived root type can override it to report a different
            // kind.
            get
            {
                return DANodeKind.Branch;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance,
        /// taking the class type into account.
        /// </summary>
        /// <param name="other">The <see cref="System.Object"/> instance to compare with this one.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // Null is never equal, so the typed overload below is never called with null.
            if (other == null)
                return false;

            // Same reference is equal without comparing any members.
            if (object.ReferenceEquals(this, other))
                return true;

            // Exact runtime type match is required, so a derived node is never equal to a plain
            // branch even with the same members; this also makes the cast below safe.
            if (other.GetType() != this.GetType())
                return false;

            // The cast cannot fail because the types were just checked to match.
            return this.ValueEquals((DABranchFrontEnd) other);
        }

        /// <summary>
        /// Determines whether the specified branch front end is equal to this instance.
        /// </summary>
        /// <param name="other">The other object to compare to.</param>
        /// <returns>
        ///   <c>true</c> if the specified branch front end is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] DABranchFrontEnd other)
        {
            // Code contracts - parameter preconditions
            ContractUtils.RequiresNotNull(other, "other");

            // Callers get here only with a non-null argument of the same runtime type as this
            // instance.
            return default(bool);
        }

        /// <summary>
        /// The returned clone belongs to the caller, who must dispose it; that is why the dispose
        /// warning is suppressed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private DABranchFrontEnd DeepClone()
        {
            // DeepClone must return non-null, which lets Clone pass its result on without a null
            // check.
            ContractUtils.EnsuresNotNullResult<DABranchFrontEnd>(); return default(DABranchFrontEnd);
        }

        /// <summary>
        /// Invokes the invariant on this object.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
        }
    }
}
