using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ObjectSpace
{
    /// <summary>
    /// Represents an OPC-A&amp;E address space <i>area</i> or <i>source</i> node.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [InheritTesters(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TestOption("UnequalTest", false)]
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    // ReSharper disable once UnusedMember.Global
    [ToolboxItem(false)]
    public partial class AEComponent : Widget, IValueEquatable
    {
        // === Construction and destruction ===
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="AEComponent" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEComponent()
        {
            // The parameterless and container constructors call Construct; the copy
            // constructor does not.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEComponent" /> class.
        /// </summary>
        /// <param name="component">A component from which the new instance will be initialized.
        /// This parameter cannot be <see langword="null" />.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEComponent([NotNull] AEComponent component)
            : base(component)
        {
            ContractUtils.RequiresNotNull(component, "component");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEComponent" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEComponent([NotNull] System.ComponentModel.IContainer container)
        {
            // The container is checked and the component is added to it.
            ContractUtils.RequiresNotNull(container, "container");
            container.Add(this);
            Construct();
        }
        #endregion
    #region // Properties
        // === Properties ===
        #region ComponentBackEnd

        /// <summary>
        /// Gets or sets the <c>OPC-A&amp;E component back-end</c> serving this component.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [Description("The OPC-A&amp;E component back-end serving this component.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [CanBeNull]
        public IAEComponentBackEnd ComponentBackEnd
        {
            get { return _componentBackEnd; }
            set
            {
                // The old value is captured before assignment so the change handler can detach
                // from it after the new value is in place.
                var oldValue = _componentBackEnd;
                _componentBackEnd = value;

                // Reassigning the same instance raises no change notification, so repeated sets
                // are cheap and do not re-attach handlers.
                if (!ReferenceEquals(_componentBackEnd, oldValue))
                    OnComponentBackEndChange(oldValue);
            }
        }
        #endregion
        #region Nodes

        /// <summary>
        /// Gets the <c>OPC-A&amp;E address space</c> nodes, starting from the root level.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeCollectionEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("The OPC-A&amp;E address space nodes, starting from the root level.")]
        [NotNull]
        public NodeCollection Nodes
        {
            get
            {
                // Nodes is declared never null, so ShouldSerializeNodes can read Count without a
                // null check.
                ContractUtils.EnsuresNotNullResult<NodeCollection>();
                return default(NodeCollection);
            }
        }
        #endregion
        #region Root

        /// <summary>
        /// Gets the <c>root level</c> node of the <c>OPC-A&amp;E address space</c>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public AEServerArea Root
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _root; }
            // Private setter; Root can only be replaced from inside this class, which keeps the
            // non-null invariant under local control.
            private set { _root = value; }
        }
        #endregion
    #endregion
    #region // Overridden methods
        /// <summary>
        /// Creates an exact copy of this object.
        /// </summary>
        /// <returns>
        /// An object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Releases resources used by this object, optionally releasing also managed resources.
        /// </summary>
        /// <param name="disposing">Indicates whether to release also managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The guard makes Dispose idempotent: the back-end is detached only once, even when
            // Dispose is called repeatedly.
            if (!_disposed)
            {
                // Going through the property raises the back-end change handler, so the old
                // back-end gets detached just as it would on an ordinary reassignment.
                ComponentBackEnd = null;
                _disposed = true;
            }
            // The base Dispose is called on every call, including repeated ones, and the base is
            // left to handle its own repeat calls.
            base.Dispose(disposing);
        }
        #endregion
    #region  IValueEquatable implementation

        /// <summary>
        /// Determines whether the specified object is equivalent to this instance in the value sense.
        /// </summary>
        /// <param name="other">The object to compare with this instance.</param>
        /// <returns>Value of <c>true</c> if specified object is equivalent to this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (other.GetType() != GetType())
                return false;

            // The exact-type check guarantees the cast succeeds and keeps derived components from
            // comparing equal to base ones.
            return ValueEquals((AEComponent)other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="AEComponent" /> is equivalent
        /// to this instance in the value sense.
        /// </summary>
        /// <param name="other">The <see cref="AEComponent" /> to compare with this instance;
        /// may not be <c>null</c>.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="AEComponent" />
        ///   is equal to this instance in the value sense; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool ValueEquals([NotNull] AEComponent other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return false;
        }
        #endregion

        #region // Protected methods

        /// <summary>
        /// Creates the root node.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        protected virtual AEServerRoot CreateRoot()
        {
            // Overrides must return a non-null root; the return type is AEServerRoot while the
            // Root property is typed AEServerArea.
            ContractUtils.EnsuresNotNullResult<AEServerRoot>();

            return default(AEServerRoot);
        }
        #endregion
        #region  Private methods

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private AEComponent DeepClone()
        {
            // Postcondition: the copy is never null.
            ContractUtils.EnsuresNotNullResult<AEComponent>();

            return default(AEComponent);
        }
    #endregion        

        #region Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Root must stay non-null after every public member, and the Root getter relies on
            // this.
            Contract.Invariant(Root != null);
        }
        #endregion

        #region ShouldSerializeNodes

        private bool ShouldSerializeNodes()
        {
            // Read by the designer serializer through naming convention; an empty collection is
            // left out of generated designer code.
            return Nodes.Count > 0;
        }
        #endregion

        #region private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IAEComponentBackEnd _componentBackEnd;
    
        // Set by Dispose so that the back-end teardown happens only once.
        private bool _disposed;
        private AEServerArea _root;
        #endregion
    }
}
