using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.CommandRouting;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// A UI control that can display points from a point container.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    [DisplayName("Point Browse Control")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class PointBrowseControl : BrowseControl
    {
        #region Construction and Destruction

        /// <summary>
        /// Instantiates the control.
        /// </summary>
        public PointBrowseControl()
        {
            Construct();
        }
        #endregion

        #region Non-Serialized Properties - Private Properties

        /// <summary>
        /// The browsing support object to be used with the control.
        /// </summary>
        /// <value>Browse support object</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PointBrowseSupport BrowseSupport
        {
            // Construct assigns a PointBrowseSupport, so this cast holds as long as the base
            // support is not replaced with another type; otherwise it throws InvalidCastException.
            get { return (PointBrowseSupport) base.BrowseSupport; }
            set { base.BrowseSupport = value; }
        }

        #endregion

        #region Serialized Properties

        /// <summary>
        /// A default browse point service;
        /// it is used when no other service is specified.
        /// </summary>
        [NotNull]
        public static readonly IBrowsePointService DefaultBrowsePointService = new EmptyBrowsePointService();

        /// <summary>
        /// The Windows Forms designer calls this by naming convention, together with
        /// ShouldSerializeBrowsePointService.
        /// </summary>
        private void ResetBrowsePointService()
        {
            BrowsePointService = DefaultBrowsePointService;
        }

        private bool ShouldSerializeBrowsePointService()
        {
            // This compares references with the shared static default, so any other instance
            // counts as a set value, even another EmptyBrowsePointService.
            return (BrowsePointService != DefaultBrowsePointService);
        }

        /// <summary>
        /// The browse point service to be used with the control.
        /// </summary>
        /// <value>Service to be used with the control.</value>
        [Category("Inputs")]
        [Description("The browse point service to be used with the control.")]
        [DisplayName("Browse Point Service")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public IBrowsePointService BrowsePointService
        {
            get { return _browsePointService; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Interface references compare by identity, so assigning the same service again
                // skips the refreshes below.
                if (value == _browsePointService)
                    return;

                _browsePointService = value;
                // While the control is initializing, only the field is stored and none of the
                // refreshes run.
                if (!Initializing)
                {
                    RefreshBrowseable();
                    RefreshSelectableFilter();
                    RefreshNodePresentation();
                    // The current path is refreshed last, after content, filter and presentation
                    // have been rebuilt for the new service.
                    RefreshFinalCurrentPath();
                }
            }
        }

        /// <summary>
        /// Determines whether the browse control contains a tree view, a list view, or both.
        /// </summary>
        [Category("Browsing")]
        [Description("Determines whether the browse control contains a tree view, a list view, or both.")]
        [DisplayName("Kind")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultKind)]
        [Editor(typeof(FlagsEnumEditor), typeof(UITypeEditor))]
        public new BrowseControlKinds Kind
        {
            // Redeclared with new only to carry its own designer attributes; the value itself is
            // stored by the base Kind.
            get { return base.Kind; }
            set { base.Kind = value; }
        }

        #endregion

        #region Non-serialized properties
        /// <summary>
        /// The current point chosen.
        /// After setting a new current path (in design time as well as in run time) or after browsing the point container (in run time),
        /// the component will find the endpoint of the current path, retrieve information that can identify the point within the point container and
        /// place it in this property for your further investigation or use.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Modification to the property value during design time is made easy by providing appropriate Point Builders.
        /// However, if the value is modified prior to component initialization, the current path will be updated based on the point.
        /// Therefore, you should not attempt to change the current point before the component initialization finishes.
        /// </para>
        /// </remarks>
        [Category("Inputs/Outputs")]
        [Description("The current point chosen.")]
        [DisplayName("Current Point")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        [DefaultValue(null)]
        public object CurrentPoint
        {
            get { return _currentPoint; }
            set
            {
                // Object == compares references. A distinct but equal point still triggers a
                // refresh, while a point changed in place is not noticed here; call
                // CurrentPointUpdated for that case.
                if (value == _currentPoint)
                    return;

                _currentPoint = value;
                // During initialization the value is stored silently, with no path refresh and no
                // CurrentPointChanged.
                if (!Initializing)
                {
                    OnCurrentPointChanged();
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the display of the current point.
        /// Call this method after the point has been modified "externally".
        /// </summary>
        public void CurrentPointUpdated()
        {
            RefreshFinalCurrentPath();
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Constructs the instance.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();

            // Captured after InitializeComponent, so ShouldSerializeSize and ResetSize compare
            // against the size set there, not a later layout size.
            _initialSize = Size;
            Kind = DefaultKind;
            // At construction _currentPoint is already null, so the CurrentPoint assignment
            // returns early and raises no event.
            ResetArguments();

            // Created after the arguments are set. The lambdas read BrowsePointService and
            // CurrentPoint on every call, so later assignments reach the support object without
            // rebuilding it.
            var browseSupport = new PointBrowseSupport(new BrowseMode(),
                () => BrowsePointService,
                () => CurrentPoint);
            BrowseSupport = browseSupport;
        }

        private void ResetArguments()
        {
            ResetBrowsePointService();
            CurrentPoint = null;
        }

        protected override ToolStripItem CreateDefaultMenuItem(IEnumerable<object> nodePath)
        {
            // The path is materialized once because Last and the event handlers each enumerate it,
            // and a lazy sequence could be evaluated again.
            var nodePathList = nodePath as IList<object> ?? nodePath?.ToList();

            // The last element of the path is the node the menu item is for.
            var node = nodePathList.Last();

            // Quickly suppress normal actions for non-point nodes (including the pseudo-root node).
            if (!BrowsePointService.IsPointNode(node))
                return base.CreateDefaultMenuItem(nodePathList);

            // A null result from the handlers falls back to the base default item.
            var items = FunctionEventArgs.Invoke(this, CreatePointDefaultMenuItem, nodePathList);
            if (items != null)
                return items;

            return base.CreateDefaultMenuItem(nodePathList);
        }

        [NotNull]
        protected override IEnumerable<ToolStripItem> CreateExternalCommandContextMenuItems(
            IEnumerable<object> nodePath)
        {
            // Materialized once because both the base call and the handlers enumerate the path.
            var nodePathList = nodePath as IList<object> ?? nodePath?.ToList();

            var baseItems = base.CreateExternalCommandContextMenuItems(nodePathList);

            var items = FunctionEventArgs.Invoke(this, CreateExternalCommandMenuItems, nodePathList);
            // Handler items follow the base items; a null result leaves the base items unchanged.
            return (items != null) ? baseItems.Concat(items) : baseItems;
        }
        #endregion

        #region Public Events
        /// <summary>
        /// 'Create external command menu items' event delegate.
        /// </summary>
        [Description("Creates the external command menu items.")]
        [DisplayName("Create External Command Menu Items")]
        [field: NonSerialized]
        public event EventHandler<FunctionEventArgs<IEnumerable<object>, IEnumerable<ToolStripItem>>>
            CreateExternalCommandMenuItems;

        [Description("Creates the default menu item on points.")]
        [DisplayName("Create Point Default Menu Item")]
        [field: NonSerialized]
        public event EventHandler<FunctionEventArgs<IEnumerable<object>, ToolStripItem>> CreatePointDefaultMenuItem;

        /// <summary>
        /// Occurs when the current point has changed.
        /// </summary>
        [Description("Occurs when the current point has changed.")]
        [DisplayName("Current Point Changed")]
        [field: NonSerialized]
        public event EventHandler CurrentPointChanged;
        #endregion

        #region Private Fields

        /// <summary>
        /// Kind the control should expose, by default.
        /// </summary>
        public const BrowseControlKinds DefaultKind = BrowseControlKinds.Tree | BrowseControlKinds.List |
                                                      BrowseControlKinds.Controls;

        /// <summary>
        /// A browse point service.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IBrowsePointService _browsePointService;

        /// <summary>
        /// A value of the <see cref="CurrentPoint" /> property.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _currentPoint;

        /// <summary>
        /// Used internally to recognize when we are in the code of the CurrentPointChanged event handler.
        /// </summary>
        private bool _inCurrentPointChanged;

        #endregion

        #region Non-Serialized Properties - Private Fields

        private Size _initialSize;

        #endregion

        #region Private methods

        /// <summary>
        /// Designer convention pair for Size; both compare against the size captured in Construct.
        /// </summary>
        [UsedImplicitly]
        private void ResetSize()
        {
            Size = _initialSize;
        }

        [UsedImplicitly]
        private bool ShouldSerializeSize()
        {
            return (Size != _initialSize);
        }

        #endregion


        #region Instance Event Processing

        private void OnCurrentPointChanged()
        {
            try
            {
                // Set before refreshing, so RetrieveCurrentNode, if reached from the refresh or
                // from a handler, does not write a path-derived value back into CurrentPoint.
                _inCurrentPointChanged = true;
                // The display is refreshed before the event is raised, so handlers see the path
                // for the new point.
                CurrentPointUpdated();
                CurrentPointChanged?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                // Cleared in finally: if a handler throws, a stuck flag would disable
                // RetrieveCurrentNode for good.
                _inCurrentPointChanged = false;
            }
        }
        #endregion

        #region Protected methods

        protected override void RetrieveCurrentNode(IEnumerable<object> currentPath)
        {
            // Skipped while the change came from CurrentPoint itself, which breaks the point to
            // path to point loop.
            if (!_inCurrentPointChanged)
            {
                object value;
                BrowseSupport.RetrieveNode(currentPath, out value);
                // This goes through the setter, so a changed point raises CurrentPointChanged. The
                // setter raises the guard flag, so any retrieval nested in that refresh is
                // ignored.
                CurrentPoint = value;
            }
        }
        #endregion

        #region Standard stuff
        /// <summary>
        /// Releases all resources used by this <see cref="PointBrowseControl"/>.
        /// </summary>
        /// <param name="disposing">
        /// A <see cref="Boolean"/> value; True if disposing; False otherwise.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The <see cref="System.ComponentModel.IContainer" /> containing the
        /// components of the <see cref="PointBrowseControl" />.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The <see cref="UICommandTarget" /> component.
        /// </summary>
        [NotNull]
        private UICommandTarget uiCommandTarget1;

        /// <summary>
        /// Initializes the components of the <see cref="PointBrowseControl" />.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uiCommandTarget1 = new UICommandTarget(this.components);
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // uiCommandTarget1
            // 
            this.uiCommandTarget1.ContainerControl = this;
            this.uiCommandTarget1.ObservableControl = this;
            // 
            // PointBrowseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PointBrowseControl";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Class Invariant

        /// <summary>
        /// Defines the invariant for this type.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Defines the invariant for this instance.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
