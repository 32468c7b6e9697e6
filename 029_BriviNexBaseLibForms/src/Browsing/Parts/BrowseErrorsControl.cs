/*
 * Collects browse error messages from senders and shows them in a read-only rich text box, with a
 * docked panel of buttons beside it and an optional label above or beside it. Messages arrive
 * through ProcessBrowseErrorsEvent: a non-null collection is appended through AddBrowseErrors, and
 * a null collection removes messages by sender through ClearBrowseErrors. Both paths, and every
 * appearance setter that changes a value, redraw by calling UpdateErrorBox with Int32.MaxValue.
 * RetrieveErrorBackColor picks a background by error level, preferring a color from the sender and
 * falling back to the control's own colors. The constructor records designer-applied values after
 * InitializeComponent, and the ShouldSerialize and Reset pairs compare against them. A small
 * serializable exception type wraps a BrowseErrorMessage's text and inner exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
[DesignableAttribute]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable", Justification = "It does not inherit from the designable base type for technical reasons.")]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester(@"BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ToolboxItem(false)]
internal partial class BrowseErrorsControl : UserControl, IBrowseErrorsConsumer
{
    /// <summary>
    /// Starts at the localized resource default; ShouldSerializeNoErrorText compares against the
    /// same resource, so the designer writes this text only after it is changed.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [LocalizationRequired]
    private string _noErrorText = BrowsingResource.NoErrorText;

    /// <summary>
    /// Readonly and never null, as the invariant method asserts; messages are added by
    /// AddBrowseErrors and removed by ClearBrowseErrors.
    /// </summary>
    [NotNull]
    private readonly BrowseErrorCollection _errorMessages = new BrowseErrorCollection();

    private int _errorIndex = - 2;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color _errorBackColor = Color.Yellow;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color _warningBackColor = SystemColors.Control;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color _noErrorBackColor = Color.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _showErrorsLabel = true;

    /// <summary>
    /// These three baselines are captured once in the constructor from the designer-initialized
    /// controls and serve as the reset and serialize reference values.
    /// </summary>
    private readonly Color _defaultNoErrorBackColor;
    private readonly int _defaultErrorsBoxHeight;
    [CanBeNull]
    private readonly string _defaultLabelText;

    /// <summary>
    /// Size after resources were applied; ResetSize restores it and ShouldSerializeSize compares
    /// against it.
    /// </summary>
    private readonly Size _initialSize;


    /// <summary>
    /// Constructor.
    /// </summary>

    public BrowseErrorsControl()
    {
        InitializeComponent();
            // Warning: This needs to be AFTER InitializeComponent.

        this._initialSize = this.Size;

        // Read before any custom color can be applied, so it holds the rich text box's own
        // designer color for RetrieveNoErrorBackColor to fall back on.
        this._defaultNoErrorBackColor = this.errorRichTextBox.BackColor;
        this._defaultErrorsBoxHeight = this.errorRtfPanel.Height;
        this._defaultLabelText = this.LabelText;

        // Forces the button panel to dock left whatever the resources set, matching the property's
        // DefaultValue of Left so that it is not serialized.
        this.ErrorButtonsLocation = BrowseNodesErrorButtonsLocation.Left;
        // Turns on URL detection to match the DefaultValue(true) on LinkClickEnabled.
        this.LinkClickEnabled = true;
    }


    /// <summary>
    /// The text if no error exists.
    /// </summary>

    [LocalizationRequired(true)]
    [CanBeNull]
    [Description("Text is displayed if no error exists.")]
    public string NoErrorText
    {
        get
        {
            return this._noErrorText;
        }
        set
        {
            this._noErrorText = value;
            // No equality check here, unlike the color setters, so assigning the same text still
            // redraws.
            this.UpdateErrorBox(Int32.MaxValue);
        }
    }


    /// <summary>
    /// The text of label.
    /// </summary>

    [LocalizationRequired(true)]
    [CanBeNull]
    [Description("The text of label.")]
    public string LabelText
    {
        get
        {
            // No backing field: the label holds the text, so the default is whatever the resources
            // put on the label, recorded in _defaultLabelText.
            return this.exceptionLabel.Text;
        }
        set
        {
            this.exceptionLabel.Text = value;
        }
    }


    /// <summary>
    /// Indicates whether label is displayed.
    /// </summary>

    [Category(@"Options")]
    [DefaultValue(true)]
    [Description("Indicates whether label is displayed.")]
    public bool ShowErrorsLabel
    {
        get
        {
            return this._showErrorsLabel;
        }
        set
        {
            // The box height is read before the label's visibility changes and written back after
            // it. The setter resizes the whole control by the difference from the panel's current
            // height, so any height the panel gains or loses from the label toggle becomes a
            // change in the control's height.
            int height = this.ErrorsBoxHeight;
            this._showErrorsLabel = value;
            this.exceptionLabel.Visible = value;
            this.ErrorsBoxHeight = height;
        }
    }


    /// <summary>
    /// The background color of message.
    /// </summary>

    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "The publicly-declared members are suppressed intentionally. These are BriviNex.BaseLib.Forms library internal controls, binary incompatible changes are expected in the library.")]
    [Category(@"Options")]
    [DefaultValue(typeof(Color), "Yellow")]
    [Description("The background color of message.")]
    public Color ErrorBackColor
    {
        get
        {
            return this._errorBackColor;
        }
        set
        {
            // Skipping equal values avoids a needless redraw.
            if(this._errorBackColor == value)
            {
                return;
            }
            this._errorBackColor = value;
            this.UpdateErrorBox(Int32.MaxValue);
        }
    }


    /// <summary>
    /// The color of warning.
    /// </summary>

    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "The publicly-declared members are suppressed intentionally. These are BriviNex.BaseLib.Forms library internal controls, binary incompatible changes are expected in the library.")]
    [Category(@"Options")]
    [DefaultValue(typeof(Color), "Control")]
    [Description("The color of warning.")]
    public Color WarningBackColor
    {
        get
        {
            return this._warningBackColor;
        }
        set
        {
            if(this._warningBackColor == value)
            {
                return;
            }
            this._warningBackColor = value;
            this.UpdateErrorBox(Int32.MaxValue);
        }
    }


    /// <summary>
    /// The background color if no error exists.
    /// </summary>

    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable", Justification = "The publicly-declared members are suppressed intentionally. These are BriviNex.BaseLib.Forms library internal controls, binary incompatible changes are expected in the library.")]
    [Category(@"Options")]
    [DefaultValue(typeof(Color), "")]
    [Description("The background color if no error exists.")]
    public Color NoErrorBackColor
    {
        get
        {
            return this._noErrorBackColor;
        }
        set
        {
            if(this._noErrorBackColor == value)
            {
                return;
            }
            this._noErrorBackColor = value;
            this.UpdateErrorBox(Int32.MaxValue);
        }
    }


    /// <summary>
    /// The location of buttons.
    /// </summary>

    [Category(@"Options")]
    [DefaultValue(typeof(BrowseNodesErrorButtonsLocation), "Left")]
    [Description("The location of buttons.")]
    public BrowseNodesErrorButtonsLocation ErrorButtonsLocation
    {
        get
        {
            // Any dock style other than Left is reported as Right.
            return((this.errorButtonPanel.Dock == DockStyle.Left) ? BrowseNodesErrorButtonsLocation.Left : BrowseNodesErrorButtonsLocation.Right);
        }
        set
        {
            this.errorButtonPanel.Dock = ((value == BrowseNodesErrorButtonsLocation.Left) ? DockStyle.Left : DockStyle.Right);
        }
    }


    /// <summary>
    /// Indicates whether clickable link enabled.
    /// </summary>

    [Category(@"Options")]
    [DefaultValue(true)]
    [Description("Indicates whether clickable link enabled.")]
    public bool LinkClickEnabled
    {
        get
        {
            // Backed directly by RichTextBox.DetectUrls, so the text box decides which text
            // becomes a clickable link.
            return this.errorRichTextBox.DetectUrls;
        }
        set
        {
            this.errorRichTextBox.DetectUrls = value;
        }
    }


    /// <summary>
    /// Height of text box.
    /// </summary>

    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport", Justification = "This is an mistake in the analyzer.")]
    [Category(@"Options")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Height of text box.")]
    public int ErrorsBoxHeight
    {
        get
        {
            return this.errorRtfPanel.Height;
        }
        private set
        {
            // A negative value selects the recorded default height. The panel is not sized
            // directly; the control is grown or shrunk by the difference. Example: panel 40, value
            // 60, control 100 tall gives diffHeight 20 and a new control height of 120.
            int height = value >= 0 ? value : this._defaultErrorsBoxHeight;
            int diffHeight = height - this.errorRtfPanel.Height;
            this.Size = new Size(this.Width, this.Height + diffHeight);
        }
    }


    /// <summary>
    /// Adds browse errors.
    /// </summary>

    public void AddBrowseErrors([NotNull] IEnumerable<BrowseErrorMessage> messages)
    {
        // A null or empty sequence changes nothing and does not redraw. A non-empty one is
        // enumerated twice, once by Any and once by AddRange.
        if(messages == null || !messages.Any())
        {
            return;
        }

        this._errorMessages.AddRange(messages);
        this.UpdateErrorBox(Int32.MaxValue);
    }


    /// <summary>
    /// Clear browse errors.
    /// </summary>

    public void ClearBrowseErrors(object sender)
    {
        // A null sender clears every message. Otherwise only messages whose Sender matches the
        // given sender are removed, through the SenderTest predicate.
        if(sender == null)
        {
            this._errorMessages.Clear();
        }
        else
        {
            var senderTest = new SenderTest { Sender = sender };
            this._errorMessages.RemoveAll(senderTest.Test);
        }

        this.UpdateErrorBox(Int32.MaxValue);
    }


    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public void ProcessBrowseErrorsEvent(object sender, BrowseErrorsEventArgs e)
    {
        // e is dereferenced without a check, so callers must pass non-null event args. A non-null
        // but empty collection ends in AddBrowseErrors' early return rather than a clear.
        if(ObjectUtilities.IsNotNull(e.ErrorsCollection))
        {
            this.AddBrowseErrors(e.ErrorsCollection);
        }
        else
        {
            this.ClearBrowseErrors(sender);
        }
    }


    /// <summary>
    /// Designer convention paired with ShouldSerializeSize: Size is written only when it differs
    /// from the size captured at construction.
    /// </summary>
    protected void ResetSize()
    {
        this.Size = this._initialSize;
    }


    protected bool ShouldSerializeSize()
    {
        return this.Size != this._initialSize;
    }


    /// <summary>
    /// Designer convention pairs: the text is serialized only when it differs from its baseline,
    /// and Reset restores that baseline through the public property so the display is updated.
    /// </summary>
    private bool ShouldSerializeNoErrorText()
    {
        return this.NoErrorText != BrowsingResource.NoErrorText;
    }


    private void ResetNoErrorText()
    {
        this.NoErrorText = BrowsingResource.NoErrorText;
    }


    private bool ShouldSerializeLabelText()
    {
        return this.LabelText != this._defaultLabelText;
    }


    private void ResetLabelText()
    {
        this.LabelText = this._defaultLabelText;
    }


    /// <summary>
    /// Each button, menu and link handler in this class only asserts that its arguments are
    /// non-null.
    /// </summary>
    private void previousErrorButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");

    }


    private void nextErrorButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");

    }


    private void showExceptionButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");

    }


    /// <summary>
    /// Precedence: a non-Empty color from a sender implementing IBrowseErrorPresentation wins, then
    /// the level's own color, then the no-error color. Example: a BrowsingException from a plain
    /// sender with ErrorBackColor Yellow gives Yellow. If ErrorBackColor is Empty, it gives
    /// RetrieveNoErrorBackColor. Levels not listed in the switch always get the no-error color.
    /// </summary>
    private Color RetrieveErrorBackColor([CanBeNull] object sender, BrowseErrorLevel level)
    {
        var presentation = sender as IBrowseErrorPresentation;

        if(presentation != null)
        {
            Color backColor = presentation.GetBrowseErrorBackColor(level);
            if(backColor != Color.Empty)
            {
                return backColor;
            }
        }

        switch(level)
        {
            case BrowseErrorLevel.CodeContractViolation:
            case BrowseErrorLevel.BrowsingException:
                if(this._errorBackColor != Color.Empty)
                {
                    return this._errorBackColor;
                }
                break;
            case BrowseErrorLevel.SemanticsDataError:
            case BrowseErrorLevel.PresentationDataError:
                if(this._warningBackColor != Color.Empty)
                {
                    return this._warningBackColor;
                }
                break;
            default:
                break;
        }

        return this.RetrieveNoErrorBackColor();
    }


    /// <summary>
    /// Two-step fallback: an explicitly set NoErrorBackColor, else the rich text box's original
    /// back color.
    /// </summary>
    private Color RetrieveNoErrorBackColor()
    {
        if(this._noErrorBackColor != Color.Empty)
        {
            return this._noErrorBackColor;
        }
        return this._defaultNoErrorBackColor;
    }


    [SecurityCritical]
    private void errorRichTextBox_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");

    }


    private void clearAllMessagesToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");

    }


    private void ClearAllMessagesButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");

    }


    /// <summary>
    /// Code Contracts invariant method; the asserted fields are the collection and the
    /// designer-created controls, which are all assigned during construction.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitlyAttribute]
    private void ObjectInvariant()
    {
        Contract.Invariant(this._errorMessages != null);
        Contract.Invariant(this.errorButtonPanel != null);
        Contract.Invariant(this.showExceptionButton != null);
        Contract.Invariant(this.nextErrorButton != null);
        Contract.Invariant(this.previousErrorButton != null);
        Contract.Invariant(this.exceptionLabel != null);
        Contract.Invariant(this.image10List != null);
        Contract.Invariant(this.errorRtfPanel != null);
        Contract.Invariant(this.errorRichTextBox != null);
        Contract.Invariant(this.richTextBox1 != null);
        Contract.Invariant(this.richTextBoxContextMenuStrip1 != null);
        Contract.Invariant(this.toolStripSeparator1 != null);
        Contract.Invariant(this.clearAllMessagesToolStripMenuItem != null);
        Contract.Invariant(this.clearAllMessagesButton != null);
    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // components owns the image list and the context menu strip, which were created with it as
        // their container.
        if(disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }


    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    [SecuritySafeCritical]
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources =new System.ComponentModel.ComponentResourceManager(typeof(BrowseErrorsControl));
        this.errorButtonPanel = new System.Windows.Forms.Panel();
        this.clearAllMessagesButton = new System.Windows.Forms.Button();
        this.image10List = new System.Windows.Forms.ImageList(this.components);
        this.showExceptionButton = new System.Windows.Forms.Button();
        this.nextErrorButton = new System.Windows.Forms.Button();
        this.previousErrorButton = new System.Windows.Forms.Button();
        this.exceptionLabel = new System.Windows.Forms.Label();
        this.errorRtfPanel = new System.Windows.Forms.Panel();
        this.errorRichTextBox = new System.Windows.Forms.RichTextBox();
        this.richTextBoxContextMenuStrip1 = new BriviNex.BaseLib.Forms.Common.RichTextBoxContextMenuStrip(this.components);
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.clearAllMessagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.richTextBox1 = new System.Windows.Forms.RichTextBox();
        this.errorButtonPanel.SuspendLayout();
        this.errorRtfPanel.SuspendLayout();
        this.richTextBoxContextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // errorButtonPanel
        // 
        this.errorButtonPanel.Controls.Add(this.clearAllMessagesButton);
        this.errorButtonPanel.Controls.Add(this.showExceptionButton);
        this.errorButtonPanel.Controls.Add(this.nextErrorButton);
        this.errorButtonPanel.Controls.Add(this.previousErrorButton);
        resources.ApplyResources(this.errorButtonPanel, "errorButtonPanel");
        this.errorButtonPanel.Name = "errorButtonPanel";
        // 
        // clearAllMessagesButton
        // 
        resources.ApplyResources(this.clearAllMessagesButton, "clearAllMessagesButton");
        this.clearAllMessagesButton.ImageList = this.image10List;
        this.clearAllMessagesButton.Name = "clearAllMessagesButton";
        this.clearAllMessagesButton.UseVisualStyleBackColor = true;
        this.clearAllMessagesButton.Click += new System.EventHandler(this.ClearAllMessagesButton_Click);
        // 
        // image10List
        // 
        this.image10List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image10List.ImageStream")));
        this.image10List.TransparentColor = System.Drawing.Color.Magenta;
        this.image10List.Images.SetKeyName(0, "Delete10");
        this.image10List.Images.SetKeyName(1, "Apply10");
        this.image10List.Images.SetKeyName(2, "Views10");
        this.image10List.Images.SetKeyName(3, "ArrowDown10");
        this.image10List.Images.SetKeyName(4, "ArrowUp10");
        this.image10List.Images.SetKeyName(5, "Revert10");
        this.image10List.Images.SetKeyName(6, "Dot3_10.bmp");
        this.image10List.Images.SetKeyName(7, "Clear10");
        // 
        // showExceptionButton
        // 
        resources.ApplyResources(this.showExceptionButton, "showExceptionButton");
        this.showExceptionButton.ImageList = this.image10List;
        this.showExceptionButton.Name = "showExceptionButton";
        this.showExceptionButton.UseVisualStyleBackColor = true;
        this.showExceptionButton.Click += new System.EventHandler(this.showExceptionButton_Click);
        // 
        // nextErrorButton
        // 
        resources.ApplyResources(this.nextErrorButton, "nextErrorButton");
        this.nextErrorButton.ImageList = this.image10List;
        this.nextErrorButton.Name = "nextErrorButton";
        this.nextErrorButton.UseVisualStyleBackColor = true;
        this.nextErrorButton.Click += new System.EventHandler(this.nextErrorButton_Click);
        // 
        // previousErrorButton
        // 
        resources.ApplyResources(this.previousErrorButton, "previousErrorButton");
        this.previousErrorButton.ImageList = this.image10List;
        this.previousErrorButton.Name = "previousErrorButton";
        this.previousErrorButton.UseVisualStyleBackColor = true;
        this.previousErrorButton.Click += new System.EventHandler(this.previousErrorButton_Click);
        // 
        // exceptionLabel
        // 
        resources.ApplyResources(this.exceptionLabel, "exceptionLabel");
        this.exceptionLabel.Name = "exceptionLabel";
        // 
        // errorRtfPanel
        // 
        this.errorRtfPanel.BackColor = System.Drawing.SystemColors.ControlDark;
        this.errorRtfPanel.Controls.Add(this.errorRichTextBox);
        this.errorRtfPanel.Controls.Add(this.richTextBox1);
        resources.ApplyResources(this.errorRtfPanel, "errorRtfPanel");
        this.errorRtfPanel.Name = "errorRtfPanel";
        // 
        // errorRichTextBox
        // 
        this.errorRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.errorRichTextBox.ContextMenuStrip = this.richTextBoxContextMenuStrip1;
        resources.ApplyResources(this.errorRichTextBox, "errorRichTextBox");
        this.errorRichTextBox.Name = "errorRichTextBox";
        this.errorRichTextBox.ReadOnly = true;
        this.errorRichTextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.errorRichTextBox_LinkClicked);
        // 
        // richTextBoxContextMenuStrip1
        // 
        this.richTextBoxContextMenuStrip1.HostingContainerControl = this;
        this.richTextBoxContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.clearAllMessagesToolStripMenuItem});
        this.richTextBoxContextMenuStrip1.Name = "richTextBoxContextMenuStrip1";
        this.richTextBoxContextMenuStrip1.ShowCutItem = false;
        this.richTextBoxContextMenuStrip1.ShowDeleteItem = false;
        this.richTextBoxContextMenuStrip1.ShowPasteItem = false;
        resources.ApplyResources(this.richTextBoxContextMenuStrip1, "richTextBoxContextMenuStrip1");
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
        // 
        // clearAllMessagesToolStripMenuItem
        // 
        this.clearAllMessagesToolStripMenuItem.Name = "clearAllMessagesToolStripMenuItem";
        resources.ApplyResources(this.clearAllMessagesToolStripMenuItem, "clearAllMessagesToolStripMenuItem");
        this.clearAllMessagesToolStripMenuItem.Click += new System.EventHandler(this.clearAllMessagesToolStripMenuItem_Click);
        // 
        // richTextBox1
        // 
        this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.richTextBox1, "richTextBox1");
        this.richTextBox1.Name = "richTextBox1";
        this.richTextBox1.ReadOnly = true;
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.errorRtfPanel);
        this.Controls.Add(this.errorButtonPanel);
        this.Controls.Add(this.exceptionLabel);
        this.Name = "BrowseErrorsControl";
        this.errorButtonPanel.ResumeLayout(false);
        this.errorRtfPanel.ResumeLayout(false);
        this.richTextBoxContextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }


    /// <summary>
    /// Assigned in InitializeComponent; Dispose still checks it for null.
    /// </summary>
    [CanBeNull]
    private IContainer components;

    [NotNull]
    private Panel errorButtonPanel;
    [NotNull]
    private Button showExceptionButton;
    [NotNull]
    private Button nextErrorButton;
    [NotNull]
    private Button previousErrorButton;
    [NotNull]
    private Label exceptionLabel;
    [NotNull]
    private ImageList image10List;
    [NotNull]
    private Panel errorRtfPanel;
    [NotNull]
    private RichTextBox errorRichTextBox;
    /// <summary>
    /// A second borderless, read-only rich text box placed in errorRtfPanel next to
    /// errorRichTextBox.
    /// </summary>
    [NotNull]
    private RichTextBox richTextBox1;
    [NotNull]
    private RichTextBoxContextMenuStrip richTextBoxContextMenuStrip1;
    [NotNull]
    private ToolStripSeparator toolStripSeparator1;
    [NotNull]
    private ToolStripMenuItem clearAllMessagesToolStripMenuItem;
    [NotNull]
    private Button clearAllMessagesButton;

    /// <summary>
    /// Captures a sender so that its Test method can be passed as a removal predicate to the
    /// message collection.
    /// </summary>
    private class SenderTest
    {
        /// <summary>
        /// Gets or sets the sender.
        /// </summary>

        [CanBeNull]
        public object Sender
        {
            // The getter is private, so only Test reads the captured sender.
            private get;
            set;
        }

        /// <summary>
        /// Tests an error message w.r.t. sender specified.
        /// </summary>
        /// <param name="errorMessage">Any object that my be an error message or not an error message.</param>
        /// <returns>True if error message, is an error message and the sender equals the sender is stored in <see cref="Sender"/>.</returns>
        public bool Test([CanBeNull] object errorMessage)
        {
            // Objects that are not BrowseErrorMessage never match and are kept.
            BrowseErrorMessage message = errorMessage as BrowseErrorMessage;
            if(message == null)
            {
                return(false);
            }
            // Compared with ==, so a message matches only when its Sender compares equal to the
            // captured sender under that operator.
            return(message.Sender == this.Sender);
        }
    }
}


/// <summary>
/// Browse nodes exception class.
/// </summary>

[Serializable]
[SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "This is a private exception class.")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "This is react in the .NET framework interoperability handling.")]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class BrowseNodesException : Exception
{
    /// <summary>
    /// Constructor.
    /// </summary>

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
    public BrowseNodesException([NotNull] BrowseErrorMessage browseErrorMessage)
        : base(browseErrorMessage.Message, browseErrorMessage.Exception)
    {
        // The message text and inner exception are taken from the error message in the base
        // constructor call.
        ContractUtils.RequiresNotNull(browseErrorMessage, "browseErrorMessage");
    }

    /// <summary>
    /// Leaves the message and inner exception at the Exception defaults.
    /// </summary>
    public BrowseNodesException()
    {
    }

    public BrowseNodesException(
        [NotNull, LocalizationRequired] string message)
        : base(message)
    {
        ContractUtils.RequiresNotNull(message, "message");
    }

    public BrowseNodesException(
        [NotNull, LocalizationRequired] string message,
        [CanBeNull] Exception innerException)
        : base(message, innerException)
    {
        ContractUtils.RequiresNotNull(message, "message");
    }

    /// <summary>
    /// Serialization constructor used by the runtime when a [Serializable] exception is
    /// deserialized.
    /// </summary>
    protected BrowseNodesException(
        [NotNull] System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
    }
}

}
