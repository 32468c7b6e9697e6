using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
    using Diagnostics = BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// OPC-A&amp;E server component for accessing and monitoring server's address space configured by hand.
    /// Combines both global address space structure and server connection properties.
    /// </summary>
    /// <overloads>
    /// There are several overloads to the constructor that allow you to specify certain
    /// properties at the time of construction.
    /// </overloads>
    [Serializable, ComVisible(false), InheritTesters(false),
        Designable, DisplayName("OPC-A&E Server Component"),
        Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),

        TestOption("UnequalTest", false),
        ToolboxItem(false)
    ]
    public class AEServerComponent : Widget
    {
        #region Construction and destruction

        /// <summary>Default constructor.</summary>
        /// <remarks>
        /// This constructor is necessary for XML and binary serialization, and therefore should not be removed.
        /// </remarks>
        public AEServerComponent()
        {
            Construct();
        }


        /// <summary>Copy constructor.</summary>
        /// <param name="serverComponent">The instance to create a copy of.</param>
        /// <remarks>
        /// <para>The resulting object is a deep copy of the original object.</para>  
        /// </remarks>
        public AEServerComponent([NotNull] AEServerComponent serverComponent)
            : base(Diagnostics.Always.PassThroughNonNull(serverComponent, nameof(serverComponent)))
        {
            // The copy starts without a back end, because the source owns and disposes its back
            // end; the root is cloned so the copy owns its own node tree.
            Root = serverComponent.Root.TypedClone();
        }


        /// <summary>
        /// Constructor for using with designer components.
        /// </summary>
        /// <param name="container">Container to hold the new instance.</param>
        public AEServerComponent([NotNull] IContainer container)
            : base(Diagnostics.Always.PassThroughNonNull(container, nameof(container)))
        {
            Construct();
        }

        #endregion



        #region Public properties

        /// <summary>
        /// The OPC-A&amp;E component back-end serving this component.
        /// </summary>
        [Browsable(false), CanBeNull, DefaultValue(null),
            Description(@"The OPC-A&E component back-end serving this component."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            PropertyBehavior(true)
        ]
        public IAEComponentBackEnd ComponentBackEnd
        {
            get { return _componentBackEnd; }
            set
            {
                // The old value is kept so the change handler can dispose it after the new one is
                // in place.
                IAEComponentBackEnd oldValue = _componentBackEnd;
                _componentBackEnd = value;
                // Compared by reference so setting the same instance again neither disposes it nor
                // reattaches the root.
                if (!ReferenceEquals(_componentBackEnd, oldValue))
                    OnComponentBackEndChange(oldValue);
            }
        }


        /// <summary>
        /// The OPC-A&amp;E address space nodes, starting from the root level.
        /// </summary>
        [Description(@"The OPC-A&E address space nodes, starting from the root level."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
            DisplayName("Nodes"),
            Editor("BriviNex.EasyOpc.DataAccess.Forms.Design.DANodeCollectionEditor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
        ]
        [ElementsNotNull, NotNull]
        public NodeCollection Nodes
        {
            // Nodes is a view of the root's children; it is never null because the root is set
            // during every construction path.
            get { return Root.Nodes; }
        }


        /// <summary>
        /// The root node of the OPC-A&amp;E address space.
        /// </summary>
        /// <remarks>
        /// The property setter fails if the supplied value is null. This situation indicates an unexpected condition,
        /// a bug in a program, and therefore is reported by an exception.
        /// </remarks>
        [Browsable(false), NotNull,
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public AEServerArea Root
        {
            [Pure]
            get { return _root; }
            // The check turns a null root into an exception at assignment, so the root is never
            // null after construction.
            private set { _root = Diagnostics.Check.PassThroughNonNull(value, nameof(value)); }
        }
        #endregion



        #region Object overrides

        /// <summary>
        /// Creates and returns a deep copy of this object.
        /// </summary>
        /// <returns>
        /// A reference to a deep copy of this object.
        /// </returns>
        public override Object Clone()
        {
            return DeepClone();

        }


        /// <summary>
        /// The standard dispose method.
        /// </summary>
        /// <param name="disposing">
        /// If this method is being invoked by the Dispose() method, <see langword="true"/>;
        /// otherwise if being invoked by the finalizer, <see langword="false"/>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Going through the property makes the change handler dispose the current back end
                // and detach it from the root.
                ComponentBackEnd = null;
                // The flag makes a second Dispose a no-op for this class; the base Dispose still
                // runs every time.
                _disposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region IValueEquatable members

        /// <summary>Tests whether specified instance is equal to another instance.</summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns><b>true</b> if <i>other</i> and this instance has the same value; otherwise, <b>false</b>.</returns>
        public bool ValueEquals(object other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Exact type match, so a derived component never equals a base component.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((AEServerComponent)other);
        }
        #endregion



        #region Protected methods

        /// <summary>
        /// Factory method for creation of instances of OPC-A&amp;E server root object.
        /// </summary>
        /// <returns>An OPC-A&amp;E server root object.</returns>
        /// <remarks>
        /// <para>This method is called from within the constructors. For new descendant class
        /// to use its own server root class, this method can be override to create instance of this class.
        /// </para>
        /// </remarks>
        [NotNull]
        protected virtual AEServerRoot CreateRoot()
        {
            // Virtual and called from the constructors, so an override runs before the derived
            // constructor body; it must not rely on derived fields being set.
            return new AEServerRoot();
        }

        /// <summary>Tests whether this instance is equal to another instance.</summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="other"/> has the same value as this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool ValueEquals([NotNull] AEServerComponent other)
        {
            Diagnostics.Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(other, this))
                return true;
            // Only the base widget state is compared; the root's node tree and the back end are
            // not part of this comparison.
            return base.ValueEquals(other);
        }
        #endregion



        #region Private methods

        private void Construct()
        {
            AEServerRoot root = null;
            try
            {
                // Created into a local first so that if the Root setter throws, the new root can
                // still be disposed before rethrowing.
                root = CreateRoot();
                Root = root;
            }
            catch (Exception)
            {
                // The root may be null here when CreateRoot itself threw.
                root?.Dispose();
                throw;
            }

        }


        /// <summary>Creates and returns a (deep) copy of this instance.</summary>
        /// <returns>An independent (deep) copy of this instance.</returns>
        [NotNull]
        private AEServerComponent DeepClone()
        {
            return new AEServerComponent(this);
        }


        private void OnComponentBackEndChange([CanBeNull] IAEComponentBackEnd oldValue)
        {
            // The component owns its back end: replacing it disposes the old one.
            if (oldValue != null)
                oldValue.Dispose();

            IAEAreaBackEnd rootBackEnd = null;
            if (ComponentBackEnd != null)
                rootBackEnd = ComponentBackEnd.RootBackEnd;
            // With no back end, the root's back end is set to null, detaching the tree from any
            // server.
            Root.BranchBackEnd = rootBackEnd;
        }


        // Empty node collections are left out of designer serialization; a root with one or more
        // children is written.
        private bool ShouldSerializeNodes()
            => Nodes.Count != 0;

        #endregion


        #region Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion


        #region Fields

        [CanBeNull]
        private IAEComponentBackEnd _componentBackEnd;

        private bool _disposed;

        [NotNull]
        private AEServerArea _root;

        #endregion
    }
}
