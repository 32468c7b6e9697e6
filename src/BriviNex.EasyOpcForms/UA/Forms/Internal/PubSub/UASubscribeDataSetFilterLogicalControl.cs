using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// User control for <see cref="UASubscribeDataSetFilter"/>, using Logical style: the names of the writer group
    /// and of the dataset writer.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UASubscribeDataSetFilterLogicalControl : UserValueControl
    {
        public UASubscribeDataSetFilterLogicalControl()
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
                    _value.WriterGroupDescriptor.Name = writerGroupNameTextBox.Text;
                    _value.DataSetWriterDescriptor.Name = dataSetWriterNameTextBox.Text;
                }
                return _value;
            }
            set
            {
                _value = value;
                writerGroupNameTextBox.Text = value?.WriterGroupDescriptor.Name ?? "";
                dataSetWriterNameTextBox.Text = value?.DataSetWriterDescriptor.Name ?? "";
                writerGroupNameTextBox.Enabled = value != null;
                dataSetWriterNameTextBox.Enabled = value != null;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;
        public override int PageId => 220;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UASubscribeDataSetFilter)value;

        private void InitializeComponent()
        {
            writerGroupNameTextBox = new TextBox { Location = new System.Drawing.Point(130, 0), Name = "writerGroupNameTextBox", Size = new System.Drawing.Size(220, 20), TabIndex = 1 };
            dataSetWriterNameTextBox = new TextBox { Location = new System.Drawing.Point(130, 26), Name = "dataSetWriterNameTextBox", Size = new System.Drawing.Size(220, 20), TabIndex = 3 };
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 3), Text = "&Writer group name:", TabIndex = 0 });
            Controls.Add(writerGroupNameTextBox);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 29), Text = "Dataset &writer name:", TabIndex = 2 });
            Controls.Add(dataSetWriterNameTextBox);
            MinimumSize = new System.Drawing.Size(353, 51);
            Name = "UASubscribeDataSetFilterLogicalControl";
            Size = new System.Drawing.Size(353, 51);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UASubscribeDataSetFilter _value;

        [NotNull]
        private TextBox writerGroupNameTextBox;

        [NotNull]
        private TextBox dataSetWriterNameTextBox;
    }
}
