/*
 * Shows a read-only message text above up to three buttons and maps a MessageBoxButtons choice
 * onto them, like a message box hosted as a control. Setting Buttons calls RefreshButtons, which
 * fills the button slots from the end with the results from GetDialogResults and the captions from
 * GetButtonText, and hides the slots left over. DefaultButton is applied when the control loads:
 * SelectDefaultButton then focuses the visible button with the matching result. GetDefaultResult
 * maps the same pair to a DialogResult without touching the UI. The size and text present right
 * after InitializeComponent are kept as the baseline for the designer's reset and serialize
 * checks.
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
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Implements a control that allows, via several properties, to specify the message(s) and buttons, and displays
    /// the specified message(s) and button(s).
    /// </summary>
    // ReSharper disable RedundantNameQualifier
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.DisplayName("Message Control")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    public class MessageControl : UserControl
    {
        /// <summary>
        /// Initial value of Buttons and its designer default; _buttons starts with it, so a new
        /// control shows a single OK button.
        /// </summary>
        public const MessageBoxButtons DefaultButtons = MessageBoxButtons.OK;
        /// <summary>
        /// Initial DefaultButton; Button1 maps to index 0, the first result of whatever button set
        /// is chosen.
        /// </summary>
        public const MessageBoxDefaultButton DefaultDefaultButton = MessageBoxDefaultButton.Button1;

        #region Construction and destruction

        // ------------------------------------------------------------------
        // Construction and destruction
        // ------------------------------------------------------------------

        public MessageControl()
        {
            // Must run first, because the layout loaded from resources creates the text box and
            // the three button fields used below.
            InitializeComponent();

            // Captured after the layout is loaded, so ResetSize, ResetText and the ShouldSerialize
            // methods compare against the resource values rather than against class defaults.
            _initialSize = Size;
            _initialText = Text;

            // The slot order A, B, C matters: RefreshButtons fills it from the end, so buttonC
            // always receives the last result of a set.
            _buttonArray = new[] {buttonA, buttonB, buttonC};
            // Applies the default OK set so the buttons are consistent before any property is
            // assigned.
            RefreshButtons();
        }

        [NotNull]
        public static MessageControl Create([NotNull] string text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            Contract.Ensures(Contract.Result<MessageControl>() != null);

            // A null text is rejected before any control is created.
            Always.RequiresNotNull(text, nameof(text));
            // </ContractSection>

            MessageControl result = null;
            try
            {
                // The initializer sets Buttons before DefaultButton. A Buttons value other than OK
                // rebuilds the buttons at once, while the default button only takes effect when
                // the control loads.
                result = new MessageControl {Text = text, Buttons = buttons, DefaultButton = defaultButton};

                return result;
            }
            catch (Exception)
            {
                result?.Dispose();
                throw;
            }
        }

        #endregion

        #region Public methods

        // ------------------------------------------------------------------
        // Public methods
        // ------------------------------------------------------------------

        public static DialogResult GetDefaultResult(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // Results come back in display order; for example, YesNoCancel gives Yes, No, Cancel.
            var dialogResultArray = GetDialogResults(buttons).ToArray();
            // MessageBoxDefaultButton values step by 256 (Button1 = 0, Button2 = 256, Button3 =
            // 512), so the division yields a zero-based position. YesNoCancel with Button2 gives
            // index 1, which is No. The index is not range-checked here, so Button3 with OK (one
            // result) makes the array access throw IndexOutOfRangeException.
            int index = (int)defaultButton / 256;
            return dialogResultArray[index];
        }

        /// <summary>
        /// Uses the current property values; unlike SelectDefaultButton, it does not ignore a
        /// default that lies past the end of the set.
        /// </summary>
        public DialogResult GetDefaultResult()
        {
            return GetDefaultResult(_buttons, _defaultButton);
        }

        #endregion

        #region Private methods

        // ------------------------------------------------------------------
        // Private methods
        // ------------------------------------------------------------------

        [NotNull]
        [LocalizationRequired(true)]
        private static string GetButtonText(DialogResult dialogResult)
        {
            Contract.Ensures(Contract.Result<string>() != null);

            // Captions come from localized resources; any result not listed, such as None, gets an
            // empty caption.
            switch (dialogResult)
            {
                case DialogResult.OK:
                    return Resource1.MessageControl_GetButtonText_OK;
                case DialogResult.Cancel:
                    return Resource1.MessageControl_GetButtonText_Cancel;
                case DialogResult.Abort:
                    return Resource1.MessageControl_GetButtonText_Abort;
                case DialogResult.Retry:
                    return Resource1.MessageControl_GetButtonText_Retry;
                case DialogResult.Ignore:
                    return Resource1.MessageControl_GetButtonText_Ignore;
                case DialogResult.Yes:
                    return Resource1.MessageControl_GetButtonText_Yes;
                case DialogResult.No:
                    return Resource1.MessageControl_GetButtonText_No;
                default:
                    return "";
            }
        }

        [NotNull]
        private static IEnumerable<DialogResult> GetDialogResults(MessageBoxButtons buttons)
        {
            Contract.Ensures(Contract.Result<IEnumerable<DialogResult>>() != null);

            // Each array lists its results in the order the buttons appear from left to right.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    return new[] {DialogResult.OK};
                case MessageBoxButtons.OKCancel:
                    return new[] {DialogResult.OK, DialogResult.Cancel};
                case MessageBoxButtons.AbortRetryIgnore:
                    return new[]
                    {
                        DialogResult.Abort,
                        DialogResult.Retry,
                        DialogResult.Ignore
                    };
                case MessageBoxButtons.YesNoCancel:
                    return new[]
                    {
                        DialogResult.Yes,
                        DialogResult.No,
                        DialogResult.Cancel
                    };
                case MessageBoxButtons.YesNo:
                    return new[]
                    {
                        DialogResult.Yes,
                        DialogResult.No
                    };
                case MessageBoxButtons.RetryCancel:
                    return new[]
                    {
                        DialogResult.Retry,
                        DialogResult.Cancel
                    };
                // An unrecognised value yields no results, so RefreshButtons hides all three
                // buttons.
                default:
                    return Array.Empty<DialogResult>();
            }
        }
        #endregion

        #region Public properties

        // ------------------------------------------------------------------
        // Public properties
        // ------------------------------------------------------------------

        [DefaultValue(DefaultButtons)]
        [Description("Specifies which buttons to display on this control.")]
        [DisplayName("Buttons")]
        public MessageBoxButtons Buttons
        {
            get => _buttons;
            set
            {
                var oldValue = _buttons;
                // The field is written before the comparison so that RefreshButtons, reached
                // through OnButtonsChange, already sees the new set. Assigning the same value does
                // nothing.
                _buttons = value;
                if (_buttons != oldValue)
                    OnButtonsChange(oldValue);
            }
        }

        [DefaultValue(DefaultDefaultButton)]
        [Description("Specifies the default button on this control.")]
        [DisplayName("Default Button")]
        public MessageBoxDefaultButton DefaultButton
        {
            get => _defaultButton;
            set
            {
                var oldValue = _defaultButton;
                // The stored value is read by SelectDefaultButton in the Load handler and by
                // GetDefaultResult.
                _defaultButton = value;
                if (_defaultButton != oldValue)
                    OnDefaultButtonChange(oldValue);
            }
        }

        // ReSharper disable once RedundantNameQualifier
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public override string Text
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                // <ContractSection>
                // </ContractSection>

                return textBox1.Text ?? "";
            }
            set
            {
                // Null is rejected, as the InvalidValue attribute declares; an empty string is
                // accepted.
                Always.RequiresNotNull(value, nameof(value));
                // </ContractSection>

                textBox1.Text = value;
            }
        }

        #endregion

        #region Event handling

        // ------------------------------------------------------------------
        // Event handling
        // ------------------------------------------------------------------

        [UsedImplicitly]
        [ContractVerification(false)]
        private void MessageControl_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Runs when the control is loaded, after initializer values such as those set by
            // Create are in place, so the chosen default button is the one that gets focus.
            SelectDefaultButton();
        }

        #endregion

        #region Components

        // ------------------------------------------------------------------
        // Components
        // ------------------------------------------------------------------

        [UsedImplicitly]
        [ContractInvariantMethod]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // These four fields are set in InitializeComponent, and the other members use them
            // without null checks.
            Contract.Invariant(textBox1 != null);
            Contract.Invariant(buttonA != null);
            Contract.Invariant(buttonB != null);
            Contract.Invariant(buttonC != null);
        }

        #endregion

        protected void ResetSize()
        {
            // Restores the size loaded from resources in the constructor, not a fixed number.
            Size = _initialSize;
        }

        protected bool ShouldSerializeSize()
        {
            // The size is written to designer code only when it differs from the size captured in
            // the constructor.
            return Size != _initialSize;
        }

        protected void ResetText()
        {
            // _initialText is marked CanBeNull while the Text setter rejects null, hence the
            // fallback to an empty string.
            Text = _initialText ?? "";
        }

        protected bool ShouldSerializeText()
        {
            // Text is persisted only when it differs from the text captured after
            // InitializeComponent.
            return Text != _initialText;
        }

        private void OnButtonsChange(MessageBoxButtons oldValue)
        {
            RefreshButtons();
        }

        private void OnDefaultButtonChange(MessageBoxDefaultButton oldValue)
        {
        }

        private void RefreshButtons()
        {
            // Results and buttons are both walked from the end, which right-aligns the set.
            // OKCancel gives buttonC Cancel and buttonB OK and hides buttonA; OK alone uses only
            // buttonC.
            var dialogResultArray = GetDialogResults(_buttons).ToArray();
            int dialogResultIndex = dialogResultArray.Length - 1;
            for (int index = _buttonArray.Length - 1; index >= 0; index--)
            {
                Button button = _buttonArray[index];
                // Once the results run out, the remaining leading slots are cleared and hidden, so
                // a hidden button never keeps the DialogResult of an earlier set.
                if (dialogResultIndex >= 0)
                {
                    DialogResult dialogResult = dialogResultArray[dialogResultIndex];
                    button.DialogResult = dialogResult;
                    button.Text = GetButtonText(dialogResult);
                    button.Visible = true;
                    dialogResultIndex--;
                }
                else
                {
                    button.DialogResult = DialogResult.None;
                    button.Text = "";
                    button.Visible = false;
                }
            }
        }

        private void SelectDefaultButton()
        {
            var dialogResultArray = GetDialogResults(_buttons).ToArray();
            // Uses the same 256-step mapping as GetDefaultResult, but an index past the set
            // (Button3 with YesNo) returns early and leaves the focus where it is.
            int defaultIndex = (int)_defaultButton / 256;
            if (defaultIndex < 0 || defaultIndex >= dialogResultArray.Length)
                return;
            DialogResult defaultDialogResult = dialogResultArray[defaultIndex];
            
            // Matches by DialogResult rather than by slot position, because RefreshButtons
            // right-aligns the results; each result appears at most once in a set.
            foreach (Button button in _buttonArray)
            {
                if (button.Visible && (button.DialogResult == defaultDialogResult))
                {
                    button.Select();
                    return;
                }
            }
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // components stays null unless designer components are added; child controls are
            // disposed by the base Control.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In this designer layout, positions, sizes and captions come from the resource file
        /// through ApplyResources, and the Load handler is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageControl));
            this.buttonB = new System.Windows.Forms.Button();
            this.buttonC = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonA = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonB
            // 
            resources.ApplyResources(this.buttonB, "buttonB");
            this.buttonB.Name = "buttonB";
            this.buttonB.UseVisualStyleBackColor = true;
            // 
            // buttonC
            // 
            resources.ApplyResources(this.buttonC, "buttonC");
            this.buttonC.Name = "buttonC";
            this.buttonC.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // buttonA
            // 
            resources.ApplyResources(this.buttonA, "buttonA");
            this.buttonA.Name = "buttonA";
            this.buttonA.UseVisualStyleBackColor = true;
            // 
            // MessageControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonC);
            this.Controls.Add(this.buttonA);
            this.Controls.Add(this.buttonB);
            this.Name = "MessageControl";
            this.Load += new System.EventHandler(this.MessageControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Private fields

        // ------------------------------------------------------------------
        // Private fields
        // ------------------------------------------------------------------

        // Original values (for reset method support)
        private readonly Size _initialSize;
        /// <summary>
        /// The text present after InitializeComponent; used only by ResetText and
        /// ShouldSerializeText.
        /// </summary>
        [CanBeNull]
        private readonly string _initialText;

        /// <summary>
        /// Fixed order A, B, C that both RefreshButtons and SelectDefaultButton rely on.
        /// </summary>
        [NotNull, ItemNotNull]
        private readonly Button[] _buttonArray;

        /// <summary>
        /// Backing field for Buttons; change it through the property so that the buttons are
        /// rebuilt.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxButtons _buttons = DefaultButtons;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxDefaultButton _defaultButton = DefaultDefaultButton;

        /// <summary>
        /// Remains null unless designer components are added, which is why Dispose checks for null.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private System.Windows.Forms.TextBox textBox1;
        [NotNull]
        private System.Windows.Forms.Button buttonA;
        [NotNull]
        private System.Windows.Forms.Button buttonB;
        [NotNull]
        private System.Windows.Forms.Button buttonC;

        #endregion

    }
}
