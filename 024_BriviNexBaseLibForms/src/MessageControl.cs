/*
 * Shows a read-only message with up to three buttons inside a form, as an embeddable alternative
 * to a modal message box. GetDialogResults expands a MessageBoxButtons value into an ordered list
 * of DialogResult values. RefreshButtons maps that list onto the fixed buttons A, B and C,
 * captions each one through GetButtonText and hides the unused ones. The default button is a
 * position in the same list: GetDefaultResult turns it into a DialogResult, and
 * SelectDefaultButton focuses the matching button when Load fires.
 */
namespace BriviNex.BaseLib.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;

    /// <summary>
    /// This control combines the functionality of a message box and a control and it is intended for showing a
    /// user-interaction message. Use this control when any form of intrusive message display mechanism is not
    /// appropriate.
    /// </summary>
    [ToolboxItem(false)]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class MessageControl : UserControl
    {
        /// <summary>
        /// The default value of the <see cref="Buttons"/> property.
        /// </summary>
        public const MessageBoxButtons DefaultButtons = MessageBoxButtons.OK;

        /// <summary>
        /// The default value of the <see cref="DefaultButton"/> property.
        /// </summary>
        public const MessageBoxDefaultButton DefaultDefaultButton = MessageBoxDefaultButton.Button1;

        /// <summary>
        /// Holds the buttons in the order A, B, C. RefreshButtons fills it from the end and
        /// SelectDefaultButton scans it from the start, so reordering it changes which button gets
        /// each result.
        /// </summary>
        [NotNull]
        private readonly Button[] _buttonArray;

        /// <summary>
        /// Starts at the enum's zero value, which is OK, so a new control shows a single OK button.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxButtons _buttons;

        /// <summary>
        /// Starts at the enum's zero value, Button1, which matches DefaultDefaultButton.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxDefaultButton _defaultButton;

        /// <summary>
        /// InitializeComponent leaves this unassigned, which is why Dispose checks it for null.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        [NotNull]
        private TextBox textBox1;

        [NotNull]
        private Button buttonA;

        [NotNull]
        private Button buttonB;

        [NotNull]
        private Button buttonC;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageControl"/> class.
        /// </summary>
        public MessageControl()
        {
            // Creates buttonA, buttonB, buttonC and textBox1, so it must run before the array
            // below captures them.
            this.InitializeComponent();

            this._buttonArray = new Button[] {this.buttonA, this.buttonB, this.buttonC};

            // The explicit refresh is needed because _buttons already equals OK. Setting Buttons
            // to OK afterwards compares equal and never calls RefreshButtons, so the buttons would
            // keep the state InitializeComponent gave them.
            this.RefreshButtons();
        }

        /// <summary>
        /// Specifies which buttons to display on this control.
        /// </summary>
        [Description("Specifies which buttons to display on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(MessageBoxButtons.OK)]
        public MessageBoxButtons Buttons
        {
            get { return this._buttons; }
            set
            {
                MessageBoxButtons oldValue = this._buttons;
                // The field is assigned before the change handler runs, so RefreshButtons reads
                // the new value. Assigning an equal value does nothing.
                this._buttons = value;
                if (this._buttons != oldValue)
                    this.OnButtonsChange(oldValue);
            }
        }

        /// <summary>
        /// Specifies the default button on this control.
        /// </summary>
        [Description("Specifies the default button on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(MessageBoxDefaultButton.Button1)]
        public MessageBoxDefaultButton DefaultButton
        {
            get { return this._defaultButton; }
            set
            {
                MessageBoxDefaultButton oldValue = this._defaultButton;
                // OnDefaultButtonChange has an empty body, so a change here only affects later
                // GetDefaultResult calls and the selection made at Load.
                this._defaultButton = value;
                if (this._defaultButton != oldValue)
                    this.OnDefaultButtonChange(oldValue);
            }
        }

        /// <summary>
        /// Gets or sets the text associated with the control.
        /// </summary>
        /// <returns>
        /// The text associated with the control.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:AutoImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [DefaultValue("")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public override string Text
        {
            // Coalescing to an empty string keeps the getter from ever returning null.
            get { return this.textBox1.Text ?? ""; }
            set { this.textBox1.Text = value; }
        }

        /// <summary>
        /// Creates the message control.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="buttons">The buttons.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <returns>The new control.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static MessageControl Create([NotNull] string text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // Rejects null before any control is built, so no disposal is needed on this path.
            if (text == null) throw new ArgumentNullException("text");

            MessageControl result = null;
            try
            {
                // The object initializer sets Buttons, which refreshes the buttons, and
                // DefaultButton after construction.
                result = new MessageControl
                         {
                             Text = text,
                             Buttons = buttons,
                             DefaultButton = defaultButton,
                         };
                return result;
            }
            catch (Exception)
            {
                // Disposes the control if result was assigned, then rethrows so the caller sees
                // the original exception and stack.
                if (result != null)
                    result.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Gets the result that corresponds to the default button.
        /// </summary>
        /// <returns>Result.</returns>
        public DialogResult GetDefaultResult()
        {
            return GetDefaultResult(this._buttons, this._defaultButton);
        }

        /// <summary>
        /// Gets the default result.
        /// </summary>
        /// <param name="buttons">The buttons.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <returns>The default result.</returns>
        public static DialogResult GetDefaultResult(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            DialogResult[] results = GetDialogResults(buttons).ToArray();
            // MessageBoxDefaultButton values are multiples of Button2 (Button1 is 0, Button2 is
            // 256, Button3 is 512), so dividing gives a zero-based position. For example, Button3
            // gives 512 / 256 = 2.
            int defaultIndex = (int)defaultButton / (int)MessageBoxDefaultButton.Button2;
            // The position must exist for the given buttons. YesNoCancel with Button3 yields
            // Cancel, but OK with Button2 indexes position 1 of a one-element array and throws
            // IndexOutOfRangeException.
            return results[defaultIndex];
        }

        /// <summary>
        /// Gets the button text.
        /// </summary>
        /// <param name="dialogResult">The dialog result.</param>
        /// <returns>The text.</returns>
        [NotNull]
        [LocalizationRequired]
        private static string GetButtonText(DialogResult dialogResult)
        {
            // Captions come from localized resources. RefreshButtons only passes results produced
            // by GetDialogResults, and each of those has a case here.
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

                // Values without a caption, such as None, get an empty string.
                default:
                    return "";
            }
        }

        [NotNull]
        private static IEnumerable<DialogResult> GetDialogResults(MessageBoxButtons buttons)
        {
            // Each array's order defines the positions that GetDefaultResult indexes and that
            // RefreshButtons lays onto the buttons. A new array is returned on every call.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    return new [] {DialogResult.OK};
                case MessageBoxButtons.OKCancel:
                    return new [] {DialogResult.OK, DialogResult.Cancel};
                case MessageBoxButtons.AbortRetryIgnore:
                    return new [] {DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore};
                case MessageBoxButtons.YesNoCancel:
                    return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel:
                    return new[] { DialogResult.Retry, DialogResult.Cancel };
                // An unrecognised value yields no results, so RefreshButtons hides all three
                // buttons and GetDefaultResult throws for any default position.
                default:
                    return Enumerable.Empty<DialogResult>();
            }

        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnButtonsChange(MessageBoxButtons oldValue)
        {
            this.RefreshButtons();
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void OnDefaultButtonChange(MessageBoxDefaultButton oldValue)
        {
        }

        private void RefreshButtons()
        {
            DialogResult[] results = GetDialogResults(this._buttons).ToArray();

            int numberOfResults = results.Length;
            // Results are laid onto the last buttons of the array. For OKCancel, results is [OK,
            // Cancel] and resultIndex starts at 1, so buttonC gets Cancel, buttonB gets OK, and
            // buttonA is hidden.
            int resultIndex = numberOfResults - 1;
            for (int index = this._buttonArray.Length - 1; index >= 0; index--)
            {
                Button button = this._buttonArray[index];
                if (resultIndex >= 0)
                {
                    DialogResult dialogResult = results[resultIndex];
                    button.DialogResult = dialogResult;
                    button.Text = GetButtonText(dialogResult);
                    button.Visible = true;
                    resultIndex--;
                }
                else
                {
                    // Clearing DialogResult and Text on hidden buttons leaves no stale result from
                    // a previous Buttons value that SelectDefaultButton could match.
                    button.DialogResult = DialogResult.None;
                    button.Text = "";
                    button.Visible = false;
                }
            }
        }

        private void MessageControl_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The default button is selected only when the control loads. Changing Buttons or
            // DefaultButton afterwards does not move the selection.
            this.SelectDefaultButton();
        }

        private void SelectDefaultButton()
        {
            // Throws if DefaultButton names a position the current Buttons value lacks, as
            // described in the static GetDefaultResult.
            DialogResult defaultResult = this.GetDefaultResult();
            foreach (Button button in this._buttonArray)
            {
                // Checking Visible skips hidden buttons. Each result appears on at most one
                // button, so the first match is the only match.
                if (button.Visible && (button.DialogResult == defaultResult))
                {
                    button.Select();
                    return;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Child buttons and the text box are in Controls, so base.Dispose disposes them. Only
            // the optional components container is handled here.
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageControl));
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
    }
}
