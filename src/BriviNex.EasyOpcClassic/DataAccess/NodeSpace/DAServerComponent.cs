/*
 * Holds an OPC-DA server's address-space tree under a root branch and links that tree to an
 * optional component back-end. Each constructor calls Construct, which builds the root through the
 * overridable CreateRoot, and the public Nodes collection is that root's children. Assigning
 * ComponentBackEnd hands the back-end's root to the tree and disposes the back-end it replaced.
 * Dispose clears the back-end through that same setter. Copies clone the tree but start without a
 * back-end.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
    /// <summary>
    /// The OPC-DA server component, i.e. the executive part of the OPC-DA server.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    [DisplayName("OPC-DA Server Component")]
    [ComVisible(false)]
    [Description("The OPC-DA server component, i.e. the executive part of the OPC-DA server.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TestOption("UnequalTest", false)]
    [InheritTesters(false)]
    public class DAServerComponent : Widget
    {
        // Set on the first Dispose, so later calls skip clearing the back-end but still reach the
        // base Dispose.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        // Owned: disposed when replaced through ComponentBackEnd or when this component is
        // disposed.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IDAComponentBackEnd _componentBackEnd;

        public DAServerComponent()
        {
            Construct();
        }

        public DAServerComponent([NotNull] System.ComponentModel.IContainer container)
        {
            // A null container is rejected before any root is built, and Construct runs before
            // container.Add, so the component has its root before the container receives it.
            Always.RequiresNotNull(container, nameof(container));
            Construct();
            container.Add(this);
        }

        // The copy starts without a back-end, because the source owns and disposes its back-end,
        // while the root tree is cloned so node edits stay separate.
        public DAServerComponent([NotNull] DAServerComponent serverComponent) : base(Always.PassThroughNonNull(serverComponent, nameof(serverComponent)))
        {
            Construct();
            // Written to the field directly, so the clone replaces the root Construct just made
            // without going through the Root setter.
            _root = serverComponent.Root.TypedClone();
        }

        [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAServerBranch _root;

        /// <summary>
        /// The OPC-DA address space nodes, starting from the root level.
        /// </summary>
        [Editor("BriviNex.EasyOpc.DataAccess.Forms.Design.DANodeCollectionEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DisplayName("Nodes")]
        [Description("The OPC-DA address space nodes, starting from the root level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ItemNotNull]
        [NotNull]
        public NodeCollection Nodes
        {
            get { return Root.Nodes; }
        }

        [NotNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DAServerBranch Root
        {
            [Pure]
            get { return _root; }

            // Private, so the root can only be replaced inside this class, and the value is passed
            // through Check.PassThroughNonNull.
            private set { _root = Check.PassThroughNonNull(value, nameof(value)); }
        }

        [CanBeNull]
        [Description("The OPC-DA component back-end serving this component.")]
        [DefaultValue(null)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        public IDAComponentBackEnd ComponentBackEnd
        {
            get { return _componentBackEnd; }

            set
            {
                // The old value is kept so the change handler can dispose it; the field is
                // assigned first, so the handler already reads the new back-end.
                var oldValue = _componentBackEnd;
                _componentBackEnd = value;
                // Reference comparison: assigning the same instance again, or null when already
                // null, neither touches the root nor disposes anything.
                if (_componentBackEnd != oldValue)
                {
                    OnComponentBackEndChange(oldValue);
                }
            }
        }

        // Points the root at the new back-end's root, or at null when the back-end was cleared,
        // then disposes the replaced back-end.
        private void OnComponentBackEndChange([CanBeNull] IDAComponentBackEnd oldValue)
        {
            IDABranchBackEnd rootBackEnd = null;
            if (ComponentBackEnd != null)
                rootBackEnd = ComponentBackEnd.RootBackEnd;

            // If setting Root.NodeBackEnd throws, the finally still disposes the old back-end, and
            // the exception leaves the setter with the new back-end already stored.
            try
            {
                Root.NodeBackEnd = rootBackEnd;
            }
            finally
            {
                // Dispose the old component backend only after the new one has been claimed, so that the dispose does not cause memory leak
                if (oldValue != null)
                    oldValue.Dispose();
            }
        }

        /// <summary>
        /// This is an implementation detail of the designer.
        /// </summary>
        /// <returns>
        /// This is an implementation detail.
        /// </returns>
        private bool ShouldSerializeNodes()
        {
            // Named by the ShouldSerialize convention the designer finds by reflection; Nodes is
            // written only when the root has at least one child.
            return ((Collection<Node>) Nodes).Count != 0;
        }

        public override object Clone()
        {
            return DeepClone();
        }

        [NotNull]
        private DAServerComponent DeepClone()
        {
            // Yields a plain DAServerComponent built by the copy constructor, even when called on
            // a subclass that does not override Clone.
            return new DAServerComponent(this);
        }

        private void Construct()
        {
            // Declared outside the try so the catch can dispose a root that was created but could
            // not be assigned; if CreateRoot itself throws, root is still null and nothing is
            // disposed.
            DAServerRoot root = null;
            try
            {
                root = CreateRoot();
                Root = root;
            }
            catch (Exception)
            {
                root?.Dispose();
                throw;
            }
        }

        [NotNull]
        protected virtual DAServerRoot CreateRoot()
        {
            // Called from each constructor through Construct, so an override runs before the
            // derived constructor body has run.
            return new DAServerRoot();
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Goes through the setter so the root is detached and the old back-end disposed;
                // this happens whether disposing is true or false.
                ComponentBackEnd = null; // may dispose the existing one, must invoke the setter
                _disposed = true;
            }

            base.Dispose(disposing);
        }

        protected bool ValueEquals([NotNull] DAServerComponent other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Reference-equal objects match at once; otherwise only the base comparison decides,
            // with no check of the root or back-end at this level.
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
