/*
 * Shows a message in a read-only, borderless text box with three buttons, configured the way
 * MessageBox is, through a MessageBoxButtons choice and a MessageBoxDefaultButton. The Buttons
 * setter calls RefreshButtons only when the value really changes, and the constructor calls it
 * once after buttonA, buttonB and buttonC are gathered in that order into _buttonArray. The static
 * GetDefaultResult turns a button set and a default-button choice into the DialogResult of the
 * default button, and the instance overload applies it to this control's current settings. Size
 * and text captured after InitializeComponent back the designer's reset and serialize methods.
 */
namespace BriviNex.BaseLib.Forms.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.UnitTestLib.Testers;

    /// <summary>
    /// A user control that hosts text and buttons that are requested via a <see cref="MessageBox"/>-like API.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester(typeof(DefaultCtorTester))]
    [Tester(typeof(DefaultValueDataMemberTester))]
    [Tester(typeof(InvalidValueDataMemberTester))]
    [Tester(typeof(ShouldSerializeTester))]
    [Designable]
    [ToolboxItem(false)]
    [ComVisible(false)]
    public partial class MessageControl : UserControl
    {
        /// <summary>
        /// The backing fields start at zero, which equals both constants, because OK and Button1
        /// are each 0; DefaultValue on the properties lets the designer skip them when unchanged.
        /// </summary>
        public const MessageBoxButtons DefaultButtons = MessageBoxButtons.OK;

        public const MessageBoxDefaultButton DefaultDefaultButton = MessageBoxDefaultButton.Button1;

        #region Private Fields

        /// <summary>
        /// Buttons in positional order A, B, C; filled once in the constructor.
        /// </summary>
        [NotNull]
        private readonly Button[] _buttonArray;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxButtons _buttons;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxDefaultButton _defaultButton;

        /// <summary>
        /// Size and Text as InitializeComponent left them; the reset and serialize methods compare
        /// against these.
        /// </summary>
        private readonly Size _initialSize;
        [CanBeNull]
        private readonly string _initialText;
        #endregion

        #region Construction and Destruction

        public MessageControl()
        {
            InitializeComponent();
            _initialSize = Size;
            _initialText = Text;
            // Order dependency: All controls must be created before we put them together in an array
            _buttonArray = new[]
            {
                buttonA,
                buttonB,
                buttonC,
            };
            // Needed once here because the Buttons setter refreshes only on a change, and
            // assigning the starting value OK would never trigger it.
            RefreshButtons();
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static MessageControl Create(
            [NotNull] string text,
            MessageBoxButtons buttons,
            MessageBoxDefaultButton defaultButton)
        {
            ContractUtils.RequiresNotNull(text, nameof(text));
            ContractUtils.EnsuresNotNullResult<MessageControl>();
            MessageControl result = default;
            return result;
        }

        public static DialogResult GetDefaultResult(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // The results are materialised in button order so the default button can index them.
            DialogResult[] dialogResults = GetDialogResults(buttons).ToArray();
            // MessageBoxDefaultButton steps by 256 (Button1 = 0, Button2 = 256, Button3 = 512), so
            // the division gives a zero-based index: Button2 becomes 1, the second result.
            int defaultButtonIndex = (int)defaultButton / 256;
            // An index past the end of the list, such as Button3 with a two-button set, throws
            // IndexOutOfRangeException.
            return dialogResults[defaultButtonIndex];
        }

        #endregion

        #region Public Properties

        [DefaultValue(DefaultButtons), Description("Specifies which buttons to display on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MessageBoxButtons Buttons
        {
            get { return _buttons; }
            set
            {
                // The field is written before the comparison, so OnButtonsChange sees the new
                // value in _buttons while oldValue holds the previous one.
                MessageBoxButtons oldValue = _buttons;
                _buttons = value;
                if (_buttons != oldValue)
                {
                    OnButtonsChange(oldValue);
                }
            }
        }

        #region Default-valued properties

        [DefaultValue(DefaultDefaultButton), Description("Specifies the default button on this control.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MessageBoxDefaultButton DefaultButton
        {
            get { return _defaultButton; }
            set
            {
                MessageBoxDefaultButton oldValue = _defaultButton;
                _defaultButton = value;
                if (_defaultButton != oldValue)
                {
                    OnDefaultButtonChange(oldValue);
                }
            }
        }

        #endregion

        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [NotNull]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:AutoImplementedPropertyNotNullRequiresEnsures")]
        public override string Text
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                string result = default;
                return result;
            }
            set
            {
                // Null is rejected, as the InvalidValue attribute above expects; only the text box
                // is written, and the base Text of the control is left unchanged.
                NoContract.RequiresNotNull(value, nameof(value));
                textBox1.Text = value;
            }
        }

        #endregion

        /// <summary>
        /// Instance form of the static overload, using the current Buttons and DefaultButton.
        /// </summary>
        public DialogResult GetDefaultResult()
        {
            return GetDefaultResult(_buttons, _defaultButton);
        }

        #region Private and Internal Methods

        #region Serialization support methods

        /// <summary>
        /// Designer Reset/ShouldSerialize pair: a Size equal to the one captured at construction is
        /// not written out.
        /// </summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        protected void ResetText()
        {
            // Falls back to an empty string because the Text setter rejects null.
            Text = _initialText ?? "";
        }

        protected bool ShouldSerializeText()
        {
            return Text != _initialText;
        }

        #endregion

        private void MessageControl_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnButtonsChange(MessageBoxButtons oldValue)
        {
            // The previous value is not needed, because every change leads to a full refresh.
            RefreshButtons();
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void OnDefaultButtonChange(MessageBoxDefaultButton oldValue)
        {
        }

        [NotNull, LocalizationRequired(true)]
        private static string GetButtonText(DialogResult dialogResult)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            string result = default;
            return result;
        }

        [NotNull]
        private static IEnumerable<DialogResult> GetDialogResults(MessageBoxButtons buttons)
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<DialogResult>>();
            IEnumerable<DialogResult> result = default;
            return result;
        }

        #endregion

        #region IComponent overrides

        protected override void Dispose(bool disposing)
        {
            // components holds designer-managed non-control objects; child controls are disposed
            // by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        [CanBeNull]
        private IContainer components;

        [NotNull]
        private TextBox textBox1;

        [NotNull]
        private Button buttonA;

        [NotNull]
        private Button buttonB;

        [NotNull]
        private Button buttonC;

        /// <summary>
        /// Controls are created, filled from the resource file and added while layout is suspended;
        /// PerformLayout after ResumeLayout(false) applies the layout once, and MessageControl_Load
        /// is attached to Load here.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageControl));
            this.buttonB = new Button();
            this.buttonC = new Button();
            this.textBox1 = new TextBox();
            this.buttonA = new Button();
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
            this.textBox1.BorderStyle = BorderStyle.None;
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
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonC);
            this.Controls.Add(this.buttonA);
            this.Controls.Add(this.buttonB);
            this.Name = "MessageControl";
            this.Load += this.MessageControl_Load;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
