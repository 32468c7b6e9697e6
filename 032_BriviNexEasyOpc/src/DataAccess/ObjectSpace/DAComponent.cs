namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Data;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.ObjectSpace;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Widgets;

    /// <summary>
    /// Component for interacting with OPC-DA branches and leaves from within Visual Studio designer.
    /// </summary>
    [Designable]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TestOption("UnequalTest", false)]
    [ToolboxItem(false)]
    [Serializable]
    [ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public partial class DAComponent : Widget, IValueEquatable
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="DAComponent"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAComponent()
        {
            // Only the default and container constructors call Construct; the copy constructor does
            // not.
            this.Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAComponent"/> class from another instance.
        /// </summary>
        /// <param name="component">Another <see cref="DAComponent"/> object to initialize this instance from.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAComponent([NotNull] DAComponent component)
            : base(component)
        {
            // Code contracts - preconditions
            ContractUtils.RequiresNotNull(component, "component");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAComponent"/> class with the given
        /// container.
        /// </summary>
        /// <param name="container">
        ///   The <see cref="T:System.ComponentModel.IContainer">container</see> that this
        ///   component is embedded in.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAComponent([NotNull] IContainer container)
        {
            // The container is required to be non-null.
            ContractUtils.RequiresNotNull(container, "container");

            container.Add(this);
            this.Construct();
        }

        /// <summary>
        /// Gets or sets the attached OPC-DA component back-end.
        /// </summary>
        /// <value>The OPC-DA component back-end.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [Description("The OPC-DA component back-end serving this component.")]
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(true)]
        public IDAComponentBackEnd ComponentBackEnd
        {
            get
            {
                // Can be null; null means no back-end is attached.
                return _componentBackEnd;
            }

            set
            {
                // The old back-end is kept so the change handler can detach from it after the
                // field is updated.
                var oldComponentBackEnd = _componentBackEnd;
                _componentBackEnd = value;
                // Reference comparison means assigning the same back-end again, or null over null,
                // raises no change notification.
                if (!ReferenceEquals(_componentBackEnd, oldComponentBackEnd))
                {
                    // Called after the field is updated, so the handler sees the new back-end
                    // through the property and the old one as its argument.
                    this.OnComponentBackEndChange(oldComponentBackEnd);
                }
            }
        }

        /// <summary>
        /// Gets the node collection in the root level.
        /// </summary>
        /// <value>The node collection in the root level.</value>
        [Description("The OPC-DA address space nodes, starting from the root level.")]
        [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeCollectionEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        public new NodeCollection Nodes
        {
            // The new modifier hides the base Nodes, so code that sees only the base type gets the
            // base collection.
            get
            {
                // Never null, which ShouldSerializeNodes relies on when it reads Count.
                ContractUtils.EnsuresNotNullResult<NodeCollection>(); return default(NodeCollection);
            }
        }

        /// <summary>
        /// Gets the root branch.
        /// </summary>
        /// <value>The root branch.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public DAServerBranch Root
        {
            // Marked pure because the invariant reads Root, and contract conditions may call only
            // pure members.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return _root;
            }

            // Private so only this class can replace the root; the invariant requires it to stay
            // non-null.
            private set
            {
                _root = value;
            }
        }

        /// <summary>
        /// Clones self, overridden to provide proper return type.
        /// </summary>
        public override object Clone()
        {
            // DeepClone returns DAComponent, so clones keep the component type.
            return this.DeepClone();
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
            // Null is never equal, so the typed overload is not reached with null.
            if (other == null)
                return false;

            if (object.ReferenceEquals(this, other))
                return true;

            // Exact runtime type match is required, so subclasses are never equal to the base
            // class.
            if (other.GetType() != this.GetType())
                return false;

            return this.ValueEquals((DAComponent) other);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The guard keeps back-end teardown to the first Dispose, while the base Dispose still
            // runs on every call.
            if (!_disposed)
            {
                // Assigning through the property, not the field, makes the change handler run so
                // the old back-end is detached.
                this.ComponentBackEnd = null;
                _disposed = true;
            }

            // Runs even on repeat calls, so the base class must tolerate being disposed more than
            // once.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the root node.
        /// </summary>
        /// <returns>The new root node.</returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected virtual DAServerRoot CreateRoot()
        {
            // Overrides must return a non-null root; the returned object belongs to the caller.
            ContractUtils.EnsuresNotNullResult<DAServerRoot>(); return default(DAServerRoot);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:BriviNex.EasyOpc.DataAccess.ObjectSpace.DAComponent"/> object is equal to the current object.
        /// </summary>
        /// <param name="other">The <see cref="T:BriviNex.EasyOpc.DataAccess.ObjectSpace.DAComponent"/> object to compare with the current object.</param>
        /// <returns>
        /// true if the specified <see cref="T:BriviNex.EasyOpc.DataAccess.ObjectSpace.DAComponent"/> object is equal to the current object; otherwise, false.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool ValueEquals([NotNull] DAComponent other)
        {
            // Code contracts - parameter preconditions
            ContractUtils.RequiresNotNull(other, "other");

            return default(bool);
        }

        // The caller owns and must dispose the clone returned here.
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private DAComponent DeepClone()
        {
            // Code contracts - postconditions
            ContractUtils.EnsuresNotNullResult<DAComponent>(); return default(DAComponent);
        }

        /// <summary>
        /// Invokes the invariant on this object.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            // Code contracts - invariants
            System.Diagnostics.Contracts.Contract.Invariant(this.Root != null);
        }

        // Found by name by the designer serializer, so the nodes are written only when the
        // collection has at least one node; renaming it breaks that.
        private bool ShouldSerializeNodes()
        {
            return this.Nodes.Count > 0;
        }

        // No attribute hides this field from the debugger, unlike the back-end field.
        private DAServerBranch _root;

        // Hidden in the debugger so the ComponentBackEnd property shows instead.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IDAComponentBackEnd _componentBackEnd;

        // Used by Dispose().
        private bool _disposed;
    }
}
