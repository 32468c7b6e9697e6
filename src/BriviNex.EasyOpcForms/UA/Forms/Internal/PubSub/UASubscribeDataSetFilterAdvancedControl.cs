using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// User control for <see cref="UASubscribeDataSetFilter"/>, using Advanced style: the origin pattern, the kinds of
    /// messages allowed, and the field values required.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UASubscribeDataSetFilterAdvancedControl : UserValueControl
    {
        public UASubscribeDataSetFilterAdvancedControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The filter being edited; reading the value writes the inputs into the same object.
        /// </summary>
        [CanBeNull]
        public UASubscribeDataSetFilter Value
        {
            get
            {
                if (_value != null)
                {
                    _value.OriginPattern = originPatternTextBox.Text;
                    _value.AllowDataMessages = allowDataMessagesCheckBox.Checked;
                    _value.AllowEventMessages = allowEventMessagesCheckBox.Checked;
                }
                return _value;
            }
            set
            {
                _value = value;
                originPatternTextBox.Text = value?.OriginPattern ?? "";
                allowDataMessagesCheckBox.Checked = value?.AllowDataMessages ?? false;
                allowEventMessagesCheckBox.Checked = value?.AllowEventMessages ?? false;
                // The view edits the filter's own dictionary.
                requiredFieldValuesView.Value = value?.RequiredFieldValueDictionary;
                originPatternTextBox.Enabled = value != null;
                allowDataMessagesCheckBox.Enabled = value != null;
                allowEventMessagesCheckBox.Enabled = value != null;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;
        public override int PageId => 900;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UASubscribeDataSetFilter)value;

        private void InitializeComponent()
        {
            originPatternTextBox = new TextBox { Location = new System.Drawing.Point(130, 0), Name = "originPatternTextBox", Size = new System.Drawing.Size(220, 20), TabIndex = 1 };
            allowDataMessagesCheckBox = new CheckBox { AutoSize = true, Location = new System.Drawing.Point(6, 26), Name = "allowDataMessagesCheckBox", Text = "Allow &data messages", TabIndex = 2 };
            allowEventMessagesCheckBox = new CheckBox { AutoSize = true, Location = new System.Drawing.Point(180, 26), Name = "allowEventMessagesCheckBox", Text = "Allow &event messages", TabIndex = 3 };
            requiredFieldValuesView = new StringObjectDictionaryView
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Location = new System.Drawing.Point(0, 70), Name = "requiredFieldValuesView", Size = new System.Drawing.Size(420, 136), TabIndex = 5
            };
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 3), Text = "&Origin pattern:", TabIndex = 0 });
            Controls.Add(originPatternTextBox);
            Controls.Add(allowDataMessagesCheckBox);
            Controls.Add(allowEventMessagesCheckBox);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 52), Text = "&Required field values:", TabIndex = 4 });
            Controls.Add(requiredFieldValuesView);
            Name = "UASubscribeDataSetFilterAdvancedControl";
            Size = new System.Drawing.Size(420, 206);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UASubscribeDataSetFilter _value;

        [NotNull]
        private TextBox originPatternTextBox;

        [NotNull]
        private CheckBox allowDataMessagesCheckBox;

        [NotNull]
        private CheckBox allowEventMessagesCheckBox;

        [NotNull]
        private StringObjectDictionaryView requiredFieldValuesView;
    }
}
