using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Interoperability;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).
    /// </summary>
    #region Attributes
    [Serializable, ClassInterface(ClassInterfaceType.None), CLSCompliant(true), ComVisible(false)]
    [Description("Displays a dialog box from which the user can select an OPC-UA data node (a Data Variable or a Property).")]
    [Designable]
    [Guid("1E6F8591-A50D-439C-8A56-A90991846C5D")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(PointBrowseDialog))]
    [ToolboxItem(false)]
    #endregion
    public sealed partial class PointBrowseDialog : BrowseDialog, ISupportInitialize
    {
        #region Constructors and Destructors

        /// <summary>
        /// Standard constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBrowseDialog()
        {
            // Construct is declared in another part of this class; the container constructor also
            // calls it, so both ways of building an instance get the same setup.
            Construct();
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="container">An <see cref="T:System.ComponentModel.IContainer"/> that represents the container for the component.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBrowseDialog([NotNull] IContainer container)
        {
            // The argument is checked, this instance is added to the container and then set up.
            ContractUtils.RequiresNotNull(container, "container");
            container.Add(this);
            Construct();
        }

        #endregion

        /// <summary>
        /// The browse point service to be used with the control.
        /// </summary>
        [Category("Inputs")]
        [Description("The browse point service to be used with the control.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IBrowsePointService BrowsePointService
        {
            get
            {
                // The getter promises a non-null result, so every path that can construct this
                // dialog must assign the service before it is read.
                ContractUtils.EnsuresNotNullResult<IBrowsePointService>();
                return _browsePointService;
            }
            set
            {
                // Null is rejected here; to go back to the empty service, assign
                // DefaultBrowsePointService or use ResetBrowsePointService.
                ContractUtils.RequiresNotNull(value, "value");
                _browsePointService = value;
            }
        }

        /// <summary>
        /// Determines the browsing mode.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [Category("Browsing")]
        [Description("Determines the browsing mode.")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BrowseMode Mode
        {
            // Marked pure so that contract checks may call the getter without side effects.
            [Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<BrowseMode>();
                return _mode;
            }
            private set
            {
                // The setter is private, so only members of this class can replace the mode, for
                // example through ResetMode.
                ContractUtils.RequiresNotNull(value, "value");
                _mode = value;
            }
        }

        /// <summary>
        /// Contains information necessary to identify a point.
        /// </summary>
        [Category("Inputs/Outputs")]
        [Description("Contains information necessary to identify a point.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(null)]
        [CanBeNull]
        public object CurrentPoint
        {
            [Pure]
            get
            {
                // Unlike the control, this property raises no change notification, and a value set
                // here is overwritten when results are retrieved.
                return _currentPoint;
            }
            set
            {
                _currentPoint = value;
            }
        }

        #region Methods Resettable

        /// <summary>
        /// Resets the control to its default state.
        /// </summary>
        public override void Reset()
        {
            // Reset delegates to ResetArguments, which is declared in another part of this class.
            ResetArguments();
        }

        #endregion

        #region Methods Resettable via ISupportInitialize

        /// <summary>
        /// Called at the beginning of control initialization by the designer.
        /// </summary>
        public void BeginInit()
        {
            // The designer begins initialization from the default state, so values it then assigns
            // override the defaults.
            Reset();
        }

        /// <summary>
        /// Called at the end of control initialization by the designer.
        /// </summary>
        public void EndInit()
        {
        }

        #endregion

        /// <summary>
        /// Retrieves the resulting selected node from the form. 
        /// </summary>
        /// <param name="browseNodesForm">
        /// The form (control) the selection is retrieved from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void RetrieveResults([NotNull] BrowseNodesForm browseNodesForm)
        {
            // The base implementation runs first; the point and the selection list are filled only
            // after it.
            base.RetrieveResults(browseNodesForm);
            object currentPoint;
            // The current path is mapped back to a point by the browse support, and that point
            // replaces CurrentPoint.
            BrowseSupport.RetrieveNode(browseNodesForm.CurrentPath, out currentPoint);
            CurrentPoint = currentPoint;
            // The selected paths are passed to the browse support together with SelectionPoints,
            // which is the collection meant to receive the points.
            BrowseSupport.RetrieveNodes(browseNodesForm.SelectedNodePaths, SelectionPoints);
        }

        /// <summary>
        /// Sets up the browse form. 
        /// </summary>
        /// <param name="browseNodesForm">
        /// The form (control) with which the tag is browsed.
        /// </param>
        /// <param name="refreshAppearance">
        /// Determines whether the appearance of the form should also be refreshed.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void SetupForm([NotNull] BrowseNodesForm browseNodesForm, bool refreshAppearance)
        {
            base.SetupForm(browseNodesForm, refreshAppearance);
            #region Size
            // The size is applied only when the appearance is refreshed, so a size the user has
            // set is kept otherwise. With a SizeFactor of 1.5, 800 by 600 becomes 1200 by 900.
            if (refreshAppearance)
                browseNodesForm.Size = new Size(800, 600).Multiply(SizeFactor);
            #endregion
            // The minimum size is set every time and is not scaled by SizeFactor.
            browseNodesForm.MinimumSize = new Size(480, 320);
        }

        /// <summary>
        /// Implementation of the browse support.
        /// </summary>
        [NotNull]
        private PointBrowseSupport BrowseSupport
        {
            get
            {
                // The getter promises a non-null result, so the field must be assigned before the
                // first browse.
                ContractUtils.EnsuresNotNullResult<PointBrowseSupport>();
                return _browseSupport;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _browseSupport = value;
            }
        }

        #region DefaultBrowsePointService Property

        private void ResetBrowsePointService()
        {
            BrowsePointService = DefaultBrowsePointService;
        }

        private bool ShouldSerializeBrowsePointService()
        {
            // This compares references, so only the shared default instance counts as the default;
            // another EmptyBrowsePointService instance would still be serialized.
            return (BrowsePointService != DefaultBrowsePointService);
        }

        #endregion

        #region Mode Property

        private void ResetMode()
        {
            // ShouldSerializeMode compares against the same BrowseMode.Default, so a reset mode is
            // not serialized.
            Mode = BrowseMode.Default;
        }

        private bool ShouldSerializeMode()
        {
            return (Mode != BrowseMode.Default);
        }

        #endregion

        #region SelectionPoints Property

        private void ResetSelectionPoints()
        {
            // This clears the existing collection in place, so a reference to it that is held
            // elsewhere stays valid.
            SelectionPoints.Clear();
        }

        private bool ShouldSerializeSelectionPoints()
        {
            // An empty selection is treated as the default and is not serialized.
            return (SelectionPoints.Count != 0);
        }

        #endregion

        #region Overridden methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is only created by InitializeComponent, so it can be null here.
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
