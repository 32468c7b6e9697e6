#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// <strong>Deprecated.</strong> Component for OPC-A&amp;E browsing, usage of which is now preferred over the previous
    /// &quot;-FrontEnd&quot; class names, equivalent to <see cref="AEComponent"/>.
    /// </summary>
    [ToolboxItem(false)]
    [Designable]
    [Serializable]
    [ComVisible(false)]
    [TestOption("UnequalTest", false)]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public partial class AEComponent : BaseLib.Widgets.Widget
    {
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAEComponentBackEnd _componentBackEnd;

        private bool _disposed;

        #region Construction and Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEComponent()
        {
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">Container where to add the component.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEComponent([NotNull] IContainer container)
        {
            // This overload calls Construct and adds the component to the container.
            ContractUtils.RequiresNotNull(container, "container");
            container.Add(this);
            Construct();
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] AEComponent left, [CanBeNull] AEComponent right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] AEComponent left, [CanBeNull] AEComponent right)
        {
            return (!Equals(left, right));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The OPC-A&amp;E component back-end serving this component.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The OPC-A&amp;E component back-end serving this component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IAEComponentBackEnd ComponentBackEnd
        {
            get { return _componentBackEnd; }
            set
            {
                // The old value is captured first so the change handler can be given it after the
                // field already holds the new one.
                IAEComponentBackEnd oldValue = _componentBackEnd;
                _componentBackEnd = value;
                // Reassigning the same instance raises no change notification.
                if (!ReferenceEquals(_componentBackEnd, oldValue))
                    OnComponentBackEndChange(oldValue);
            }
        }


        /// <summary>
        /// The OPC-A&amp;E address space nodes, starting from the root level.
        /// </summary>
        [Description("The OPC-A&amp;E address space nodes, starting from the root level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeCollectionEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
             typeof(UITypeEditor))]
        [NotNull]
        public NodeCollection Nodes
        {
            get
            {
                // Nodes is promised non-null, so ShouldSerializeNodes can read Count without a
                // check.
                ContractUtils.EnsuresNotNullResult<NodeCollection>();
                return default(NodeCollection);
            }
        }

        /// <summary>
        /// The root node.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public AEServerArea Root { get; private set; }

        #endregion

        #region Protected methods

        /// <summary>
        /// Releases the unmanaged resources used by the component and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The guard lets Dispose run more than once while detaching the back-end only on the
            // first call.
            if (!_disposed)
            {
                // Going through the property, not the field, fires OnComponentBackEndChange so the
                // old back-end is detached.
                ComponentBackEnd = null;

                _disposed = true;
            }
            // The base is called on every Dispose, not only the first.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and initializes the root node of the component.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected virtual AEServerRoot CreateRoot()
        {
            // Subclasses overriding this must still return a non-null root.
            ContractUtils.EnsuresNotNullResult<AEServerRoot>();
            return default(AEServerRoot);
        }

        /// <summary>
        /// Type-specific equality check.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool Equals([NotNull] AEComponent other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        /// Computes equality. Helper method.
        /// </summary>
        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match keeps a derived component from comparing equal to a base one.
            if (obj.GetType() != GetType())
                return false;

            return Equals((AEComponent)obj);
        }

        /// <summary>
        /// Used by Visual Studios designer to decide whether to serialize the <see cref="Nodes" /> property or not.
        /// </summary>
        protected bool ShouldSerializeNodes()
        {
            // An empty collection is left out of designer-generated code.
            return (Nodes.Count != 0);
        }

        #endregion
        /// <summary>
        /// InvariantObject method for the Code Contracts.
        /// Defines invariants for code analysis.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Root must be non-null for the whole lifetime of the component, although its setter
            // is private.
            Contract.Invariant(Root != null);
        }
    }
}
