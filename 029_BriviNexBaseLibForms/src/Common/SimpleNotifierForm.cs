/*
 * A notifier dialog that hosts one caller-supplied control in customPanel above an
 * applicationPanel that holds a time-remaining label. Changing DialogTimeout switches the
 * application panel on or off and grows or shrinks the form to match, keeping the hosted panel's
 * size by anchoring it to the top left while resizing. Construct runs InitializeComponent and then
 * records the designer values of border style, maximize box, text, topmost and panel size. The
 * Reset and ShouldSerialize pairs compare against those values, so the designer keeps only values
 * that differ. Setting MessageBoxIcon also replaces the form's Icon. The load, closing and timer
 * tick handlers only check their arguments.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A default form that hosts a single custom <see cref="Control"/>.
    /// </summary>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class SimpleNotifierForm : Form
    {
        public SimpleNotifierForm()
        {
            // All setup is done in Construct, so the initial-value fields are filled before any
            // Reset or ShouldSerialize method can run.
            Construct();
        }

        // ==========================================================================

        [CanBeNull]
        [Description("The notification control to be displayed on the form.")]
        [DefaultValue((string)null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Control Control
        {
            get
            {
                // The hosted control is the panel's first child; the setter clears the panel
                // first, so it holds at most one control.
                if (customPanel.Controls.Count != 0)
                {
                    return customPanel.Controls[0];
                }
                return null;
            }
            set
            {
                // Clear removes the previous control from the panel but does not dispose it, so
                // the caller still owns it.
                customPanel.Controls.Clear();
                if (value != null)
                {
                    customPanel.Controls.Add(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the property value, which defaults to a numeric constant.
        /// </summary>
        [Description("The time period before the TimeoutResult is automatically chosen.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_TimeoutResult")]
        [DefaultValue(-1)]
        public int DialogTimeout
        {
            get { return _dialogTimeout; }
            // OnDialogTimeoutChange runs only when the value really changes, so assigning the same
            // value does not resize the form.
            set {
                int oldValue = _dialogTimeout;
                _dialogTimeout = value;
                if (_dialogTimeout != oldValue)
                    OnDialogTimeoutChange(oldValue);
            }
        }

        /// <summary>
        /// Gets or sets the property value, which defaults to a <see cref="FormBorderStyle.Sizable"/> value.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the border style of the form.")]
        [DispId(-504)]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public new FormBorderStyle FormBorderStyle
        {
            // These new members re-expose the base properties so designer attributes can be
            // attached and paired with the Reset and ShouldSerialize methods below.
            get { return base.FormBorderStyle; }
            set { base.FormBorderStyle = value; }
        }

        /// <summary>
        /// Gets or sets the property value, which defaults to <c>false</c> (boolean).
        /// </summary>
        [Category("Window Style")]
        [Description("Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool MaximizeBox
        {
            get { return base.MaximizeBox; }
            set { base.MaximizeBox = value; }
        }

        [Description("Specified which icon will be displayed with the notification.")]
        [DefaultValue(MessageBoxIcon.None)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MessageBoxIcon MessageBoxIcon
        {
            get { return _messageBoxIcon; }
            set
            {
                _messageBoxIcon = value;
                // The form icon is recomputed on every assignment from the chosen MessageBoxIcon,
                // through ToIcon.
                Icon = _messageBoxIcon.ToIcon();
            }
        }

        [Description("The size of the panel that holds the notification control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Size PanelSize
        {
            get { return customPanel.Size; }
            set
            {
                // The form is resized by the difference, and the panel grows through its
                // anchoring. For example, going from 200x100 to 250x120 adds 50x20 to the form.
                // The getter reads the panel's actual size afterwards, so the result depends on
                // how the panel is anchored.
                Size deltaSize = value - customPanel.Size;
                Size += deltaSize;
            }
        }

        [Description("The dialog result returned when the timeout elapses.")]
        [DefaultValue(DialogResult.None)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public DialogResult TimeoutResult { get; set; }

        /// <summary>
        /// Gets or sets the property value, which defaults to <c>true</c> (boolean).
        /// </summary>
        [Category("Window Style")]
        [Description("Gets or sets a value indicating whether the form should be displayed as a topmost form.")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool TopMost
        {
            get { return base.TopMost; }
            set { base.TopMost = value; }
        }

        /// <summary>
        /// Designer convention pairs, found by name, that restore or compare against the values
        /// captured in Construct.
        /// </summary>
        protected void ResetFormBorderStyle()
        {
            FormBorderStyle = _initialFormBorderStyle;
        }

        protected bool ShouldSerializeFormBorderStyle()
        {
            return FormBorderStyle != _initialFormBorderStyle;
        }

        protected void ResetMaximizeBox()
        {
            MaximizeBox = _initialMaximizeBox;
        }

        protected bool ShouldSerializeMaximizeBox()
        {
            return MaximizeBox != _initialMaximizeBox;
        }

        protected void ResetText()
        {
            Text = _initialText;
        }

        protected bool ShouldSerializeText()
        {
            return Text != _initialText;
        }

        public const MessageBoxIcon DefaultMessageBoxIcon = MessageBoxIcon.None;

        /// <summary>
        /// The same -1 value that UpdateApplicationPanelShown treats as having no timeout.
        /// </summary>
        public const int DefaultTimeout = -1;

        // ---------------------------------

        private bool ApplicationPanelShown
        {
            get { return _applicationPanelShown; }
            // The resize in OnApplicationPanelShownChange runs only on a real change, so the form
            // never grows or shrinks twice in a row.
            set
            {
                bool oldValue = _applicationPanelShown;
                _applicationPanelShown = value;
                if (_applicationPanelShown != oldValue)
                    OnApplicationPanelShownChange(oldValue);
            }
        }

        /// <summary>
        /// The initial values must be captured after InitializeComponent, so that they hold the
        /// designer and resource values rather than the Form defaults.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();

            _initialFormBorderStyle = FormBorderStyle;
            _initialMaximizeBox = MaximizeBox;
            _initialText = Text;
            _initialTopMost = TopMost;
            _initialPanelSize = PanelSize;
        }

        /// <summary>
        /// These designer-created fields are expected to be non-null once construction finishes.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(applicationPanel != null);
            Contract.Invariant(customPanel != null);
            Contract.Invariant(timer1 != null);
            Contract.Invariant(timeRemainingLabel != null);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnApplicationPanelShownChange(bool oldValue)
        {
            if (ApplicationPanelShown)
            {
                applicationPanel.Visible = true;
                // Anchoring customPanel to the top left while the form height changes keeps the
                // panel from stretching. The finally block restores the original anchor even if
                // resizing throws.
                AnchorStyles anchor = customPanel.Anchor;
                try
                {
                    customPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    // The form grows by the panel height minus 8; a 40-pixel panel adds 32 pixels.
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
                    // This mirrors the growth above, so showing and then hiding the panel returns
                    // the form to its height, provided the panel's height has not changed in
                    // between.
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
            // The only reaction to a new timeout is to re-evaluate whether the application panel
            // is shown.
            UpdateApplicationPanelShown();
        }

        /// <summary>
        /// Event handler for the event when the form is about to be closed.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>

        private void SimpleNotifierForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, nameof(sender));
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Event handler for when the form is being created.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>

        private void SimpleNotifierForm_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, nameof(sender));
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Event handler that handles the Tick timer event.
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        private void timer1_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, nameof(sender));
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void UpdateApplicationPanelShown()
        {
            // Only -1 hides the panel; 0 and other negative values show it. Because
            // _applicationPanelShown starts as true, a first change from -1 to 5000 does not
            // resize anything. Changing back to -1 then hides the panel and shrinks the form.
            ApplicationPanelShown = (DialogTimeout != -1);
        }

        private void UpdateTimeRemaining()
        {
            // Adding 500 before the integer division rounds milliseconds to the nearest second:
            // 1499 gives 1, 1500 gives 2, and 0 gives 0. The result is then placed into the
            // resource format string.
            string strTimeRemaining = string.Format(CultureInfo.CurrentCulture, "{0} seconds", (_timeRemainingMilliseconds + 500) / 1000);
            string strValue = string.Format(CultureInfo.CurrentCulture, Resource1.SimpleNotifierForm_UpdateTimeRemaining_TimeRemainingFormat, strTimeRemaining);
            timeRemainingLabel.Text = strValue;
        }

        private void ResetPanelSize()
        {
            // Going through the PanelSize setter resizes the whole form, not just the panel.
            PanelSize = _initialPanelSize;
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializePanelSize()
        {
            return PanelSize != _initialPanelSize;
        }

        /// <summary>
        /// These are found by name through the designer convention, hence the UsedImplicitly
        /// markers.
        /// </summary>
        [UsedImplicitly]
        private void ResetTopMost()
        {
            TopMost = _initialTopMost;
        }

        [UsedImplicitly]
        private bool ShouldSerializeTopMost()
        {
            return TopMost != _initialTopMost;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// Specified true if managed resources should be disposed; otherwise false. 
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing it here also disposes the timer.
            if( disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            // SimpleNotifierForm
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

        /// <summary>
        /// These fields hold the baseline values recorded by Construct and used by the Reset and
        /// ShouldSerialize methods.
        /// </summary>
        private FormBorderStyle _initialFormBorderStyle;

        private bool _initialMaximizeBox;

        private Size _initialPanelSize;

        [CanBeNull]
        private string _initialText;

        private bool _initialTopMost;

        /// <summary>
        /// This starts as true, which is why the first switch to a non -1 timeout does not grow the
        /// form.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _applicationPanelShown = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxIcon _messageBoxIcon;

        /// <summary>
        /// This starts at -1 to match DefaultValue(-1) and DefaultTimeout.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _dialogTimeout = -1;

        /// <summary>
        /// Remaining time in milliseconds; UpdateTimeRemaining rounds it to seconds for the label.
        /// </summary>
        private int _timeRemainingMilliseconds;

        [CanBeNull]
        private IContainer components;

        [NotNull]
        private Panel customPanel;

        [NotNull]
        private Timer timer1;

        [NotNull]
        private Panel applicationPanel;

        [NotNull]
        private Label timeRemainingLabel;
    }
}
