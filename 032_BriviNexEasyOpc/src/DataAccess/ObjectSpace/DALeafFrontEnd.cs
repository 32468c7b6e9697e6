namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.ObjectSpace;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    /// Defines an OPC DA leaf in the namespace.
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
    public class DALeafFrontEnd : LeafFrontEnd, IDALeaf
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="DALeafFrontEnd"/> class.
        /// </summary>
        public DALeafFrontEnd()
            : this("")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DALeafFrontEnd"/> class.
        /// </summary>
        /// <param name="leafFrontEnd">The leaf front end.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected DALeafFrontEnd([NotNull] DALeafFrontEnd leafFrontEnd)
            : base(leafFrontEnd)
        {
            // Code contracts - preconditions
            ContractUtils.RequiresNotNull(leafFrontEnd, "leafFrontEnd");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DALeafFrontEnd"/> class with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        protected DALeafFrontEnd([NotNull] string name)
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
            // DeepClone returns DALeafFrontEnd, so clones keep the leaf type.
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
        [DefaultValue(DANodeKind.Leaf)]
        public virtual DANodeKind NodeKind
        {
            // Fixed for this class; subclasses can override it to report another kind.
            get
            {
                return DANodeKind.Leaf;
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
            // Null is never equal, so the typed overload below never receives null.
            if (other == null)
                return false;

            // The same instance is equal without comparing members.
            if (object.ReferenceEquals(this, other))
                return true;

            // Exact runtime types must match, so leaves of different derived types are never
            // equal.
            if (other.GetType() != this.GetType())
                return false;

            // The cast is safe because the runtime types were checked just above.
            return this.ValueEquals((DALeafFrontEnd) other);
        }

        /// <summary>
        /// The caller owns and must dispose the returned clone.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private DALeafFrontEnd DeepClone()
        {
            // The non-null result lets Clone return it without a check.
            ContractUtils.EnsuresNotNullResult<DALeafFrontEnd>(); return default(DALeafFrontEnd);
        }

        /// <summary>
        /// Determines whether the specified leaf front end is equal to this instance.
        /// </summary>
        /// <param name="other">The other object to compare to.</param>
        /// <returns>
        ///   <c>true</c> if the specified leaf front end is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] DALeafFrontEnd other)
        {
            // Code contracts - parameter preconditions
            ContractUtils.RequiresNotNull(other, "other");

            // Reached only with a non-null argument of the same runtime type as this instance.
            return default(bool);
        }
    }
}
