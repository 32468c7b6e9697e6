/*
 * Collects browse error messages in a list and shows one of them at a time in a read-only rich
 * text box, with buttons to step between messages, open them all as exceptions, and clear them.
 * Messages arrive through AddBrowseErrors and ClearBrowseErrors, or through
 * ProcessBrowseErrorsEvent, which chooses between those two. Those calls, and the setters for the
 * colors and the no-error text, end in UpdateErrorBox. UpdateErrorBox rewrites the text, the
 * background and the enabled state of the buttons. The shared _errorIndex is -2 before the first
 * refresh, -1 while the list is empty, and otherwise the position of the shown message. The
 * background comes first from a sender that implements IBrowseErrorPresentation, then from the
 * control's color for the level, then from the no-error color.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Internal;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// A control that collects errors reported during browsing
    /// and displays them in an uniform way.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    [Designable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "OK in UI controls.")]
    [DisplayName("Browse Errors Control")]
    internal class BrowseErrorsControl : UserControl, IBrowseErrorsConsumer
    {
        /// <summary>
        /// Specifies the default color of the error text box.
        /// </summary>
        private readonly Color _defaultNoErrorBackColor;
        /// <summary>
        /// The default error box height.
        /// </summary>
        private readonly int _defaultErrorsBoxHeight;
        /// <summary>
        /// The text of label.
        /// </summary>
        [CanBeNull]
        private readonly string _defaultLabelText;
        /// <summary>
        /// The size of <see cref="BrowseErrorsControl">instance</see>.
        /// </summary>
        private readonly Size _initialSize;

        #region Designer fields

        /// <summary>
        /// Created in InitializeComponent and passed to the image list and the context menu strip
        /// when they are built; Dispose disposes it only when disposing is true.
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
        /// Sits in errorRtfPanel beside errorRichTextBox but is made invisible by the constructor,
        /// so errorRichTextBox is the only text box the user sees.
        /// </summary>
        [NotNull]
        private RichTextBox richTextBox1;
        /// <summary>
        /// Context menu of errorRichTextBox, with the cut, delete and paste items turned off and a
        /// separator and the clear-all item appended.
        /// </summary>
        [NotNull]
        private RichTextBoxContextMenuStrip richTextBoxContextMenuStrip1;
        [NotNull]
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Enabled by UpdateErrorBox only while messages exist; a click clears every message
        /// regardless of sender.
        /// </summary>
        [NotNull]
        private ToolStripMenuItem clearAllMessagesToolStripMenuItem;
        [NotNull]
        private Button clearAllMessagesButton;

        #endregion

        /// <summary>
        /// Text is displayed if no error exist.
        /// </summary>
        [LocalizationRequired(true)]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _noErrorText = BrowsingResource.NoErrorText;

        /// <summary>
        /// Background color if <b>Error</b> level exists.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color _errorBackColor = Color.Yellow;

        /// <summary>
        /// Background color if <b>Warning</b> level exists.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color _warningBackColor = SystemColors.Control;

        /// <summary>
        /// Background color if no error exists.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Color _noErrorBackColor = Color.Empty;

        /// <summary>
        /// Indicates whether label is displayed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showErrorsLabel = true;

        /// <summary>
        /// The error messages.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly BrowseErrorCollection _errorMessages = new BrowseErrorCollection();

        /// <summary>
        /// The error index.
        /// </summary>
        private int _errorIndex = -2;

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseErrorsControl"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK.")]
        public BrowseErrorsControl()
        {
            // Must run first: it creates every child control that the following lines change, and
            // the defaults captured below read from those controls.
            InitializeComponent();
            // The layout that the designer resources would set (the resource table holds only texts).
            errorRtfPanel.Dock = DockStyle.Fill;
            errorRtfPanel.BorderStyle = BorderStyle.FixedSingle;
            // The text box fills errorRtfPanel, which itself fills whatever the docked label and
            // button panel leave over.
            errorRichTextBox.Dock = DockStyle.Fill;
            errorRichTextBox.BorderStyle = BorderStyle.None;
            // Text is only ever replaced by UpdateErrorBox, so the user can select and copy it but
            // cannot edit it.
            errorRichTextBox.ReadOnly = true;
            richTextBox1.Visible = false;
            exceptionLabel.Dock = DockStyle.Top;
            exceptionLabel.AutoSize = true;
            errorButtonPanel.Dock = DockStyle.Right;
            errorButtonPanel.Width = 80;
            // The array order fixes the stacking order: previous, next, show exception, clear all.
            var errorButtons = new[] { previousErrorButton, nextErrorButton, showExceptionButton, clearAllMessagesButton };
            for (int index = 0; index < errorButtons.Length; index++)
            {
                errorButtons[index].Size = new System.Drawing.Size(74, 23);
                // Buttons are 23 px tall on a 26 px pitch, giving tops of 3, 29, 55 and 81 with 3
                // px gaps; a width of 74 at x = 3 leaves 3 px on each side of the 80 px panel.
                errorButtons[index].Location = new System.Drawing.Point(3, 3 + index * 26);
            }

            // These four values are captured after the layout above and act as baselines for
            // ResetSize, ShouldSerializeSize, RetrieveNoErrorBackColor, a negative ErrorsBoxHeight
            // and the label-text serialization methods.
            _initialSize = Size;
            _defaultNoErrorBackColor = errorRichTextBox.BackColor;
            _defaultErrorsBoxHeight = errorRtfPanel.Height;
            _defaultLabelText = LabelText;

            // Replaces the right dock set just above, so a new control starts with its buttons on
            // the left, matching the property's DefaultValue.
            ErrorButtonsLocation = BrowseNodesErrorButtonsLocation.Left;
            // Turns on URL detection in the text box so that links in messages raise LinkClicked,
            // matching the DefaultValue of true.
            LinkClickEnabled = true;
        }

        /// <summary>
        /// Gets and sets text is displayed if no error exist.
        /// </summary>
        [LocalizationRequired(true)]
        [CanBeNull]
        [Description("Text is displayed if no error exists.")]
        [DisplayName("No Error Text")]
        public string NoErrorText
        {
            get => _noErrorText;
            set
            {
                _noErrorText = value;
                // There is no equality check, so every assignment refreshes; while the list is
                // empty, the new text appears at once.
                UpdateErrorBox();
            }
        }

        /// <summary>
        /// Gets and sets the text of label.
        /// </summary>
        [LocalizationRequired(true)]
        [CanBeNull]
        [Description("The text of label.")]
        [DisplayName("Label Text")]
        public string LabelText
        {
            // Held only by the label; ShouldSerializeLabelText and ResetLabelText compare against
            // the text captured in the constructor.
            get => exceptionLabel.Text;
            set => exceptionLabel.Text = value;
        }

        /// <summary>
        /// Gets and sets a value indicating whether label is displayed.
        /// </summary>
        [Category("Options")]
        [DefaultValue(true)]
        [Description("Indicates whether label is displayed.")]
        [DisplayName("Show Errors Label")]
        public bool ShowErrorsLabel
        {
            get => _showErrorsLabel;
            set
            {
                // Showing or hiding the label changes the space the filling panel gets. Reapplying
                // the old height through ErrorsBoxHeight resizes the whole control so that the
                // text box keeps its height. For example, if hiding a 13 px label lets the panel
                // grow from 60 to 73, delta becomes -13 and the control shrinks by 13.
                int height = ErrorsBoxHeight;
                _showErrorsLabel = value;
                exceptionLabel.Visible = value;
                ErrorsBoxHeight = height;
            }
        }

        /// <summary>
        /// Gets and sets the background color if <b>Error</b> level exists..
        /// </summary>
        [Category("Options")]
        [DefaultValue(typeof(Color), "Yellow")]
        [Description("The background color of message.")]
        [DisplayName("Error Back Color")]
        public Color ErrorBackColor
        {
            get => _errorBackColor;
            set
            {
                // Skips the refresh when the color is unchanged; the other two color setters do
                // the same.
                if (_errorBackColor == value)
                    return;
                _errorBackColor = value;
                UpdateErrorBox();
            }
        }

        /// <summary>
        /// Gets and sets the background color if <b>Warning</b> level exists.
        /// </summary>
        [Category("Options")]
        [DefaultValue(typeof(Color), "Control")]
        [Description("The color of warning.")]
        [DisplayName("Warning Back Color")]
        public Color WarningBackColor
        {
            get => _warningBackColor;
            set
            {
                if (_warningBackColor == value)
                    return;
                _warningBackColor = value;
                UpdateErrorBox();
            }
        }
        /// <summary>
        /// Gets and sets the background color if no error exists.
        /// </summary>
        [Category("Options")]
        [DefaultValue(typeof(Color), "")]
        [Description("The background color if no error exists.")]
        [DisplayName("No Error Back Color")]
        public Color NoErrorBackColor
        {
            get => _noErrorBackColor;
            set
            {
                // Color.Empty is the default here and means the text box's own color captured at
                // construction, as resolved by RetrieveNoErrorBackColor.
                if (_noErrorBackColor == value)
                    return;
                _noErrorBackColor = value;
                UpdateErrorBox();
            }
        }

        /// <summary>
        /// Gets and sets the value indicates the location where the <see name="BrowseErrorsControl">errors buttons</see> is located.
        /// </summary>
        [Category("Options")]
        [DefaultValue(typeof(BrowseNodesErrorButtonsLocation), "Left")]
        [Description("The location of buttons.")]
        [DisplayName("Error Buttons Location")]
        public BrowseNodesErrorButtonsLocation ErrorButtonsLocation
        {
            // Any dock style other than Left, including Fill or None, is reported as Right.
            get => errorButtonPanel.Dock == DockStyle.Left ?
                BrowseNodesErrorButtonsLocation.Left :
                BrowseNodesErrorButtonsLocation.Right;
            set => errorButtonPanel.Dock = (value == BrowseNodesErrorButtonsLocation.Left)
                ? DockStyle.Left : DockStyle.Right;
        }

        /// <summary>
        /// Gets and sets a value indicating whether clickable link is enabled.
        /// </summary>
        [Category("Options")]
        [DefaultValue(true)]
        [Description("Indicates whether clickable link enabled.")]
        [DisplayName("Link Click Enabled")]
        public bool LinkClickEnabled
        {
            // The LinkClicked handler checks this flag again before opening anything.
            get => errorRichTextBox.DetectUrls;
            set => errorRichTextBox.DetectUrls = value;
        }

        /// <summary>
        /// Gets and sets height of text box.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Options")]
        [Description("Height of text box.")]
        [DisplayName("Errors Box Height")]
        public int ErrorsBoxHeight
        {
            // Reports the panel's actual height, which is the control height minus whatever the
            // label and layout take.
            get => errorRtfPanel.Height;
            private set
            {
                // A negative value restores the height captured in the constructor. Because the
                // panel fills, growing the whole control by delta grows the panel by the same
                // amount; for example, a 60 px panel asked for 100 gives delta 40.
                int delta = (value < 0 ? _defaultErrorsBoxHeight : value) - errorRtfPanel.Height;
                Size = new Size(Width, Height + delta);

                // Don't compress buttons too much
                if (Height >= 52)
                {
                    // A quarter of the control height, so all four buttons fit in a single column;
                    // at Height 80 each button is capped at 20 px.
                    int maxHeight = Height / 4;
                    // Stays -1 until some button is shrunk. From then on, every later button in
                    // the array is moved up to start at the previous button's bottom, so they
                    // stack with no gaps in this array's order.
                    int nextPosition = -1;
                    Button[] buttons = new[] { previousErrorButton, showExceptionButton,
                        nextErrorButton, clearAllMessagesButton };
                    foreach (Button button in buttons)
                    {
                        if (nextPosition > 0)
                        {
                            button.Top = nextPosition;
                            nextPosition = button.Bottom;
                        }
                        if (button.Height > maxHeight)
                        {
                            button.Height = maxHeight;
                            nextPosition = button.Bottom;
                        }
                    }
                }
            }
        }

        #region IBrowseErrorsConsumer Members

        /// <summary>
        /// Adds browse errors to the control.
        /// </summary>
        /// <param name="messages">The error messages.</param>
        public void AddBrowseErrors(IEnumerable<BrowseErrorMessage> messages)
        {
            // A null or empty sequence adds nothing and causes no refresh.
            if ((messages == null) || !(messages.Any()))
                return;
            _errorMessages.AddRange(messages);

            // Called with the default index int.MaxValue, which UpdateErrorBox clamps to the last
            // message, so the newest message is shown; with 3 stored and 2 added, index 4 is
            // shown.
            UpdateErrorBox();
        }

        /// <summary>
        /// Clears browse errors reported by particular sender.
        /// </summary>
        /// <param name="sender">The sender to clear the error message.</param>
        public void ClearBrowseErrors(object sender)
        {
            if (sender == null)
            {
                // A null sender means every message; the clear-all button and menu item rely on
                // this.
                _errorMessages.Clear();
            }
            else
            {
                var senderTest = new SenderTest { Sender = sender };
                // Removes only messages whose Sender is the same reference as the given sender;
                // messages from other senders stay.
                _errorMessages.RemoveAll(errorMessage => senderTest.Test(errorMessage));
            }

            // Runs even when nothing was removed, and moves the view to the last remaining
            // message, or to the no-error text.
            UpdateErrorBox();
        }

        #endregion

        /// <summary>
        /// Process browse error event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">The <see cref="BrowseErrorsEventArgs"/> instance containing the event data.</param>
        public void ProcessBrowseErrorsEvent(object sender, BrowseErrorsEventArgs e)
        {
            // A null collection means "clear this sender's errors"; an empty non-null collection
            // goes to AddBrowseErrors and clears nothing.
            if (e.ErrorsCollection != null)
            {
                AddBrowseErrors(e.ErrorsCollection);
            }
            else
            {
                ClearBrowseErrors(sender);
            }
        }

        /// <summary>
        /// Resets the size.
        /// </summary>
        protected void ResetSize()
        {
            // Pairs with ShouldSerializeSize under the designer's ShouldSerialize and Reset naming
            // convention; the baseline is the size after the constructor's layout.
            Size = _initialSize;
        }

        /// <summary>
        /// Check whether the <b>Size</b> needs to be serialized.
        /// </summary>
        /// <returns><b>True</b> if the <b>Size</b> has to be serialized.</returns>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        /// <summary>
        /// The designer finds this pair and the label-text pair by name, even though they are
        /// private.
        /// </summary>
        private bool ShouldSerializeNoErrorText()
        {
            return NoErrorText != BrowsingResource.NoErrorText;
        }

        private void ResetNoErrorText()
        {
            NoErrorText = BrowsingResource.NoErrorText;
        }

        private bool ShouldSerializeLabelText()
        {
            return LabelText != _defaultLabelText;
        }

        private void ResetLabelText()
        {
            LabelText = _defaultLabelText;
        }

        /// <summary>
        /// Updates the error box.
        /// </summary>
        /// <param name="newIndex">The new index.</param>
        private void UpdateErrorBox(int newIndex = int.MaxValue)
        {
            // In the designer nothing is refreshed, and _errorIndex stays at -2.
            if (DesignMode)
                return;

            // Only the field's initial value is -2; any refresh stores at least -1.
            bool firstInit = _errorIndex == -2;
            bool wasError = _errorIndex >= 0;
            bool hasError = _errorMessages.Count > 0;

            // Out-of-range indexes are clamped to the last message. With 3 messages, both 5 and -1
            // become 2; with none, any non-negative index becomes -1.
            if (newIndex >= _errorMessages.Count || (hasError && newIndex < 0))
                newIndex = _errorMessages.Count - 1;

            _errorIndex = newIndex;

            // The no-error text and colour are written on every refresh while the list is empty;
            // otherwise this runs only when the box switches between empty and non-empty, or on
            // the first refresh.
            if (wasError != hasError || firstInit || !hasError)
            {
                if (hasError)
                {
                    errorRichTextBox.Enabled = true;
                }
                else
                {
                    errorRichTextBox.UpdateText(_noErrorText);
                    // The no-error color is written before any message, so a message whose color
                    // resolves to Empty keeps it.
                    errorRichTextBox.BackColor = RetrieveNoErrorBackColor();
                }
            }

            if (hasError)
            {
                // After the clamp above, newIndex lies between 0 and Count - 1 whenever hasError
                // is true.
                BrowseErrorMessage error = _errorMessages[newIndex];
                errorRichTextBox.UpdateText(error.Message);
                Color color = RetrieveErrorBackColor(error.Sender, error.Level);
                // Only a non-empty color replaces the background; otherwise the current background
                // stays.
                if (color != Color.Empty)
                    errorRichTextBox.BackColor = color;
            }

            // With 3 messages, index 0 disables previous and index 2 disables next; with none, the
            // index is -1 and both are disabled.
            previousErrorButton.Enabled = newIndex > 0;
            nextErrorButton.Enabled = newIndex < _errorMessages.Count - 1;
            showExceptionButton.Enabled = hasError;
            clearAllMessagesToolStripMenuItem.Enabled = hasError;
            clearAllMessagesButton.Enabled = hasError;
        }

        private void previousErrorButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Stepping past either end is handled by the clamp in UpdateErrorBox.
            UpdateErrorBox(_errorIndex - 1);
        }

        private void nextErrorButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            UpdateErrorBox(_errorIndex + 1);
        }

        private void showExceptionButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_errorMessages.Count > 0)
            {
                List<Exception> exceptions = new List<Exception>();
                foreach (BrowseErrorMessage error in _errorMessages)
                {
                    // Messages without their own exception are wrapped in a BrowseNodesException
                    // built from the message, so the list keeps one entry per message in
                    // collection order.
                    exceptions.Add(error.Exception ?? new BrowseNodesException(error).SetErrorId("BriviNex.{07CB98E7}"));
                }
                // Because the list order matches _errorMessages, passing _errorIndex lines the box
                // up with the message currently shown.
                ExceptionBox.ShowMultiple(this, exceptions, _errorIndex);
            }
        }

        private Color RetrieveErrorBackColor(
            [CanBeNull] object sender,
            BrowseErrorLevel level)
        {
            IBrowseErrorPresentation presentation = sender as IBrowseErrorPresentation;
            if (presentation != null)
            {
                // A presenting sender overrides the control's colors, but only with a non-empty
                // color.
                Color color = presentation.GetBrowseErrorBackColor(level);
                if (color != Color.Empty)
                    return color;
            }

            // Fatal and Error share the error color, and Warning and Info share the warning color;
            // any other level, or an Empty color, falls through to the no-error color.
            switch (level)
            {
                case BrowseErrorLevel.Fatal:
                case BrowseErrorLevel.Error:
                    if (_errorBackColor != Color.Empty)
                        return _errorBackColor;
                    break;
                case BrowseErrorLevel.Warning:
                case BrowseErrorLevel.Info:
                    if (_warningBackColor != Color.Empty)
                        return _warningBackColor;
                    break;
            }

            return RetrieveNoErrorBackColor();
        }

        private Color RetrieveNoErrorBackColor()
        {
            // The Empty default defers to the text box color captured in the constructor.
            if (_noErrorBackColor != Color.Empty)
                return _noErrorBackColor;
            return _defaultNoErrorBackColor;
        }

        private void errorRichTextBox_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            if (e.LinkText == null)
                return;

            // Turning off LinkClickEnabled stops URL detection, and this check also blocks any
            // click that still arrives.
            if (LinkClickEnabled)
            {
                InternetUtilities.UserStartProcessOrOpenBrowser(this, e.LinkText, true);
            }
        }

        private void clearAllMessagesToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Passing null clears all messages, not only those of one sender; the button handler
            // below does the same.
            ClearBrowseErrors(null);
        }

        private void ClearAllMessagesButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ClearBrowseErrors(null);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is null only if InitializeComponent has not run.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the child controls, loads their resource values and wires every click handler and
        /// the link handler. The constructor sets layout afterward, so docking, size and position
        /// values applied here can be replaced there. Controls are added as text panel, button
        /// panel, then label, and the dock order follows that sequence.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BrowseErrorsControl));
            errorButtonPanel = new Panel();
            clearAllMessagesButton = new Button();
            image10List = new ImageList(components);
            showExceptionButton = new Button();
            nextErrorButton = new Button();
            previousErrorButton = new Button();
            exceptionLabel = new Label();
            errorRtfPanel = new Panel();
            errorRichTextBox = new RichTextBox();
            richTextBoxContextMenuStrip1 = new RichTextBoxContextMenuStrip(components);
            toolStripSeparator1 = new ToolStripSeparator();
            clearAllMessagesToolStripMenuItem = new ToolStripMenuItem();
            richTextBox1 = new RichTextBox();
            errorButtonPanel.SuspendLayout();
            errorRtfPanel.SuspendLayout();
            richTextBoxContextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // errorButtonPanel
            // 
            errorButtonPanel.Controls.Add(clearAllMessagesButton);
            errorButtonPanel.Controls.Add(showExceptionButton);
            errorButtonPanel.Controls.Add(nextErrorButton);
            errorButtonPanel.Controls.Add(previousErrorButton);
            resources.ApplyResources(errorButtonPanel, "errorButtonPanel");
            errorButtonPanel.Name = "errorButtonPanel";
            // 
            // clearAllMessagesButton
            // 
            resources.ApplyResources(clearAllMessagesButton, "clearAllMessagesButton");
            clearAllMessagesButton.ImageList = image10List;
            clearAllMessagesButton.Name = "clearAllMessagesButton";
            clearAllMessagesButton.UseVisualStyleBackColor = true;
            clearAllMessagesButton.Click += ClearAllMessagesButton_Click;
            // 
            // image10List
            // 
            image10List.ImageStream = (ImageListStreamer)resources.GetObject("image10List.ImageStream");
            image10List.TransparentColor = Color.Magenta;
            image10List.Images.SetKeyName(0, "Delete10");
            image10List.Images.SetKeyName(1, "Apply10");
            image10List.Images.SetKeyName(2, "Views10");
            image10List.Images.SetKeyName(3, "ArrowDown10");
            image10List.Images.SetKeyName(4, "ArrowUp10");
            image10List.Images.SetKeyName(5, "Revert10");
            image10List.Images.SetKeyName(6, "Dot3_10.bmp");
            image10List.Images.SetKeyName(7, "Clear10");
            // 
            // showExceptionButton
            // 
            resources.ApplyResources(showExceptionButton, "showExceptionButton");
            showExceptionButton.ImageList = image10List;
            showExceptionButton.Name = "showExceptionButton";
            showExceptionButton.UseVisualStyleBackColor = true;
            showExceptionButton.Click += showExceptionButton_Click;
            // 
            // nextErrorButton
            // 
            resources.ApplyResources(nextErrorButton, "nextErrorButton");
            nextErrorButton.ImageList = image10List;
            nextErrorButton.Name = "nextErrorButton";
            nextErrorButton.UseVisualStyleBackColor = true;
            nextErrorButton.Click += nextErrorButton_Click;
            // 
            // previousErrorButton
            // 
            resources.ApplyResources(previousErrorButton, "previousErrorButton");
            previousErrorButton.ImageList = image10List;
            previousErrorButton.Name = "previousErrorButton";
            previousErrorButton.UseVisualStyleBackColor = true;
            previousErrorButton.Click += previousErrorButton_Click;
            // 
            // exceptionLabel
            // 
            resources.ApplyResources(exceptionLabel, "exceptionLabel");
            exceptionLabel.Name = "exceptionLabel";
            // 
            // errorRtfPanel
            // 
            errorRtfPanel.BackColor = SystemColors.ControlDark;
            errorRtfPanel.Controls.Add(errorRichTextBox);
            errorRtfPanel.Controls.Add(richTextBox1);
            resources.ApplyResources(errorRtfPanel, "errorRtfPanel");
            errorRtfPanel.Name = "errorRtfPanel";
            // 
            // errorRichTextBox
            // 
            errorRichTextBox.BorderStyle = BorderStyle.None;
            errorRichTextBox.ContextMenuStrip = richTextBoxContextMenuStrip1;
            resources.ApplyResources(errorRichTextBox, "errorRichTextBox");
            errorRichTextBox.Name = "errorRichTextBox";
            errorRichTextBox.ReadOnly = true;
            errorRichTextBox.LinkClicked += errorRichTextBox_LinkClicked;
            // 
            // richTextBoxContextMenuStrip1
            // 
            richTextBoxContextMenuStrip1.HostingContainerControl = this;
            richTextBoxContextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                toolStripSeparator1,
                clearAllMessagesToolStripMenuItem});
            richTextBoxContextMenuStrip1.Name = "richTextBoxContextMenuStrip1";
            richTextBoxContextMenuStrip1.ShowCutItem = false;
            richTextBoxContextMenuStrip1.ShowDeleteItem = false;
            richTextBoxContextMenuStrip1.ShowPasteItem = false;
            resources.ApplyResources(richTextBoxContextMenuStrip1, "richTextBoxContextMenuStrip1");
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // clearAllMessagesToolStripMenuItem
            // 
            clearAllMessagesToolStripMenuItem.Name = "clearAllMessagesToolStripMenuItem";
            resources.ApplyResources(clearAllMessagesToolStripMenuItem, "clearAllMessagesToolStripMenuItem");
            clearAllMessagesToolStripMenuItem.Click += clearAllMessagesToolStripMenuItem_Click;
            // 
            // richTextBox1
            // 
            richTextBox1.BorderStyle = BorderStyle.None;
            resources.ApplyResources(richTextBox1, "richTextBox1");
            richTextBox1.Name = "richTextBox1";
            richTextBox1.ReadOnly = true;
            // 
            // BrowseErrorsControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(errorRtfPanel);
            Controls.Add(errorButtonPanel);
            Controls.Add(exceptionLabel);
            Name = "BrowseErrorsControl";
            errorButtonPanel.ResumeLayout(false);
            errorRtfPanel.ResumeLayout(false);
            richTextBoxContextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Represents the sender tester.
        /// </summary>
        private class SenderTest
        {
            /// <summary>
            /// Gets and set the value as sender.
            /// </summary>
            [CanBeNull]
            public object Sender { private get; set; }

            /// <summary>
            /// Check whether the sender is equal with the <see cref="Sender"/>.
            /// </summary>
            /// <param name="errorMessage">The error message.</param>
            /// <returns><b>True</b> if the sender of <paramref name="errorMessage"/> and <see cref="Sender"/> are equal.</returns>
            public bool Test([CanBeNull] object errorMessage)
            {
                // Items that are not BrowseErrorMessage never match, so RemoveAll keeps them.
                if (!(errorMessage is BrowseErrorMessage senderError))
                {
                    return false;
                }
                // Both operands are typed as object, so this compares references and ignores any
                // == overload on the sender's type.
                return senderError.Sender == Sender;
            }
        }
    }
}
