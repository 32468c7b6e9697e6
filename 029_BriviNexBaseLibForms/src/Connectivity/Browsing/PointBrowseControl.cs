/*
 * A Windows Forms browse control that keeps a current point and a browse point service and hands
 * them to a PointBrowseSupport through lambdas, so the support always reads the live property
 * values. Construction runs designer setup, records the initial size, applies the default kind,
 * resets the service and point, and only then builds the browse support. When the base control
 * reports a path, RetrieveCurrentNode maps it to a point. Assigning a different point refreshes
 * the shown path and raises CurrentPointChanged, with a flag suppressing path-to-point mapping
 * meanwhile. Reset and ShouldSerialize pairs let the designer restore and persist the service and
 * size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using JetBrains.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.CommandRouting;
using BriviNex.BaseLib.Interoperability;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// Provides OPC UA browsing capability to a Windows Forms application.
    /// </summary>
    #region Attributes
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.ComponentModel.ToolboxItem(false)]
    #endregion
    public sealed partial class PointBrowseControl : BrowseControl
    {
        #region Construction and Destruction

        public PointBrowseControl()
        {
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
                // The non-null result holds because the setter rejects null and Construct installs
                // the default service before anything reads it.
                ContractUtils.EnsuresNotNullResult<IBrowsePointService>();
                return _browsePointService;
            }
            set
            {
                // Null is rejected, so going back to the default must go through
                // ResetBrowsePointService rather than assigning null.
                ContractUtils.RequiresNotNull(value, "value");
                _browsePointService = value;
            }
        }

        /// <summary>
        /// The current point chosen.
        /// </summary>
        [Category("Inputs/Outputs")]
        [CanBeNull]
        [Description("The current point chosen.")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object CurrentPoint
        {
            get
            {
                return _currentPoint;
            }
            set
            {
                // This is reference equality for object. Assigning the same instance does nothing
                // and raises no event, while an equal but distinct object counts as a change.
                if (value == _currentPoint)
                    return;
                _currentPoint = value;
                // An event should be fired as a result of a successful set, unless disabled during initialization.
                if (!Initializing)
                    OnCurrentPointChanged();
            }
        }

        #region Browsing constants

        /// <summary>
        /// Determines default browse view kind to be used with this control.
        /// </summary>
        public const BrowseControlKinds DefaultKind = BrowseControlKinds.Tree | BrowseControlKinds.List | BrowseControlKinds.Controls;

        #endregion

        #region Browsing

        /// <summary>
        /// Determines whether the browse control contains a tree view, a list view, or both.
        /// </summary>
        [Category("Browsing")]
        [Description("Determines whether the browse control contains a tree view, a list view, or both.")]
        [DefaultValue(DefaultKind)]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, " +
                "PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public new BrowseControlKinds Kind
        {
            // The getter and setter only forward to the base property; the re-declaration adds
            // designer metadata, a DefaultValue of DefaultKind and a flags editor.
            get
            {
                return base.Kind;
            }
            set
            {
                base.Kind = value;
            }
        }

        #endregion

        /// <summary>
        /// Lets callers refresh the shown path when the current point's contents change but its
        /// reference stays the same, a case the CurrentPoint setter ignores. OnCurrentPointChanged
        /// also calls it.
        /// </summary>
        public void CurrentPointUpdated()
        {
            RefreshFinalCurrentPath();
        }

        /// <summary>
        /// Raised by OnCurrentPointChanged after the path refresh. It is not raised while
        /// Initializing or when the same reference is assigned again.
        /// </summary>
        [Description("Occurs when the current point has changed.")]
        [field: NonSerialized]
        public event EventHandler CurrentPointChanged;

        /// <summary>
        /// This method retrieves the node path of the <see cref="CurrentPath"/> property.
        /// </summary>
        /// <param name="currentPath">The retrieved node path.</param>
        protected override void RetrieveCurrentNode(IEnumerable<object> currentPath)
        {
            // Skipped while OnCurrentPointChanged runs, so a path update caused by that refresh
            // cannot replace the point just assigned or loop back into the setter.
            if (!_inCurrentPointChanged)
            {
                object point;
                // The support maps the path to a point, and the CurrentPoint setter then decides
                // whether anything actually changed.
                BrowseSupport.RetrieveNode(currentPath, out point);
                CurrentPoint = point;
            }
        }

        /// <summary>
        /// Implementation of browse support.
        /// </summary>
        [NotNull]
        private PointBrowseSupport BrowseSupport
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<PointBrowseSupport>();
                return _browseSupport;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _browseSupport = value;
            }
        }

        /// <summary>
        /// Order matters. InitializeComponent creates the container and command target first, and
        /// the size is captured before other steps can alter it. ResetArguments installs the
        /// default service before PointBrowseSupport is built. The support receives lambdas rather
        /// than values, so later assignments to BrowsePointService and CurrentPoint are seen.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();
            // Cache some default properties
            _initialSize = Size;
            Kind = DefaultKind;
            // Reset
            ResetArguments();
            // Setup browse support
            var browseSupport = new PointBrowseSupport(
                new BrowseMode(),
                () => BrowsePointService,
                () => CurrentPoint);
            BrowseSupport = browseSupport;
        }

        #region ObjectInvariant Method

        /// <summary>
        /// Both fields are set during construction, by InitializeComponent and by ResetArguments,
        /// and BrowsePointService's setter rejects null, so they remain non-null afterwards.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(uiCommandTarget1 != null);
            Contract.Invariant(_browsePointService != null);
        }
        #endregion

        /// <summary>
        /// The flag is cleared in finally, so an exception from the refresh or from a handler still
        /// re-enables RetrieveCurrentNode.
        /// </summary>
        private void OnCurrentPointChanged()
        {
            try
            {
                _inCurrentPointChanged = true;
                CurrentPointUpdated();
                // Copying the handler to a local before the null check keeps an unsubscribe
                // between check and call from causing a null invocation.
                var eventHandler = CurrentPointChanged;
                if (eventHandler != null)
                    eventHandler(this, EventArgs.Empty);
            }
            finally
            {
                _inCurrentPointChanged = false;
            }
        }

        #region Designer helpers

        /// <summary>
        /// On a fresh control, assigning null raises no event, because the field already holds null
        /// and the setter returns early.
        /// </summary>
        private void ResetArguments()
        {
            ResetBrowsePointService();
            CurrentPoint = null;
        }

        #region Resetting DefaultBrowsePointService Property

        private void ResetBrowsePointService()
        {
            BrowsePointService = DefaultBrowsePointService;
        }

        private bool ShouldSerializeBrowsePointService()
        {
            // Compares by reference with the shared static instance, so only a service other than
            // the default one is reported as worth serializing.
            return (BrowsePointService != DefaultBrowsePointService);
        }

        #endregion

        #region Setting/resetting Size Property

        [UsedImplicitly]
        private void ResetSize()
        {
            Size = _initialSize;
        }

        [UsedImplicitly]
        private bool ShouldSerializeSize()
        {
            // Size is a value type, so this compares width and height. For example, 200x100
            // against an initial 200x100 is not serialized.
            return Size != _initialSize;
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// The designer container is disposed before the base cleanup; it was passed to
        /// uiCommandTarget1's constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup wires the command target to this control as both container and
        /// observed control. It runs inside BeginInit/EndInit and SuspendLayout/ResumeLayout, so
        /// layout is applied once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            uiCommandTarget1 = new UICommandTarget(components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            // 
            // uiCommandTarget1
            // 
            uiCommandTarget1.ContainerControl = this;
            uiCommandTarget1.ObservableControl = this;
            // 
            // PointBrowseControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "PointBrowseControl";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
