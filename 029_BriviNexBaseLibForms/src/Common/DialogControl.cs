/*
 * Frames a caller-supplied control inside a panel above OK and Cancel buttons, for a dialog shown
 * in a Form. Setting Control swaps the panel's single child and resizes this control by the
 * difference between the content's margin-inclusive size and the panel's. It also derives this
 * control's minimum and maximum sizes from the content's own limits plus the space outside the
 * panel. When the content implements IDialogHosted, OnControlChanged moves the event subscriptions
 * from the old content to the new one and syncs the buttons with its CancelEnabled and
 * AcceptEnabled flags. Sizes captured in the constructor back the designer's reset and serialize
 * methods.
 */
namespace BriviNex.BaseLib.Forms.Common
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.UnitTestLib.Testers;

    /// <summary>
    /// A user control that displays user controls and buttons, as needed by a running dialog hosted in <see cref="Form"/>.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester(typeof(DefaultCtorTester))]
    [Tester(typeof(DefaultValueDataMemberTester))]
    [Tester(typeof(ShouldSerializeTester))]
    [Designable]
    [ToolboxItem(false)]
    internal class DialogControl : UserControl
    {
        #region Private Fields

        #region DebuggerBrowsable

        /// <summary>
        /// Content currently placed in customPanel, or null when the panel is empty; only the
        /// Control setter writes it.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Control _control;

        #endregion

        /// <summary>
        /// Margin, size and panel size as InitializeComponent left them; the Control setter
        /// restores the panel size from here, and the reset and serialize methods compare against
        /// the others.
        /// </summary>
        private readonly Padding _initialMargin;
        private readonly Size _initialPanelSize;
        private readonly Size _initialSize;

        #endregion

        #region Construction and Destruction

        public DialogControl()
        {
            // Must run first, because the three captured values below read properties that
            // InitializeComponent applies from resources.
            InitializeComponent();
            _initialMargin = Margin;
            _initialSize = Size;
            _initialPanelSize = customPanel.Size;
        }

        /// <summary>
        /// Grows a size by a padding's totals: 300x200 with a margin of 10 on every side gives
        /// 320x220.
        /// </summary>
        private static Size GetSizeWithPadding(Size size, Padding padding)
        {
            return new Size(size.Width + padding.Horizontal, size.Height + padding.Vertical);
        }

        #endregion

        #region Public Properties

        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Browsable(false), Description("The Cancel button control.")]
        public IButtonControl CancelButton
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IButtonControl>();
                IButtonControl result = default;
                return result;
            }
        }

        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null), Description("The contents of the dialog.")]
        public Control Control
        {
            get { return _control; }
            set
            {
                Control oldValue = _control;

                // Assigning the same instance again returns at once, so the panel is not cleared
                // and the handlers are not unhooked and hooked again.
                if (ReferenceEquals(value, oldValue))
                    return;

                _control = value;
                // The panel holds at most one child, so the previous content is removed before the
                // new one, if any, is added.
                customPanel.Controls.Clear();

                if (value == null)
                {
                    // With no content only the panel's size is restored; this control's own size,
                    // minimum and maximum stay as they were.
                    customPanel.Size = _initialPanelSize;
                    OnControlChanged(oldValue);
                    return;
                }

                // Limits left by the previous content are cleared first so that the resize below
                // is not clamped by them.
                MinimumSize = Size.Empty;
                MaximumSize = Size.Empty;
                Size sizeWithPadding = GetSizeWithPadding(value.Size, value.Margin);
                // Example: content of 300x200 with a margin of 10 all round needs 320x220; with a
                // 200x100 panel the delta is 120x120, and this control grows by that much.
                Size delta = sizeWithPadding - customPanel.Size;
                Size += delta;
                // The part of this control that the panel does not cover, measured after the
                // resize, is added to the content's limits so that they apply to the whole
                // control.
                Size absentSize = Size - customPanel.Size;
                MinimumSize = GetSizeWithPadding(value.MinimumSize, value.Margin) + absentSize;
                // An empty MaximumSize means no limit in Windows Forms, so content without a
                // maximum leaves this control without one.
                MaximumSize = value.MaximumSize.IsEmpty ? Size.Empty : GetSizeWithPadding(value.MaximumSize, value.Margin) + absentSize;
                // Placing the content at its margin's top-left offset and anchoring all four sides
                // keeps the margin as an inset while the panel stretches.
                value.Location = new Point(value.Margin.Left, value.Margin.Top);
                value.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                customPanel.Controls.Add(value);

                // Runs after the child is in place, so the subscriptions and button states refer
                // to the new content.
                OnControlChanged(oldValue);
            }
        }

        #endregion

        #region Serialization support methods

        /// <summary>
        /// Designer Reset/ShouldSerialize pairs: a Margin or Size equal to the value captured at
        /// construction is not written to designer code.
        /// </summary>
        protected void ResetMargin()
        {
            Margin = _initialMargin;
        }

        protected bool ShouldSerializeMargin()
        {
            return Margin != _initialMargin;
        }

        protected void ResetSize()
        {
            Size = _initialSize;
        }

        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        #endregion

        #region Events Handling

        private void ControlDialogHostedOnCancelEnabledChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        private void ControlDialogHostedOnAcceptEnabledChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        private void ControlDialogHostedOnPressAccept([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #endregion

        #region Object Invariant

        #pragma warning disable 169  // "never used" (used implicitly by contracts)

        /// <summary>
        /// Code Contracts invariant: the designer-created panel and buttons stay non-null, which
        /// RefreshCancelEnabled, RefreshOkEnabled and Dispose rely on.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(cancelButton != null);
            Contract.Invariant(customPanel != null);
            Contract.Invariant(okButton != null);
        }

        #pragma warning restore 169

        #endregion

        #region Private and Internal Methods

        /// <summary>
        /// Unhooks before it hooks, so handlers on replaced content stop firing once another
        /// control or null is set.
        /// </summary>
        private void OnControlChanged([CanBeNull] Control oldValue)
        {
            // Unhook the handlers from the old dialog, if any
            IDialogHosted oldDialog = oldValue as IDialogHosted;
            if (oldDialog != null)
            {
                oldDialog.CancelEnabledChanged -= ControlDialogHostedOnCancelEnabledChanged;
                oldDialog.AcceptEnabledChanged -= ControlDialogHostedOnAcceptEnabledChanged;
                oldDialog.PressAccept -= ControlDialogHostedOnPressAccept;
            }

            // Hook the handlers to the new dialog, if any
            IDialogHosted newDialog = Control as IDialogHosted;
            if (newDialog != null)
            {
                // The buttons take the new dialog's current state at once instead of waiting for
                // its first change event.
                RefreshCancelEnabled();
                RefreshOkEnabled();

                newDialog.CancelEnabledChanged += ControlDialogHostedOnCancelEnabledChanged;
                newDialog.AcceptEnabledChanged += ControlDialogHostedOnAcceptEnabledChanged;
                newDialog.PressAccept += ControlDialogHostedOnPressAccept;
            }
        }

        private void RefreshCancelEnabled()
        {
            // The cast is reached only from OnControlChanged, after Control has been checked to be
            // IDialogHosted; the caption switches between two resource strings depending on
            // CancelEnabled, and the button's Enabled state is not touched.
            cancelButton.Text = ((IDialogHosted)Control).CancelEnabled
                ? Resource1.DialogControl_ControlDialogHostedOnCancelEnabledChanged_Cancel
                : Resource1.DialogControl_ControlDialogHostedOnCancelEnabledChanged_Close;
        }

        private void RefreshOkEnabled()
        {
            // OK is enabled exactly when the hosted dialog reports AcceptEnabled.
            okButton.Enabled = ((IDialogHosted)Control).AcceptEnabled;
        }

        #endregion

        #region IComponent overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Clear the dialog
            if (!customPanel.IsDisposed)
                customPanel.Controls.Clear();

            // Runs after the panel is emptied; because disposing a Windows Forms control disposes
            // its children, this keeps the hosted content from being disposed along with the
            // panel, and the IsDisposed check skips a panel that is already gone.
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        [CanBeNull]
        private IContainer components;

        [NotNull]
        private Panel customPanel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Button cancelButton;

        [NotNull]
        private Button okButton;

        /// <summary>
        /// Setting DialogResult on the two buttons makes a click close a modal hosting form with OK
        /// or Cancel; sizes and positions come from the resource file through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogControl));
            this.customPanel = new Panel();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.Name = "customPanel";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // DialogControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.customPanel);
            this.Name = "DialogControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
