/*
 * Defines a designable component that holds an OPC-DA address space, exposed as Nodes and a Root
 * branch, plus an optional back end set through ComponentBackEnd. Both constructors call
 * Construct. The container overload also validates the container before that call and registers
 * the component afterwards. Assigning a different reference to ComponentBackEnd calls
 * OnComponentBackEndChange with the previous value, and Dispose uses that path to detach the back
 * end once. Equality follows the same pattern as the node front ends, and the contract invariant
 * requires Root to be set.
 */
#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.DataAccess
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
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

    [Serializable]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [Designable]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [TestOption("UnequalTest", false)]
    public partial class DAComponent : Widget
    {
        //
        // Construction
        //

        /// <summary>
        /// Creates a new instance of the component.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAComponent()
        {
            // Construct runs on both constructor paths; the container overload also checks its
            // argument.
            Construct();
        }

        /// <summary>
        /// Creates a new instance of the component.
        /// </summary>
        /// <param name="container">The <see cref="IContainer" /> within which this component instance shall be created.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAComponent([NotNull] IContainer container)
        {
            // Validated before Construct runs, so a null container fails before the component is
            // built and before the Add call is reached.
            ContractUtils.RequiresNotNull(container, "container");
            Construct();
            // Registered last, after Construct, so the container receives a fully set-up
            // component. IContainer.Add also makes the container dispose this component when the
            // container itself is disposed.
            container.Add(this);
        }

        /// <summary>
        /// Delegates to the static object.Equals: two nulls are equal, and one null against a
        /// non-null is unequal.
        /// </summary>
        public static bool operator ==([CanBeNull] DAComponent left, [CanBeNull] DAComponent right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DAComponent left, [CanBeNull] DAComponent right)
        {
            return !Equals(left, right);
        }


        #region Public properties

        /// <summary>
        /// Hidden from the property grid and from designer code generation, so the back end can
        /// only be assigned in code, not in the designer.
        /// </summary>
        [DefaultValue(null)]
        [Description("The OPC-DA component back-end serving this component.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IDAComponentBackEnd ComponentBackEnd
        {
            get { return _componentBackEnd; }
            set
            {
                // The old value is kept so the change handler receives it. The handler runs only
                // when the reference actually changes. Assigning the same back end twice, or
                // assigning null when the field is already null, triggers nothing.
                IDAComponentBackEnd oldValue = _componentBackEnd;
                _componentBackEnd = value;
                if (!ReferenceEquals(_componentBackEnd, oldValue))
                    OnComponentBackEndChange(oldValue);
            }
        }

        /// <summary>
        /// OPC-DA addres space.
        /// </summary>
        [Description("The OPC-DA address space nodes, starting from the root level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeCollectionEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        public NodeCollection Nodes
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<NodeCollection>();
                return default(NodeCollection);
            }
        }

        /// <summary>
        /// Root address space node.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public DAServerBranch Root { get; private set; }

        #endregion

        //
        // Methods
        //

        protected override void Dispose(bool disposing)
        {
            // The _disposed flag makes the back-end reset run only on the first call. base.Dispose
            // is still forwarded on every call.
            if (!_disposed)
            {
                // Goes through the property setter rather than the field, so
                // OnComponentBackEndChange is called with the old back end whenever that was
                // non-null.
                ComponentBackEnd = null;
                _disposed = true;
            }
            base.Dispose(disposing);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected virtual DAServerRoot CreateRoot()
        {
            // Overridable factory for the root node; the contract requires every override to
            // return a non-null result.
            ContractUtils.EnsuresNotNullResult<DAServerRoot>();
            return default(DAServerRoot);
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool Equals([NotNull] DAComponent other)
        {
            // When reached from Equals2, other has already passed the null, identity and
            // exact-type checks.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        protected override bool Equals2(object obj)
        {
            // Same order as the node types: the null check comes before GetType(), and the exact
            // runtime-type match keeps a derived component from being equal to a base DAComponent.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((DAComponent)obj);
        }

        protected bool ShouldSerializeNodes()
        {
            // Found by the designer serializer through the ShouldSerialize-plus-property-name
            // convention. Nodes is written to generated code only when the collection holds at
            // least one node.
            return (this.Nodes.Count != 0);
        }

        #region Code contracts

        [ContractInvariantMethod]
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
            // Root must be non-null for the object's whole lifetime. Its setter is private, so
            // only this class can assign it.
            Contract.Invariant(Root != null);
        }

        #endregion

        //
        // Attributes
        //
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IDAComponentBackEnd _componentBackEnd;

        /// <summary>
        /// Set on the first Dispose call, so later calls skip the back-end reset.
        /// </summary>
        private bool _disposed;
    }
}
