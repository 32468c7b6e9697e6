using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select a (pre-defined) point, or configure a custom point none of the pre-defined points suits.
    /// </summary>
    [Guid("1E6F8591-A50D-439C-8A56-A90991846C5D")]
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [ToolboxItem(false)]
    [DisplayName("Point Browse Dialog")]
    [Description("Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).")]
    [Designable]
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    public sealed class PointBrowseDialog : BrowseDialog, ISupportInitialize
    {
        #region Construction and Destruction

        /// <summary>
        /// Instantiates a component.
        /// </summary>
        public PointBrowseDialog()
        {
            Construct();
        }

        /// <summary>
        /// Instantiates a component and adds it to the container.
        /// </summary>
        /// <param name="container">The container to which the component is to be added.</param>
        public PointBrowseDialog([NotNull] System.ComponentModel.IContainer container)
        {
            // Checked before Construct, so a null container fails before any state is created.
            Always.RequiresNotNull(container, nameof(container));

            Construct();
            // Added after construction; from then on the container disposes this dialog along with
            // its other components.
            container.Add(this);
        }
        #endregion

        #region Non-Serialized Properties - Private Properties

        /// <summary>
        /// The browsing support object to be used with the component.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PointBrowseSupport BrowseSupport
        {
            get { return (PointBrowseSupport) base.BrowseSupport; }
            set { base.BrowseSupport = value; }
        }

        #endregion

        #region Serialized Properties

        /// <summary>
        /// The browsing mode.
        /// </summary>
        /// <seealso cref="BrowseMode" />
        [Category("Browsing")]
        [Description("Determines the browsing mode.")]
        [DisplayName("Mode")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        public BrowseMode Mode
        {
            [Pure]
            get { return _mode; }
            // Only ResetMode assigns a new instance, and it is called only from Construct. Content
            // serialization lets the designer set members of this object instead of replacing it.
            private set { _mode = value; }
        }

        /// <summary>
        /// A default browse point service; it is used when no other service is specified.
        /// </summary>
        [NotNull]
        public static readonly IBrowsePointService DefaultBrowsePointService = new EmptyBrowsePointService();

        /// <summary>
        /// This uses this class's own static default, which is a different instance from
        /// PointBrowseControl.DefaultBrowsePointService, so the two defaults are not
        /// interchangeable here.
        /// </summary>
        private void ResetBrowsePointService()
        {
            this.BrowsePointService = DefaultBrowsePointService;
        }

        private bool ShouldSerializeBrowsePointService()
        {
            // Reference comparison, so any other instance counts as set, even an equivalent empty
            // service.
            return (this.BrowsePointService != DefaultBrowsePointService);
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
                // Unlike the control, nothing is refreshed here; the browse support reads the
                // service through the lambda from Construct whenever it needs it.
                Always.RequiresNotNull(value, nameof(value));
                if (value == _browsePointService)
                    return;

                _browsePointService = value;
            }
        }
        #endregion

        #region Non-serialized properties

        /// <summary>
        /// Contains information necessary to identify a point.
        /// Returns the value only after the user has chosen a node and confirmed the dialog.
        /// </summary>
        /// <seealso cref="SelectionPoints" />
        [CanBeNull]
        [Category("Inputs/Outputs")]
        [Description("Contains information necessary to identify a point.")]
        [DisplayName("Current Point")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        public object CurrentPoint
        {
            [Pure]
            get { return _currentPoint; }
            // Plain store with no notification. RetrieveResults overwrites it when the dialog is
            // confirmed, and Reset clears it to null.
            set { _currentPoint = value; }
        }

        /// <summary>
        /// Array of objects representing items selected.
        /// Returns the value only after the user has has chosen one or more items and confirmed the dialog.
        /// </summary>
        /// <seealso cref="CurrentPoint" />
        [Category("Inputs/Outputs (MultiSelect)")]
        [Description("Array of point objects.")]
        [DisplayName("Selection Points")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ItemNotNull]
        [NotNull]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public Collection<object> SelectionPoints
        {
            // Getter only, over a readonly field: the collection instance never changes, only its
            // contents, so references held by callers stay valid across Reset and RetrieveResults.
            [Pure]
            get { return _selectionPoints; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Constructs a component.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();

            ResetBrowsePointService();
            ResetMode();
            // Arguments are reset after the service and the mode, and the browse support is built
            // last, once all of them hold their defaults.
            ResetArguments();

            // Mode is passed as an instance, while the service and the point are read through
            // lambdas on each use. If Mode were replaced after this line, the support would keep
            // the old object, so ResetMode must run before it.
            var browseSupport = new PointBrowseSupport(Mode,
                () => BrowsePointService,
                () => CurrentPoint);
            BrowseSupport = browseSupport;
        }

        /// <summary>
        /// Resets arguments to defaults.
        /// </summary>
        private void ResetArguments()
        {
            // Only the outputs are reset; the service and the mode keep their values.
            CurrentPoint = null;
            ResetSelectionPoints();
        }

        /// <summary>
        /// Resets the <see cref="Mode" /> property to its default value.
        /// </summary>
        private void ResetMode()
        {
            Mode = BrowseMode.Default;
        }

        /// <summary>
        /// Determines whether the <see cref="Mode" /> property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized; False otherwise.</returns>
        private bool ShouldSerializeMode()
        {
            return (Mode != BrowseMode.Default);
        }

        /// <summary>
        /// Resets the <see cref="SelectionPoints" /> property to its default value.
        /// </summary>
        private void ResetSelectionPoints()
        {
            // Cleared in place rather than replaced, keeping the same collection instance.
            SelectionPoints.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="SelectionPoints" /> should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized; False otherwise.</returns>
        private bool ShouldSerializeSelectionPoints()
        {
            // An empty collection is treated as the default and is not serialized.
            return (SelectionPoints.Count != 0);
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Resets arguments to defaults.
        /// </summary>
        public override void Reset()
        {
            // Clears only CurrentPoint and SelectionPoints, not BrowsePointService or Mode.
            ResetArguments();
        }
        #endregion

        #region Event Processing Methods
        /// <summary>
        /// Implements the <see cref="ISupportInitialize.BeginInit" /> method from the <see cref="ISupportInitialize" />
        /// interface. This method is called by the Drag &amp; Drop visual designer to inform this instance that
        /// initialization is about to start.
        /// </summary>
        public void BeginInit()
        {
            // Clears the outputs before the designer code assigns properties; EndInit then has
            // nothing to finish.
            Reset();
        }

        /// <summary>
        /// Implements the <see cref="ISupportInitialize.EndInit" /> method from the <see cref="ISupportInitialize" />
        /// interface. This method is called by the Drag &amp; Drop visual designer to inform this instance that
        /// initialization has finished.
        /// </summary>
        public void EndInit()
        {
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Reads values from the standard controls on the <see cref="BrowseDialog.Form" />.
        /// </summary>
        /// <param name="browseNodesForm">An instance of the form to retrieve from.</param>
        /// <remarks>
        /// This method is called right before the <see cref="BrowseDialog.Form" /> is actually closed
        /// (the system dialog result is set to <see cref="DialogResult.OK" />).
        /// </remarks>
        protected override void RetrieveResults(BrowseNodesForm browseNodesForm)
        {
            // The base results are read first; the point values are then derived from the form's
            // paths.
            base.RetrieveResults(browseNodesForm);

            object value;
            // CurrentPoint comes from the single current path, while SelectionPoints below is
            // filled from all selected node paths, so in multi-select the two can differ.
            BrowseSupport.RetrieveNode(browseNodesForm.CurrentPath, out value);
            CurrentPoint = value;

            // Selection points
            BrowseSupport.RetrieveNodes(browseNodesForm.SelectedNodePaths, SelectionPoints);
        }

        /// <summary>
        /// Setup the <see cref="BrowseDialog.Form" /> before it is shown to the user
        /// using the component properties.
        /// </summary>
        /// <remarks>
        /// This method is called right after the <see cref="BrowseDialog.Form" /> is created (in eg. <see
        /// cref="BrowseDialog.RunDialog(bool)" />).
        /// </remarks>
        protected override void SetupForm(
            BrowseNodesForm browseNodesForm,
            bool refreshAppearance
        )
        {
            // Base setup runs first, so the size and minimum set below take precedence over
            // anything it sets.
            base.SetupForm(browseNodesForm, refreshAppearance);

            // Appearance
            if (refreshAppearance)
            {
                // The size is only reset when appearance is refreshed; otherwise the form keeps
                // its current size. The 800 × 600 base is scaled by SizeFactor, so a factor of
                // 1.25 gives 1000 × 750.
                browseNodesForm.Size = new Size(800, 600).Multiply(SizeFactor);
            }

            // Applied on every setup and not scaled. Windows Forms raises Size to MinimumSize, so
            // with a factor of 0.5 the 400 × 300 size becomes 480 × 320.
            browseNodesForm.MinimumSize = new Size(480, 320);
        }

        #endregion

        /// <summary>
        /// A browse point service.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IBrowsePointService _browsePointService;

        /// <summary>
        /// A value of the <see cref="CurrentPoint" /> property.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _currentPoint;

        /// <summary>
        /// A value of the <see cref="Mode" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BrowseMode _mode;

        #region Standard Stuff

        /// <summary>
        /// Releases all resources used by the <see cref="PointBrowseDialog" />.
        /// </summary>
        /// <param name="disposing">
        /// A <see cref="Boolean" /> value; True if disposing; False otherwise.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The <see cref="IContainer" /> containing the components of the
        /// <see cref="PointBrowseDialog" />.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes the components of the <see cref="PointBrowseDialog" />.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region Non-Serialized Properties - Private Fields

        /// <summary>
        /// The BrowseNodesForm instance.
        /// </summary>
        [NotNull]
        [NonSerialized]
        private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

        #endregion

        #region Private Fields

        /// <summary>
        /// A value of the <see cref="SelectionPoints" /> property.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Collection<object> _selectionPoints = new Collection<object>();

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
