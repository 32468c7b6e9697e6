/*
 * Collects browse error messages in a list, shows one of them at a time in a read-only rich text
 * box and lets the user step through them, clear them or open them all as exceptions. Messages
 * arrive through AddBrowseErrors, ClearBrowseErrors or ProcessBrowseErrorsEvent, and every change,
 * like every button press, ends in UpdateErrorBox. That method clamps the shared _errorIndex, then
 * refreshes the text, the background color and which buttons are enabled. The background color is
 * taken first from a sender that implements IBrowseErrorPresentation, then from the color set for
 * the message level, then from the no-error color. The constructor records default colors, heights
 * and label text after InitializeComponent; the reset and serialize helpers and the height logic
 * rely on those values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    ///   Handles browsing errors, displays messages and button to navigate among error nodes.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [BriviNex.BaseLib.Annotations.Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseErrorsControl : UserControl, IBrowseErrorsConsumer
    {
        /// <summary>
        /// Back color of the rich text box as loaded by InitializeComponent;
        /// RetrieveNoErrorBackColor falls back to it when NoErrorBackColor is Color.Empty.
        /// </summary>
        private readonly Color _defaultNoErrorBackColor;
        /// <summary>
        /// Initial height of the text panel; the ErrorsBoxHeight setter uses it when it is given a
        /// negative value.
        /// </summary>
        private readonly int _defaultErrorsBoxHeight;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [LocalizationRequired]
        [CanBeNull]
        private string _noErrorText = BrowsingResource.NoErrorText;

        [NotNull]
        private readonly BrowseErrorCollection _errorMessages = new BrowseErrorCollection();

        /// <summary>
        /// -2 means UpdateErrorBox has not run yet, -1 means there are no messages, and any other
        /// value is the position of the shown message in _errorMessages.
        /// </summary>
        private int _errorIndex = -2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color _errorBackColor = Color.Yellow;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color _warningBackColor = SystemColors.Control;

        /// <summary>
        /// Color.Empty here means "use _defaultNoErrorBackColor".
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color _noErrorBackColor = Color.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showErrorsLabel = true;

        /// <summary>
        /// Label text as loaded from resources; ShouldSerializeLabelText and ResetLabelText compare
        /// against it.
        /// </summary>
        [CanBeNull]
        private readonly string _defaultLabelText;

        /// <summary>
        ///   Initializes a new instance of the <see cref = "BrowseErrorsControl" /> class.
        /// </summary>
        public BrowseErrorsControl()
        {
            // Must run first, because the following lines read values from the child controls that
            // it creates.
            InitializeComponent();

            _defaultNoErrorBackColor = errorRichTextBox.BackColor;
            _defaultErrorsBoxHeight = errorRtfPanel.Height;
            _defaultLabelText = LabelText;
            // Sets the dock explicitly, so it replaces whatever dock the resources applied to the
            // button panel.
            ErrorButtonsLocation = BrowseNodesErrorButtonsLocation.Left;
            LinkClickEnabled = true;
        }


        /// <summary>
        ///   Specifies the text to be displayed if no error exists.
        /// </summary>
        [LocalizationRequired(true)]
        [Description("Text is displayed if no error exists.")]
        [CanBeNull]
        public string NoErrorText
        {
            get { return _noErrorText; }
            set
            {
                _noErrorText = value;
                UpdateErrorBox();
            }
        }

        /// <summary>
        ///   Specifies the text to be displayed in the label.
        /// </summary>
        [Description("The text of label.")]
        [LocalizationRequired(true)]
        [CanBeNull]
        public string LabelText
        {
            get { return exceptionLabel.Text; }
            set { exceptionLabel.Text = value; }
        }

        /// <summary>
        ///   Indicates whether label is displayed.
        /// </summary>
        [DefaultValue(true)]
        [Category("Options")]
        [Description("Indicates whether label is displayed.")]
        public bool ShowErrorsLabel
        {
            get { return _showErrorsLabel; }
            set
            {
                // The height is read before the label visibility changes and then assigned again,
                // so the control is resized to keep the text panel's height. For example, if
                // hiding the label makes the panel grow from 40 to 55, the setter shrinks the
                // control by 15.
                int height = ErrorsBoxHeight;
                _showErrorsLabel = value;
                exceptionLabel.Visible = value;
                ErrorsBoxHeight = height;
            }
        }


        /// <summary>
        ///   Specifies the background color of message.
        /// </summary>
        [Category("Options")]
        [Description("The background color of message.")]
        [DefaultValue(typeof(Color), "Yellow")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Color ErrorBackColor
        {
            get { return _errorBackColor; }
            set
            {
                // Equal values return early, so no redundant redraw of the error box happens.
                if (_errorBackColor == value)
                    return;
                _errorBackColor = value;
                UpdateErrorBox();
            }
        }

        /// <summary>
        ///   Specifies the warning color.
        /// </summary>
        [Category("Options")]
        [Description("The color of warning.")]
        [DefaultValue(typeof(Color), "Control")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Color WarningBackColor
        {
            get { return _warningBackColor; }
            set
            {
                if (_warningBackColor == value)
                    return;
                _warningBackColor = value;
                UpdateErrorBox();
            }
        }


        /// <summary>
        ///   Specifies the background color if no error exists.
        /// </summary>
        [Category("Options")]
        [Description("The background color if no error exists.")]
        [DefaultValue(typeof(Color), "")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Color NoErrorBackColor
        {
            get { return _noErrorBackColor; }
            set
            {
                if (_noErrorBackColor == value)
                    return;
                _noErrorBackColor = value;
                UpdateErrorBox();
            }
        }

        /// <summary>
        ///   Specifies the location of buttons.
        /// </summary>
        [Category("Options")]
        [Description("The location of buttons.")]
        [DefaultValue(typeof(BrowseNodesErrorButtonsLocation), "Left")]
        public BrowseNodesErrorButtonsLocation ErrorButtonsLocation
        {
            get
            {
                // Any dock style other than Left reports as Right.
                return errorButtonPanel.Dock == DockStyle.Left
                    ? BrowseNodesErrorButtonsLocation.Left
                    : BrowseNodesErrorButtonsLocation.Right;
            }
            set
            {
                errorButtonPanel.Dock = (value == BrowseNodesErrorButtonsLocation.Left)
                    ? DockStyle.Left
                    : DockStyle.Right;
            }
        }

        /// <summary>
        ///   Indicates whether clickable link enabled.
        /// </summary>
        [Category("Options")]
        [Description("Indicates whether clickable link enabled.")]
        [DefaultValue(true)]
        public bool LinkClickEnabled
        {
            get { return errorRichTextBox.DetectUrls; }
            set { errorRichTextBox.DetectUrls = value; }
        }

        /// <summary>
        ///   Height of text box.
        /// </summary>
        [Category("Options")]
        [Description("Height of text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public int ErrorsBoxHeight
        {
            get { return errorRtfPanel.Height; }
            private set
            {
                // A negative value restores the initial height. Only the whole control is resized,
                // by the difference: a panel of 50 and a value of 80 make the control 30 taller.
                int newheight = ((value >= 0)
                    ? value
                    : _defaultErrorsBoxHeight);
                int offset = (newheight - errorRtfPanel.Height);
                Size = new Size(Width, Height + offset);
            }
        }

        /// <summary>
        ///   Adds the specified user messages and displays them.
        /// </summary>
        /// <param name = "messages">A <see cref = "BrowseErrorMessage"/> object specifying the user messages.</param>
        public void AddBrowseErrors(IEnumerable<BrowseErrorMessage> messages)
        {
            // A null or empty sequence changes nothing and skips the refresh. A non-empty sequence
            // is enumerated twice, once by Count() and once by AddRange.
            if ((messages == null) || (messages.Count() == 0))
                return;
            _errorMessages.AddRange(messages);
            // With the default index of int.MaxValue, the refresh jumps to the last message, which
            // is the newest one added.
            UpdateErrorBox();
        }

        /// <summary>
        ///   Clears the list of user messages.
        /// </summary>
        /// <param name="sender">
        ///   Specifies the sender whose messages will be removed. If this argument is a <see langword="null" />
        ///   reference, (<see langword="Nothing" /> in Visual Basic),
        ///   all messages included in the messages container will be removed.
        /// </param>
        public void ClearBrowseErrors(object sender)
        {
            if (sender == null)
            {
                _errorMessages.Clear();
            }
            else
            {
                // Keeps every message from other senders; the match is done by SenderTest.Test.
                SenderTest senderTest = new SenderTest {Sender = sender};
                _errorMessages.RemoveAll(senderTest.Test);
            }
            UpdateErrorBox();
        }

        /// <summary>
        ///   Method that can be referenced by the event containing the user error messages.
        /// </summary>
        /// <param name = "sender">Event sender.</param>
        /// <param name = "e">Event arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public void ProcessBrowseErrorsEvent(object sender, BrowseErrorsEventArgs e)
        {
            // A null ErrorsCollection clears only this sender's messages. An empty but non-null
            // collection adds nothing and clears nothing.
            Contract.Requires<ArgumentNullException>(e != null, "e");
            if (e.ErrorsCollection != null)
                AddBrowseErrors(e.ErrorsCollection);
            else
                ClearBrowseErrors(sender);
        }


        /// <summary>
        /// ShouldSerializeNoErrorText and ResetNoErrorText follow the designer's
        /// ShouldSerialize/Reset naming pattern for the NoErrorText property, so a text equal to
        /// the resource default is not written to designer code.
        /// </summary>
        private bool ShouldSerializeNoErrorText()
        {
            return NoErrorText != BrowsingResource.NoErrorText;
        }

        private void ResetNoErrorText()
        {
            NoErrorText = BrowsingResource.NoErrorText;
        }

        /// <summary>
        /// Same designer pattern for LabelText, compared with the text captured in the constructor.
        /// </summary>
        private bool ShouldSerializeLabelText()
        {
            return (LabelText != _defaultLabelText);
        }

        private void ResetLabelText()
        {
            LabelText = _defaultLabelText;
        }


        /// <summary>
        ///   Displays error message according to current state.
        /// </summary>
        private void UpdateErrorBox(int newIndex = int.MaxValue)
        {
            // In the designer the box keeps its designed content and its buttons stay as they are.
            if (DesignMode)
            {
                return;
            }

            // internal status
            bool firstMessage = _errorIndex == -2;
            // The old state is read before _errorIndex is overwritten; the -2 marker counts as "no
            // message".
            bool hasMessageOld = _errorIndex >= 0;
            bool hasMessageNew = _errorMessages.Count > 0;

            // select new index
            if ((newIndex >= _errorMessages.Count) || (hasMessageNew && (newIndex < 0)))
            {
                newIndex = _errorMessages.Count - 1;
            }

            _errorIndex = newIndex;

            // update controls
            if ((hasMessageOld != hasMessageNew) || firstMessage || !hasMessageNew)
            {
                if (hasMessageNew)
                {
                    errorRichTextBox.Enabled = true;
                }
                else
                {
                    errorRichTextBox.UpdateText(_noErrorText);
                    errorRichTextBox.BackColor = RetrieveNoErrorBackColor();
                }
            }

            if (hasMessageNew)
            {
                BrowseErrorMessage message = _errorMessages[newIndex];
                errorRichTextBox.UpdateText(message.Message);
                // A resolved color of Color.Empty leaves the current back color unchanged.
                Color backColor = RetrieveErrorBackColor(message.Sender, message.Level);
                if (backColor != Color.Empty)
                {
                    errorRichTextBox.BackColor = backColor;
                }
            }

            // With no messages the index is -1, so both navigation buttons end up disabled (-1 > 0
            // and -1 < -1 are both false).
            previousErrorButton.Enabled = newIndex > 0;
            nextErrorButton.Enabled = newIndex < _errorMessages.Count - 1;
            showExceptionButton.Enabled = hasMessageNew;
            clearAllMessagesToolStripMenuItem.Enabled = hasMessageNew;
            clearAllMessagesButton.Enabled = hasMessageNew;
        }


        private void previousErrorButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            UpdateErrorBox(_errorIndex - 1);
        }

        private void nextErrorButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            UpdateErrorBox(_errorIndex + 1);
        }

        private void showExceptionButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Every message becomes one exception, in list order, so _errorIndex passed to
            // ExceptionBox.Show points at the message currently shown. Messages without their own
            // exception are wrapped in a BrowseNodesException.
            if (_errorMessages.Count > 0)
            {
                List<Exception> exceptions = new List<Exception>();
                foreach (BrowseErrorMessage message in _errorMessages)
                {
                    exceptions.Add(message.Exception ?? new BrowseNodesException(message));
                }
                ExceptionBox.Show(exceptions, _errorIndex);
            }
        }


        private Color RetrieveErrorBackColor([CanBeNull] object sender, BrowseErrorLevel level)
        {
            // The sender's own color wins, unless it returns Color.Empty.
            IBrowseErrorPresentation presentationSender = sender as IBrowseErrorPresentation;
            if (presentationSender != null)
            {
                Color backColor = presentationSender.GetBrowseErrorBackColor(level);
                if (backColor != Color.Empty)
                {
                    return backColor;
                }
            }

            // Contract violations and browsing exceptions use the error color, the two data error
            // levels use the warning color, and any other level, or an empty color, falls through
            // to the no-error color.
            switch (level)
            {
                case BrowseErrorLevel.CodeContractViolation:
                case BrowseErrorLevel.BrowsingException:
                    if (_errorBackColor != Color.Empty)
                    {
                        return _errorBackColor;
                    }
                    break;

                case BrowseErrorLevel.SemanticsDataError:
                case BrowseErrorLevel.PresentationDataError:
                    if (_warningBackColor != Color.Empty)
                    {
                        return _warningBackColor;
                    }
                    break;
            }

            return RetrieveNoErrorBackColor();
        }


        /// <summary>
        /// An explicit NoErrorBackColor wins; otherwise the back color captured at construction is
        /// used.
        /// </summary>
        private Color RetrieveNoErrorBackColor()
        {
            if (_noErrorBackColor != Color.Empty)
            {
                return _noErrorBackColor;
            }

            return _defaultNoErrorBackColor;
        }


        [SecurityCritical]
        private void errorRichTextBox_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            // Links are opened only while LinkClickEnabled is true. The same property drives
            // DetectUrls, so it also controls whether links are detected at all. Process.Start
            // hands the link text to the system to open.
            if (e.LinkText == null)
                return;

            if (LinkClickEnabled)
            {
                Process.Start(e.LinkText);
            }
        }


        private void clearAllMessagesToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // A null sender clears every message; the toolbar button below does the same.
            ClearBrowseErrors(null);
        }

        private void ClearAllMessagesButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ClearBrowseErrors(null);
        }


        /// <summary>
        ///   Releases the unmanaged resources used by the <see cref = "T:System.Windows.Forms.UserControl" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name = "disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the image list and the context menu, so disposing it releases them
            // together with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        [SecuritySafeCritical]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseErrorsControl));
            this.errorButtonPanel = new System.Windows.Forms.Panel();
            this.clearAllMessagesButton = new System.Windows.Forms.Button();
            this.image10List = new System.Windows.Forms.ImageList(this.components);
            this.showExceptionButton = new System.Windows.Forms.Button();
            this.nextErrorButton = new System.Windows.Forms.Button();
            this.previousErrorButton = new System.Windows.Forms.Button();
            this.exceptionLabel = new System.Windows.Forms.Label();
            this.errorRtfPanel = new System.Windows.Forms.Panel();
            this.errorRichTextBox = new System.Windows.Forms.RichTextBox();
            this.richTextBoxContextMenuStrip1 = new BriviNex.BaseLib.Forms.Browsing.RichTextBoxContextMenuStrip(this.components);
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
            resources.ApplyResources(this.errorButtonPanel, "errorButtonPanel");
            this.errorButtonPanel.Controls.Add(this.clearAllMessagesButton);
            this.errorButtonPanel.Controls.Add(this.showExceptionButton);
            this.errorButtonPanel.Controls.Add(this.nextErrorButton);
            this.errorButtonPanel.Controls.Add(this.previousErrorButton);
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
            resources.ApplyResources(this.errorRtfPanel, "errorRtfPanel");
            this.errorRtfPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.errorRtfPanel.Controls.Add(this.errorRichTextBox);
            this.errorRtfPanel.Controls.Add(this.richTextBox1);
            this.errorRtfPanel.Name = "errorRtfPanel";
            // 
            // errorRichTextBox
            // 
            resources.ApplyResources(this.errorRichTextBox, "errorRichTextBox");
            this.errorRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.errorRichTextBox.ContextMenuStrip = this.richTextBoxContextMenuStrip1;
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
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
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

        #endregion

        #region Nested type: SenderTest

        /// <summary>
        /// Captures a sender so that RemoveAll can test each message against it.
        /// </summary>
        private class SenderTest
        {
            [CanBeNull]
            public object Sender { private get; set; }

            public bool Test([CanBeNull] object errorMessage)
            {
                BrowseErrorMessage message = errorMessage as BrowseErrorMessage;
                // Items that are not BrowseErrorMessage instances never match, so RemoveAll keeps
                // them.
                if (message == null)
                    return false;
                // == on object operands compares references, so a different object that is equal
                // in value does not match.
                return message.Sender == Sender;
            }
        }

        #endregion

        [CanBeNull]
        private System.ComponentModel.IContainer components;


        [NotNull] private System.Windows.Forms.Panel errorButtonPanel;
        [NotNull] private System.Windows.Forms.Button showExceptionButton;
        [NotNull] private System.Windows.Forms.Button nextErrorButton;
        [NotNull] private System.Windows.Forms.Button previousErrorButton;
        [NotNull] private System.Windows.Forms.Label exceptionLabel;
        [NotNull] private System.Windows.Forms.ImageList image10List;
        [NotNull] private System.Windows.Forms.Panel errorRtfPanel;
        [NotNull] private System.Windows.Forms.RichTextBox errorRichTextBox;
        [NotNull] private System.Windows.Forms.RichTextBox richTextBox1;
        /// <summary>
        /// Cut, delete and paste items are hidden; the separator and the clear-all item are
        /// appended after the menu's remaining items.
        /// </summary>
        [NotNull] private RichTextBoxContextMenuStrip richTextBoxContextMenuStrip1;
        [NotNull] private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        [NotNull] private System.Windows.Forms.ToolStripMenuItem clearAllMessagesToolStripMenuItem;
        [NotNull] private System.Windows.Forms.Button clearAllMessagesButton;
    }
}
