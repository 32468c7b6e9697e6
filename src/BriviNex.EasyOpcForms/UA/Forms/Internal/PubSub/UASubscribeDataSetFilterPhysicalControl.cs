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
    /// User control for <see cref="UASubscribeDataSetFilter"/>, using Physical style: the publisher Id, the writer
    /// group Id and the dataset writer Id.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UASubscribeDataSetFilterPhysicalControl : UserValueControl
    {
        public UASubscribeDataSetFilterPhysicalControl()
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
                    _value.PublisherId = publisherIdControl.Value ?? UAPublisherId.Null;
                    _value.WriterGroupDescriptor.WriterGroupId = (int)writerGroupIdNumericUpDown.Value;
                    _value.DataSetWriterDescriptor.DataSetWriterId = (int)dataSetWriterIdNumericUpDown.Value;
                }
                return _value;
            }
            set
            {
                _value = value;
                publisherIdControl.Value = value?.PublisherId;
                writerGroupIdNumericUpDown.Value = value?.WriterGroupDescriptor.WriterGroupId ?? 0;
                dataSetWriterIdNumericUpDown.Value = value?.DataSetWriterDescriptor.DataSetWriterId ?? 0;
                bool enabled = value != null;
                publisherIdControl.Enabled = enabled;
                writerGroupIdNumericUpDown.Enabled = enabled;
                dataSetWriterIdNumericUpDown.Enabled = enabled;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;
        public override int PageId => 200;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UASubscribeDataSetFilter)value;

        private void InitializeComponent()
        {
            publisherIdControl = new UAPublisherIdControl { Location = new System.Drawing.Point(130, 0), Name = "publisherIdControl", TabIndex = 1 };
            writerGroupIdNumericUpDown = new NumericUpDown { Location = new System.Drawing.Point(130, 26), Maximum = 65535, Name = "writerGroupIdNumericUpDown", Size = new System.Drawing.Size(80, 20), TabIndex = 3 };
            dataSetWriterIdNumericUpDown = new NumericUpDown { Location = new System.Drawing.Point(130, 52), Maximum = 65535, Name = "dataSetWriterIdNumericUpDown", Size = new System.Drawing.Size(80, 20), TabIndex = 5 };
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 4), Text = "&Publisher Id:", TabIndex = 0 });
            Controls.Add(publisherIdControl);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 28), Text = "&Writer group Id:", TabIndex = 2 });
            Controls.Add(writerGroupIdNumericUpDown);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 54), Text = "&Dataset writer Id:", TabIndex = 4 });
            Controls.Add(dataSetWriterIdNumericUpDown);
            MinimumSize = new System.Drawing.Size(353, 75);
            Name = "UASubscribeDataSetFilterPhysicalControl";
            Size = new System.Drawing.Size(418, 75);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UASubscribeDataSetFilter _value;

        [NotNull]
        private UAPublisherIdControl publisherIdControl;

        [NotNull]
        private NumericUpDown writerGroupIdNumericUpDown;

        [NotNull]
        private NumericUpDown dataSetWriterIdNumericUpDown;
    }
}
