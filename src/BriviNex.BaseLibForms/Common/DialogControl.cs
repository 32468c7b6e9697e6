/*
 * Hosts one content control in customPanel above a bottomPanel holding up to two buttons, and
 * sizes this control around that content. Setting Control clears the panel, grows or shrinks this
 * control so the content plus its margin fits, recomputes MinimumSize and MaximumSize, and, when
 * the content implements IDialogHosted, subscribes to its events to drive the Cancel text, the OK
 * enabled state and a programmatic OK click. The two Display flags go through RefreshButtons,
 * which gives the roles out: with both shown button2 is OK and button1 is Cancel, and with one
 * shown button1 takes that role. The margin, sizes and bottom panel height captured in the
 * constructor serve as baselines for layout, reset and serialization.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Drawing.Utilities;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Implements a user control that can be used as the inside of a dialog.
    /// </summary>
    /// <remarks>
    /// If a control is set, this control is resized so that the given control, together with its margin, fits
    /// inside it, and its minimum and maximum sizes are adjusted accordingly.
    /// </remarks>
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    [Designable]
    [DisplayName("Dialog Control")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    [ToolboxItem(false)]
    // ReSharper disable once InconsistentNaming
    internal class DialogControl: UserControl
    {
        /// <summary>
        /// The hosted content; when non-null it is the only child of customPanel.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Control _control;

        /// <summary>
        /// Baselines captured once after InitializeComponent, so they hold the designer/resource
        /// layout and not any later resize.
        /// </summary>
        private readonly Padding _initialMargin;
        private readonly int _initialBottomPanelHeight;
        private readonly Size _initialPanelSize;
        private readonly Size _initialSize;
        /// <summary>
        /// Both flags start true, matching their DefaultValue attributes; the constructor's
        /// RefreshButtons call applies that state.
        /// </summary>
        private bool _displayCancelButton = true;
        private bool _displayOkButton = true;

        [CanBeNull]
        private System.ComponentModel.IContainer components;

        [NotNull]
        private Panel customPanel;
        /// <summary>
        /// Used as the OK button only while both buttons are displayed.
        /// </summary>
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Button button2;
        /// <summary>
        /// Holds the Cancel role whenever Cancel is displayed, otherwise the OK role when only OK
        /// is displayed.
        /// </summary>
        [NotNull]
        private Button button1;
        [NotNull]
        private Panel bottomPanel;

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="DialogControl"/> class.
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public DialogControl()
        {
            // Must run before the baselines are read, because the fields are created and sized
            // here.
            InitializeComponent();
            
            _initialMargin = Margin;
            _initialSize = Size;
            _initialBottomPanelHeight = this.bottomPanel.Height;
            _initialPanelSize = this.customPanel.Size;
            
            // With both flags true this sets the button texts and dialog results; the Size it
            // assigns equals the size just captured.
            RefreshButtons();
        }

        /// <summary>
        /// Adds the padding in long arithmetic and caps at int.MaxValue, so a huge width or height
        /// cannot wrap negative; for example int.MaxValue - 2 plus a horizontal padding of 10 gives
        /// int.MaxValue.
        /// </summary>
        private static Size GetSizeWithPadding(Size size, Padding padding)
            => new Size(
                (int)Math.Min((long)size.Width + padding.Horizontal, int.MaxValue),
                (int)Math.Min((long)size.Height + padding.Vertical, int.MaxValue)
            );

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the cancel button control.
        /// </summary>
        /// <value>The cancel button control.</value>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [Browsable(false)]
        [Description("The Cancel button control.")]
        [CanBeNull]
        public IButtonControl CancelButtonControl => this.CancelButton;

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets a value indicating whether the control causes validation to be performed on any controls that
        /// require validation when it receives focus.
        /// </summary>
        /// <value><c>true</c> if causes validation; otherwise, <c>false</c>.</value>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [DefaultValue(false)]
        [Description("Gets or sets a value indicating whether the control causes validation to be performed on any" +
            " controls that require validation when it receives focus.")]
        [DisplayName("Causes Validation")]
        public bool CausesValidation
        {
            // Currently, we change the default for this control.
            get => base.CausesValidation;
            // The false default comes from InitializeComponent, which sets CausesValidation to
            // false on this control.
            set => base.CausesValidation = value;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets a value determining whether the Cancel button will be displayed in the dialog.
        /// </summary>
        /// <implnotes>
        /// Keep reasonably close to <see cref="DisplayOkButton"/>.
        /// </implnotes>
        /// <value><c>true</c> if the Cancel button is displayed; otherwise, <c>false</c>.</value>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [DefaultValue(true)]
        [Description("Determines whether the Cancel button will be displayed in the dialog.")]
        [DisplayName("Display Cancel Button")]
        public bool DisplayCancelButton
        {
            get => this._displayCancelButton;
            set
            {
                // Unchanged values return early, so RefreshButtons only runs on a real change.
                if(value == this._displayCancelButton)
                    return;

                this._displayCancelButton = value;
                OnDisplayCancelButtonChanged();
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets a value determining whether the OK button will be displayed in the dialog.
        /// </summary>
        /// <implnotes>
        /// Keep reasonably close to <see cref="DisplayCancelButton"/>.
        /// </implnotes>
        /// <value><c>true</c> if the OK button is displayed; otherwise, <c>false</c>.</value>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [DefaultValue(true)]
        [Description("Determines whether the OK button will be displayed in the dialog.")]
        [DisplayName("Display OK Button")]
        public bool DisplayOkButton
        {
            get => this._displayOkButton;
            set
            {
                // Unchanged values return early, so RefreshButtons only runs on a real change.
                if(value == this._displayOkButton)
                    return;

                this._displayOkButton = value;
                OnDisplayOkButtonChanged();
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets or sets the contents of the dialog.
        /// </summary>
        /// <value>
        /// A possibly-null reference (<c>Nothing</c>/<c>null</c> in Visual Basic/C#) to the <see cref="Control"/>.
        /// </value>
        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The contents of the dialog.")]
        [DisplayName("Control")]
        public Control Control
        {
            get => this._control;
            set
            {
                var oldValue = this._control;
                // The same instance set again does nothing, so the layout is not recomputed and
                // events are not subscribed twice.
                if(ReferenceEquals(value, oldValue))
                    return;
                this._control = value;

                // Removes the previous content before the new one is measured and added, so the
                // panel never holds two controls.
                this.customPanel.Controls.Clear();

                if(value == null)
                {
                    // With no content the panel goes back to its designer size; the minimum and
                    // maximum sizes are left as they were.
                    this.customPanel.Size = this._initialPanelSize;
                    OnControlChanged(oldValue);
                    return;
                }

                // Limits left from earlier content are cleared first, otherwise the Size change
                // below could be clamped by them.
                this.MinimumSize = Size.Empty;
                this.MaximumSize = Size.Empty;

                // Grow to be able to contain the desired control
                Size sizeDelta = GetSizeWithPadding(value.Size, value.Margin) - this.customPanel.Size;
                // For content of 200x100 with a margin of 3 on every side the target is 206x106;
                // with a panel of 150x80 this control grows by 56x26.
                this.Size += sizeDelta;

                // Measured after the resize, this is how much of this control lies outside
                // customPanel, added to the content's limits below.
                Size sizeDeltaMinMax = Size - this.customPanel.Size;

                // Calculate possibly adjusted minimum size
                this.MinimumSize = GetSizeWithPadding(value.MinimumSize, value.Margin) + sizeDeltaMinMax;

                // Calculate possibly adjusted maximum size; a dimension left at 0 (no limit) stays 0
                Size maximumSize = SizeUtilities.ClampedAdd(GetSizeWithPadding(value.MaximumSize, value.Margin), sizeDeltaMinMax);
                // In WinForms a zero dimension means no limit, so a content MaximumSize of (0,
                // 400) keeps the width unlimited while the height becomes 400 plus the vertical
                // margin plus the chrome.
                this.MaximumSize = new Size(
                    value.MaximumSize.Width == 0 ? 0 : maximumSize.Width,
                    value.MaximumSize.Height == 0 ? 0 : maximumSize.Height);

                // Offsets the content by its margin inside the panel, and anchoring to every side
                // makes it stretch as the panel resizes.
                value.Location = new Point(value.Margin.Left, value.Margin.Top);
                value.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                this.customPanel.Controls.Add(value);

                // Runs after the content is in the panel, so the button state is refreshed from
                // the new content.
                OnControlChanged(oldValue);
            }
        }

        /// <summary>
        /// The WinForms designer calls ResetX and ShouldSerializeX by naming convention; here the
        /// default is the captured designer margin, not a fixed constant.
        /// </summary>
        protected void ResetMargin()
        {
            Margin = this._initialMargin;
        }

        protected bool ShouldSerializeMargin()
        {
            return Margin != this._initialMargin;
        }

        /// <summary>
        /// The default here is the size captured at construction.
        /// </summary>
        protected void ResetSize()
        {
            Size = this._initialSize;
        }

        protected bool ShouldSerializeSize()
        {
            return Size != this._initialSize;
        }

        [CanBeNull]
        private Button CancelButton
        {
            // button1 carries the Cancel role whenever Cancel is displayed; null means no Cancel
            // button.
            get => this.DisplayCancelButton ? this.button1 : null;
        }

        [CanBeNull]
        private IDialogHosted ControlDialogHosted
        {
            // Null when there is no content or it does not implement IDialogHosted, and the
            // refresh methods then fall back to their defaults.
            get => this.Control as IDialogHosted;
        }

        [CanBeNull]
        private Button OkButton
        {
            get
            {
                if(!DisplayOkButton)
                    return null;

                // OK moves to button1 when Cancel is hidden, since button2 is then invisible.
                return DisplayCancelButton ? this.button2 : this.button1;
            }
        }
        
        // ReSharper disable once InconsistentNaming
        private void ControlDialogHostedOnCancelEnabledChanged([NotNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs) => 
            RefreshCancelText();

        // ReSharper disable once InconsistentNaming
        private void ControlDialogHostedOnAcceptEnabledChanged([NotNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs) => 
            RefreshOkEnabled();

        // ReSharper disable once InconsistentNaming
        private void ControlDialogHostedOnPressAccept([NotNull] object sender, [NotNull] EventArgs eventArgs) => 
            OkButton?.PerformClick();

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// The old content is unsubscribed, the buttons are refreshed from the new content (or
        /// defaults for null), and only then the new content is subscribed.
        /// </summary>
        private void OnControlChanged([CanBeNull] Control oldValue)
        {
            // Remove existing connection
            if(oldValue is IDialogHosted oldControlDialogHosted)
            {
                // Unsubscribing stops the replaced content from driving these buttons and from
                // keeping this control reachable through its event lists.
                oldControlDialogHosted.CancelEnabledChanged -= ControlDialogHostedOnCancelEnabledChanged;
                oldControlDialogHosted.AcceptEnabledChanged -= ControlDialogHostedOnAcceptEnabledChanged;
                oldControlDialogHosted.PressAccept -= ControlDialogHostedOnPressAccept;
            }

            // Initialize Cancel text
            RefreshCancelText();

            // Initialize OK button enabled state
            RefreshOkEnabled();

            // Connect
            if(this.Control is IDialogHosted controlDialogHosted)
            {
                // Connect to the controls
                controlDialogHosted.CancelEnabledChanged += ControlDialogHostedOnCancelEnabledChanged;
                controlDialogHosted.AcceptEnabledChanged += ControlDialogHostedOnAcceptEnabledChanged;
                // PressAccept clicks OK only while it is displayed, because OkButton is then
                // non-null.
                controlDialogHosted.PressAccept += ControlDialogHostedOnPressAccept;
            }

        }

        private void OnDisplayCancelButtonChanged()
        {
            RefreshButtons();
        }

        private void OnDisplayOkButtonChanged()
        {
            RefreshButtons();
        }

        /// <summary>
        /// The overall size is set back to the constructor baseline in the branches that show a
        /// button, and the bottom panel height is restored or zeroed.
        /// </summary>
        private void RefreshButtons()
        {
            if(DisplayOkButton && DisplayCancelButton)
            {
                this.button1.Visible = true;
                this.button2.Visible = true;

                this.bottomPanel.Height = this._initialBottomPanelHeight;
                Size = this._initialSize;
            }
            else if(!DisplayOkButton && !DisplayCancelButton)
            {
                this.button1.Visible = false;
                this.button2.Visible = false;

                this.bottomPanel.Height = 0;

                // Setters change one flag at a time, so reaching this branch means the last call
                // took the one-button branch, which had set Size to the baseline; the height then
                // becomes the baseline height minus the bottom panel.
                Height -= this._initialBottomPanelHeight;
            }
            else
            {
                // The single displayed button is button1 (see OkButton and CancelButton).
                this.button1.Visible = true;
                this.button2.Visible = false;

                this.bottomPanel.Height = this._initialBottomPanelHeight;
                Size = this._initialSize;
            }

            if(DisplayOkButton)
            {
                var okButton = OkButton;
                // OkButton is non-null here because DisplayOkButton is true; DialogResult.OK
                // closes a hosting modal form with that result.
                okButton.DialogResult = DialogResult.OK;
                RefreshOkEnabled();
                okButton.CausesValidation = true;
                okButton.Text = Resource1.DialogControl_OkButtonText;
            }

            if(DisplayCancelButton)
            {
                var cancelButton = CancelButton;
                // With validation off, clicking Cancel does not validate the focused control, so
                // the dialog can be left with invalid input.
                cancelButton.CausesValidation = false;
                cancelButton.DialogResult = DialogResult.Cancel;
                cancelButton.Enabled = true;
                RefreshCancelText();
            }
        }

        private void RefreshCancelText()
        {
            var cancelButton = this.CancelButton;

            // The button reads Cancel when there is no hosted content or it allows cancel, and
            // Close when CancelEnabled is false.
            if(cancelButton != null)
                cancelButton.Text = this.ControlDialogHosted?.CancelEnabled ?? true
                    ? Resource1.DialogControl_CancelButtonText
                    : Resource1.DialogControl_CloseButtonText;
        }

        private void RefreshOkEnabled()
        {
            var okButton = OkButton;

            // Without IDialogHosted content the OK button stays enabled.
            if(okButton != null)
                okButton.Enabled = ControlDialogHosted?.AcceptEnabled ?? true;
        }

        protected override void Dispose(bool disposing)
        {
            if((disposing) && (this.components != null))
            {
                this.components.Dispose();
            }

            // On the host server, there is a strange exception "System.ComponentModel.Win32Exception (0x80004005):
            // The requested service provider could not be loaded or initialized" with stack: System.Windows.Forms.Control.UpdateChildControlIndex(Control ctl).
            if(!this.customPanel.IsDisposed)
            {
                try
                {
                    // Clearing the panel before base.Dispose removes the hosted Control from the
                    // child tree, so it is not disposed together with this control.
                    this.customPanel.Controls.Clear();
                }
                catch(Win32Exception)
                {
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and sizes come from the resources; both buttons sit in bottomPanel, and the two
        /// panels are added directly to this control.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogControl));
            this.customPanel = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.Name = "customPanel";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.button1);
            this.bottomPanel.Controls.Add(this.button2);
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // DialogControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CausesValidation = false;
            this.Controls.Add(this.customPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "DialogControl";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
