/*
 * Shows a notification control inside a fixed-border, topmost dialog and can close it with a
 * preset result once a countdown runs out. The caller puts a control in the hosting panel through
 * Control, picks an icon and sets DialogTimeout in milliseconds. Any timeout other than -1 shows
 * the lower status panel and grows the form to make room for it. On Load the countdown is copied
 * from DialogTimeout, and each timer tick subtracts the timer's interval and refreshes the
 * remaining-time label until it reaches zero and TimeoutResult is assigned to DialogResult.
 */
namespace BriviNex.BaseLib.Forms
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Drawing;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Forms.Extensions;

    #endregion

    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [Annotations.Designable]
    public class SimpleNotifierForm : Form
    {
        public const MessageBoxIcon DefaultMessageBoxIcon = MessageBoxIcon.None;

        /// <summary>
        /// -1 means no countdown: the status panel is hidden and the timer is never started.
        /// </summary>
        public const int DefaultTimeout = -1;

        /// <summary>
        /// Panel size right after InitializeComponent, used as the baseline for resetting and
        /// serializing PanelSize.
        /// </summary>
        Size _initialPanelSize;

        #region Construction

        public SimpleNotifierForm()
        {
            Construct();
        }
        #endregion

        #region Public properties

        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("The notification control to be displayed on the form.")]
        [CanBeNull]
        public Control Control
        {
            get
            {
                // The notification control is whichever control sits at index 0 of the hosting
                // panel, or null when the panel is empty.
                return (customPanel.Controls.Count == 0) ? null : customPanel.Controls[0];
            }

            set
            {
                // Clearing first keeps at most one hosted control; Controls.Clear removes the old
                // one without disposing it, so its owner still has to dispose it.
                customPanel.Controls.Clear();
                if (value != null)
                    customPanel.Controls.Add(value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _dialogTimeout = DefaultTimeout;
        [DefaultValue(DefaultTimeout)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_TimeoutResult")]
        [Description("The time period before the TimeoutResult is automatically chosen.")]
        public int DialogTimeout
        {
            get
            {
                return _dialogTimeout;
            }

            set
            {
                int oldValue = _dialogTimeout;
                _dialogTimeout = value;
                // Only a real change resizes the form, so assigning the same value twice does not
                // toggle the status panel.
                if (_dialogTimeout != oldValue)
                    OnDialogTimeoutChange(oldValue);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        MessageBoxIcon _messageBoxIcon;
        [DefaultValue(MessageBoxIcon.None)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Specified which icon will be displayed with the notification.")]
        public MessageBoxIcon MessageBoxIcon
        {
            get
            {
                return _messageBoxIcon;
            }

            set
            {
                _messageBoxIcon = value;
                // The form's own icon follows the chosen message box icon through the ToIcon
                // extension.
                Icon = _messageBoxIcon.ToIcon();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The size of the panel that holds the notification control.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Size PanelSize
        {
            get
            {
                return customPanel.Size;
            }

            set
            {
                // The panel is not resized directly; the form grows or shrinks by the difference
                // and the panel follows through its anchoring. For example, a 200x100 panel set to
                // 250x120 makes the form 50 wider and 20 taller.
                Size delta = value - customPanel.Size;
                Size += delta;
            }
        }

        [DefaultValue(DialogResult.None)]
        [Description("The dialog result returned when the timeout elapses.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public DialogResult TimeoutResult
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Reset and ShouldSerialize methods for PanelSize, so the designer saves it only when it
        /// differs from the starting layout.
        /// </summary>
        protected void ResetPanelSize()
        {
            PanelSize = _initialPanelSize;
        }

        protected bool ShouldSerializePanelSize()
        {
            return (PanelSize != _initialPanelSize);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _applicationPanelShown = true;
        bool ApplicationPanelShown
        {
            get
            {
                return _applicationPanelShown;
            }

            set
            {
                bool oldValue = _applicationPanelShown;
                _applicationPanelShown = value;
                if (_applicationPanelShown != oldValue)
                    OnApplicationPanelShownChange(oldValue);
            }
        }

        void Construct()
        {
            InitializeComponent();
            // Must run after InitializeComponent so the baseline is the size loaded from
            // resources.
            _initialPanelSize = PanelSize;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        void OnApplicationPanelShownChange(bool oldValue)
        {
            if (ApplicationPanelShown)
            {
                applicationPanel.Visible = true;
                AnchorStyles anchor = customPanel.Anchor;
                try
                {
                    // Anchoring the hosting panel to the top-left while the form changes height
                    // stops the panel from stretching, so only the form grows by the status
                    // panel's height less 8; the finally block restores the original anchoring
                    // even if resizing throws.
                    customPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    Size += new Size(0, applicationPanel.Height - 8);
                }
                finally
                {
                    customPanel.Anchor = anchor;
                }
            }
            else
            {
                applicationPanel.Visible = false;
                AnchorStyles anchor = customPanel.Anchor;
                try
                {
                    customPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    Size -= new Size(0, applicationPanel.Height - 8);
                }
                finally
                {
                    customPanel.Anchor = anchor;
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnDialogTimeoutChange(int oldValue)
        {
            // Changing the timeout, even before the form loads, immediately shows or hides the
            // status panel.
            UpdateApplicationPanelShown();
        }

        [CanBeNull]
        private IContainer components = null;
        [NotNull]
        private Panel customPanel;
        [NotNull]
        private System.Windows.Forms.Timer timer1;
        [NotNull]
        private Panel applicationPanel;
        [NotNull]
        private Label timeRemainingLabel;

        /// <summary>
        /// Applies the layout, text and sizes from the form's resources, then wires the timer's
        /// Tick and the form's Load and FormClosing handlers.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "TimeRemaining")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleNotifierForm));
            this.customPanel = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.applicationPanel = new System.Windows.Forms.Panel();
            this.timeRemainingLabel = new System.Windows.Forms.Label();
            this.applicationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.Name = "customPanel";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // applicationPanel
            // 
            resources.ApplyResources(this.applicationPanel, "applicationPanel");
            this.applicationPanel.Controls.Add(this.timeRemainingLabel);
            this.applicationPanel.Name = "applicationPanel";
            // 
            // timeRemainingLabel
            // 
            resources.ApplyResources(this.timeRemainingLabel, "timeRemainingLabel");
            this.timeRemainingLabel.Name = "timeRemainingLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.applicationPanel);
            this.Controls.Add(this.customPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SimpleNotifierForm";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SimpleNotifierForm_FormClosing);
            this.Load += new System.EventHandler(this.SimpleNotifierForm_Load);
            this.applicationPanel.ResumeLayout(false);
            this.applicationPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private void SimpleNotifierForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            // Stops the countdown so no tick can assign DialogResult after the form has begun
            // closing.
            timer1.Stop();
        }

        int _timeRemainingMilliseconds = 0;

        private void SimpleNotifierForm_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Recomputes panel visibility at load; the countdown starts for any value other than
            // -1, including zero or negatives, which end on the first tick.
            UpdateApplicationPanelShown();
            if (DialogTimeout != DefaultTimeout)
            {
                _timeRemainingMilliseconds = DialogTimeout;
                timer1.Start();
            }
        }

        private void timer1_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // With a 1000 ms interval and a 3000 ms timeout, ticks leave 2000 and then 1000, each
            // updating the label, and the third tick reaches 0 and sets the result.
            _timeRemainingMilliseconds -= timer1.Interval;
            if (_timeRemainingMilliseconds <= 0)
            {
                // On a modal form, assigning a DialogResult other than None closes it.
                DialogResult = TimeoutResult;
            }
            else
            {
                UpdateTimeRemaining();
            }
        }

        void UpdateApplicationPanelShown()
        {
            ApplicationPanelShown = (DialogTimeout != DefaultTimeout);
        }

        void UpdateTimeRemaining()
        {
            // Adding 500 before the integer division rounds to the nearest second: 4600 ms shows 5
            // and 4400 ms shows 4.
            string timeRemainingString = String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} seconds", (_timeRemainingMilliseconds + 500) / 1000);
            string timeRemainingStringWrapped = String.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.SimpleNotifierForm_UpdateTimeRemaining_TimeRemainingFormat, timeRemainingString);
            timeRemainingLabel.Text = timeRemainingStringWrapped;
        }

        protected override void Dispose(Boolean disposing)
        {
            // Only explicit disposal releases the container and the timer it owns; the finalizer
            // path skips them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
