/*
 * A Krypton-based form that hosts one caller-supplied control in a panel and can close itself
 * after a timeout. When DialogTimeout is not -1, a lower panel with a countdown label is shown. On
 * Load a WinForms timer starts, and each tick subtracts its interval and refreshes the label. When
 * the time runs out, TimedOut is set and DialogResult takes TimeoutResult. Construct records the
 * values InitializeComponent assigns so the designer's Reset and ShouldSerialize methods can
 * compare against them. Closing the form stops the timer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Description("Provides simple form to display notification.")]
[DisplayName("Simple Notifier Form")]
[BriviNex.BaseLib.Annotations.Designable]
internal class SimpleNotifierForm : Forms.Krypton.Toolkit.KryptonForm
{
    public const MessageBoxIcon DefaultMessageBoxIcon = MessageBoxIcon.None;
    /// <summary>
    /// -1 means no timeout and no countdown panel. Any other value starts the countdown, so 0 or a
    /// negative value times out on the first tick.
    /// </summary>
    public const int DefaultTimeout = -1;

    public SimpleNotifierForm()
    {
        // Construct
        this.Construct();
    }

    [DefaultValue(null)]
    [Description("The notification control to be displayed on the form.")]
    [DisplayName("Control")]
    [CanBeNull]
    public Control Control
    {
        get
        {
            // The setter keeps at most one child in the panel, so the first child is the hosted
            // control. An empty panel gives null.
            return this.customPanel.Controls.Count == 0 ? null : this.customPanel.Controls[0];
        }
        set
        {
            // Assigning null just empties the panel.
            this.customPanel.Controls.Clear();
            if (value != null)
                this.customPanel.Controls.Add(value);
        }
    }

    [DefaultValue(DefaultTimeout)]
    [DisplayName("Dialog Timeout")]
    [Description("The time period before the TimeoutResult is automatically chosen.")]
    public int DialogTimeout
    {
        get
        {
            return this._dialogTimeout;
        }
        set
        {
            int oldValue = this._dialogTimeout;
            this._dialogTimeout = value;
            // Only a real change updates the countdown panel, so assigning the same value never
            // resizes the form.
            if (this._dialogTimeout != oldValue)
                this.OnDialogTimeoutChange(oldValue);
        }
    }

    [Category("Appearance")]
    [Description("Gets or sets the border style of the form.")]
    [DisplayName("Form Border Style")]
    [DispId(unchecked ((int)(0xFFFFFE08)))]
    public new FormBorderStyle FormBorderStyle
    {
        get
        {
            return base.FormBorderStyle;
        }
        set
        {
            base.FormBorderStyle = value;
        }
    }

    [Category("Window Style")]
    [Description("Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.")]
    [DisplayName("Maximize Box")]
    public new bool MaximizeBox
    {
        get
        {
            return base.MaximizeBox;
        }
        set
        {
            base.MaximizeBox = value;
        }
    }

    [DefaultValue(MessageBoxIcon.None)]
    [DisplayName("Message Box Icon")]
    [Description("Specified which icon will be displayed with the notification.")]
    public MessageBoxIcon MessageBoxIcon
    {
        get
        {
            return this._messageBoxIcon;
        }
        set
        {
            this._messageBoxIcon = value;
            // The form's caption icon follows the chosen message box icon through the ToIcon
            // extension.
            this.Icon = this._messageBoxIcon.ToIcon();
        }
    }

    [DisplayName("Panel Size")]
    [Description("The size of the panel that holds the notification control.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Size PanelSize
    {
        get
        {
            return this.customPanel.Size;
        }
        set
        {
            // Resizes the whole form by the difference and relies on the panel's layout to pass
            // the change on. For example, with a 200x100 panel, setting 250x100 widens the form by
            // 50.
            Size size = value - this.customPanel.Size;
            this.Size += size;
        }
    }

    [DefaultValue(false)]
    [DisplayName("Timed Out")]
    [Description("Determines whether the execution has timed out.")]
    public bool TimedOut { get; private set; }

    [DefaultValue(DialogResult.None)]
    [DisplayName("Timeout Result")]
    [Description("The dialog result returned when the timeout elapses.")]
    public DialogResult TimeoutResult { get; set; }

    [Category("Window Style")]
    [Description("Gets or sets a value indicating whether the form should be displayed as a topmost form.")]
    [DisplayName("Top-most")]
    public new bool TopMost
    {
        get
        {
            return base.TopMost;
        }
        set
        {
            base.TopMost = value;
        }
    }

    protected void ResetFormBorderStyle()
    {
        // The baseline is the value captured in Construct, so FixedDialog set by
        // InitializeComponent counts as the default.
        this.FormBorderStyle = this._initialFormBorderStyle;
    }

    protected bool ShouldSerializeFormBorderStyle()
    {
        return this.FormBorderStyle != this._initialFormBorderStyle;
    }

    protected void ResetMaximizeBox()
    {
        this.MaximizeBox = this._initialMaximizeBox;
    }

    protected bool ShouldSerializeMaximizeBox()
    {
        return this.MaximizeBox != this._initialMaximizeBox;
    }

    protected void ResetText()
    {
        this.Text = this._initialText;
    }

    protected bool ShouldSerializeText()
    {
        return this.Text != this._initialText;
    }

    private bool ApplicationPanelShown
    {
        get
        {
            return this._applicationPanelShown;
        }
        set
        {
            bool oldValue = this._applicationPanelShown;
            this._applicationPanelShown = value;
            if (this._applicationPanelShown != oldValue)
                this.OnApplicationPanelShownChange(oldValue);
        }
    }

    private void Construct()
    {
        // This call is required by the Windows Form Designer.
        this.InitializeComponent();

        // These are captured after InitializeComponent, so the designer-assigned values become the
        // baselines for reset and serialization.
        this._initialFormBorderStyle = this.FormBorderStyle;
        this._initialMaximizeBox = this.MaximizeBox;
        this._initialText = this.Text;
        this._initialTopMost = this.TopMost;

        this._initialPanelSize = this.PanelSize;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void OnApplicationPanelShownChange(bool oldValue)
    {
        // The custom panel is pinned top-left while the form resizes so it does not stretch. Its
        // original anchor is restored even if resizing throws.
        if (this.ApplicationPanelShown)
        {
            this.applicationPanel.Visible = true;
            AnchorStyles anchor = this.customPanel.Anchor;
            try
            {
                this.customPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                // Both branches use the same height adjustment, so showing and then hiding the
                // panel returns the form to its earlier size. A 30-pixel panel adds 22 pixels.
                this.Size += new Size(0, this.applicationPanel.Height - 8);
            }
            finally
            {
                this.customPanel.Anchor = anchor;
            }
        }
        else
        {
            this.applicationPanel.Visible = false;
            AnchorStyles anchor = this.customPanel.Anchor;
            try
            {
                this.customPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                this.Size -= new Size(0, this.applicationPanel.Height - 8);
            }
            finally
            {
                this.customPanel.Anchor = anchor;
            }
        }
    }

    private void OnDialogTimeoutChange(int oldValue)
    {
        // The panel is toggled immediately, even before the form loads.
        this.UpdateApplicationPanelShown();
    }

    private void SimpleNotifierForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
    {
        // Stops the countdown so no tick fires after the form starts closing.
        this.timer1.Stop();
    }

    private void SimpleNotifierForm_Load([NotNull] object sender, [NotNull] EventArgs e)
    {
        this.UpdateApplicationPanelShown();
        // Cleared on every load so a reused form instance does not report an earlier timeout.
        this.TimedOut = false;
        if (this.DialogTimeout != DefaultTimeout)
        {
            // The label is first refreshed on a tick that does not expire, so until then it shows
            // its designer text.
            this._timeRemainingMilliseconds = this.DialogTimeout;
            this.timer1.Start();
        }
    }

    private void timer1_Tick([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Counts down by the timer's interval. InitializeComponent does not set the interval, so
        // the Timer default of 100 ms applies and a 5000 ms timeout expires on the 50th tick.
        this._timeRemainingMilliseconds -= this.timer1.Interval;
        if (this._timeRemainingMilliseconds <= 0)
        {
            this.TimedOut = true;
            // Setting DialogResult closes a form shown with ShowDialog, which runs FormClosing and
            // stops the timer.
            this.DialogResult = this.TimeoutResult;
        }
        else
            this.UpdateTimeRemaining();
    }

    private void UpdateApplicationPanelShown()
    {
        // Visibility depends only on whether a timeout is set, not on whether the countdown is
        // running.
        this.ApplicationPanelShown = (this.DialogTimeout != DefaultTimeout);
    }

    private void UpdateTimeRemaining()
    {
        // Adding 500 rounds to the nearest second: 4500 ms shows 5 and 4499 ms shows 4.
        String text = String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} seconds", (this._timeRemainingMilliseconds + 500) / 1000);
        // A resource format string wraps the seconds text, so its wording can be localised.
        String formattedText = String.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.SimpleNotifierForm_UpdateTimeRemaining_TimeRemainingFormat, text);
        this.timeRemainingLabel.Text = formattedText;
    }

    private void ResetPanelSize()
    {
        this.PanelSize = this._initialPanelSize;
    }

    private bool ShouldSerializePanelSize()
    {
        // PanelSize is hidden from serialization; this comparison against the Construct baseline
        // only reports whether it differs.
        return this.PanelSize != this._initialPanelSize;
    }

    [UsedImplicitly]
    private void ResetTopMost()
    {
        this.TopMost = this._initialTopMost;
    }

    [UsedImplicitly]
    private bool ShouldSerializeTopMost()
    {
        return this.TopMost != this._initialTopMost;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The container owns the timer, so disposing it also disposes the timer.
        if (disposing && (this.components != null))
            this.components.Dispose();
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleNotifierForm));
        this.customPanel = new Panel();
        this.timer1 = new System.Windows.Forms.Timer(this.components);
        this.applicationPanel = new Panel();
        this.timeRemainingLabel = new Label();
        this.applicationPanel.SuspendLayout();
        this.SuspendLayout();
        ////
        //// customPanel
        ////
        resources.ApplyResources(this.customPanel, "customPanel");
        this.customPanel.Name = "customPanel";
        ////
        //// timer1
        ////
        this.timer1.Tick += this.timer1_Tick;
        ////
        //// applicationPanel
        ////
        resources.ApplyResources(this.applicationPanel, "applicationPanel");
        this.applicationPanel.Controls.Add(this.timeRemainingLabel);
        this.applicationPanel.Name = "applicationPanel";
        ////
        //// timeRemainingLabel
        ////
        resources.ApplyResources(this.timeRemainingLabel, "timeRemainingLabel");
        this.timeRemainingLabel.Name = "timeRemainingLabel";
        ////
        //// SimpleNotifierForm
        ////
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.applicationPanel);
        this.Controls.Add(this.customPanel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.Name = "SimpleNotifierForm";
        this.TopMost = true;
        this.FormClosing += this.SimpleNotifierForm_FormClosing;
        this.Load += this.SimpleNotifierForm_Load;
        this.applicationPanel.ResumeLayout(false);
        this.applicationPanel.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion

    [CanBeNull]
    private IContainer components;
    [NotNull]
    private Panel customPanel;
    [NotNull]
    private System.Windows.Forms.Timer timer1;
    private FormBorderStyle _initialFormBorderStyle;
    private bool _initialMaximizeBox;
    private Size _initialPanelSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _applicationPanelShown = true;
    [CanBeNull]
    private String _initialText;
    private bool _initialTopMost;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _dialogTimeout = DefaultTimeout;
    [NotNull]
    private Panel applicationPanel;
    [NotNull]
    private Label timeRemainingLabel;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MessageBoxIcon _messageBoxIcon = MessageBoxIcon.None;
    /// <summary>
    /// Set from DialogTimeout on Load and decremented on each tick. It can go below zero on the
    /// final tick.
    /// </summary>
    private int _timeRemainingMilliseconds;
}
}
