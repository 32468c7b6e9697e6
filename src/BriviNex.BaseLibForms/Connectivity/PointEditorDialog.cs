using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Design.Serialization;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using Timer=System.Windows.Forms.Timer;

namespace BriviNex.BaseLib.Forms.Connectivity
{
    ///////////////////////////////////////////////////////////////////////////
    // PointEditorDialog class

    /// <summary>
    /// Represents a dialog that is used for editing
    /// a point using a list browser.
    /// </summary>
    /// <remarks>
    /// This dialog provides functionality similar to built-in
    /// <see cref="Point"/> editor,
    /// but at the same time allow users to better and more conveniently
    /// understand the point properties.
    /// </remarks>
    [ComVisible(false)]
    [DisplayName(@"Point Editor Dialog")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class PointEditorDialog : SizableCommonDialog
    {
        /// <summary>
        /// Shared fallback used until a caller assigns connectivity. ShouldSerializeConnectivity
        /// compares against this same instance, so the designer writes out only a replaced
        /// connectivity.
        /// </summary>
        [NotNull]
        private static readonly IConnectivity DefaultConnectivity = new EmptyConnectivity();
        [CanBeNull] private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="PointEditorDialog"/> class.
        /// </summary>
        public PointEditorDialog()
        {
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointEditorDialog"/> class
        /// and adds it to a specified container.
        /// </summary>
        /// <param name="container">A container to which this component should be added.</param>
        public PointEditorDialog([NotNull] System.ComponentModel.IContainer container)
        {
            // The container is checked before construction, so a null argument throws before the
            // dialog is set up or registered.
            Diagnostics.Always.RequiresNotNull(container, nameof(container));

            Construct();

            container.Add(this);
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Gets or sets the <see cref="IConnectivity"/> implementation that provides custom connectivity
        /// used by this dialog.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="value"/> is a <b>null</b> reference.</exception>
        [DisplayName(@"Connectivity")]
        [Description(@"The connectivity to be used with this dialog.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IConnectivity Connectivity
        {
            get => _connectivity;
            set
            {
                // Null is rejected here; Reset puts DefaultConnectivity back instead of clearing
                // the property.
                Diagnostics.Always.RequiresNotNull(value, nameof(value));
                _connectivity = value;
            }
        }

        /// <summary>
        /// Gets or sets the point being edited.
        /// </summary>
        /// <value>Point being edited.</value>
        [DisplayName(@"Point")]
        [Description(@"The point to be edited.")]
        [DefaultValue(null)]
        [CanBeNull]
        public object Point { get; set; }

        /// <summary>
        /// Resets the custom editor configuration to its original default state.
        /// </summary>
        /// <remarks>
        /// This method overrides
        /// <see cref="Component.Reset() Component.Reset()"/> method,
        /// to provide a component-specific implementation.
        /// </remarks>
        public override void Reset()
        {
            ResetArguments();
        }

        /// <summary>
        /// Contains an actual implementation of the method <see cref="CommonDialog.RunDialog"/>.
        /// </summary>
        /// <param name="hwndOwner">The window handle of the dialog owner.</param>
        /// <returns>true if the dialog was successfully run; otherwise, false.</returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Retrieve connectivity, and test its health
            Connectivity.GetService<IComponentHealth>()?.TestHealth();

            // Set other parameters of the dialog's control
            object point = Point;
            // A cloneable point is edited as a copy, so cancelling leaves the caller's object as
            // it was and only OK publishes the copy through Point. A point that cannot be cloned
            // is passed on as the caller's own instance, and PointIsAttached tells the control so.
            bool pointIsAttached = false;
            if (point != null)
            {
                if (point is ICloneable cloneable)
                {
                    point = cloneable.Clone();
                }
                else
                {
                    pointIsAttached = true;
                }
            }

            // The control is created once and reused on every run, so connectivity is reassigned
            // and invalidated each time in case it changed since the previous run.
            PointEditorControl.BeginInit();

            if (AppearanceNeedsRefresh)
            {
                // The default size, scaled by SizeFactor, is applied only when appearance needs a
                // refresh; otherwise the control keeps the size it had after the last run.
                PointEditorControl.Size = new Size(1024, 768).Multiply(SizeFactor);
            }

            PointEditorControl.Connectivity = Connectivity;
            PointEditorControl.InvalidateConnectivity();
            PointEditorControl.Point = point;
            PointEditorControl.PointIsAttached = pointIsAttached;

            PointEditorControl.EndInit();

            // Any result other than OK returns false and leaves Point unchanged.
            if (PointEditorControl.ShowInDialog(hwndOwner, @"Point Editor", new[] { DialogResult.OK, DialogResult.Cancel }, DialogResult.OK, form =>
            {
                // Manual placement keeps the form where it was set; after a refresh, Windows
                // chooses the location.
                form.StartPosition = AppearanceNeedsRefresh ? FormStartPosition.WindowsDefaultLocation : FormStartPosition.Manual;
            }) != DialogResult.OK)
                return false;

            // Obtain parameter results from controls
            Point = PointEditorControl.Point;

            // Dialog box was successfully run
            return true;
        }

        /// <summary>
        /// Lazy creation defers building the control until the first run.
        /// </summary>
        [NotNull]
        private PointEditorControl PointEditorControl => _lazyPointEditorControl.Value;

        private void Construct()
        {
            InitializeComponent();

            // Both constructors end here, so a new dialog always starts with default connectivity
            // and no point.
            ResetArguments();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetArguments()
        {
            ResetConnectivity();
            Point = null;
        }


        private void ResetConnectivity()
        {
            Connectivity = DefaultConnectivity;
        }

        /// <summary>
        /// Designer serialization finds this method by name, and it must stay paired with
        /// ResetConnectivity.
        /// </summary>
        private bool ShouldSerializeConnectivity()
        {
            return !Connectivity.Equals(DefaultConnectivity);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && _lazyPointEditorControl.IsValueCreated)
                _lazyPointEditorControl.Value.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private IConnectivity _connectivity = DefaultConnectivity;

        [NotNull]
        private readonly Lazy<PointEditorControl> _lazyPointEditorControl
            = new Lazy<PointEditorControl>();
    }
}
