using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// A control to display/set a <see cref="UABrokerDataSetReaderTransportParameters"/>: the queue names and the
    /// requested delivery guarantee.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UABrokerDataSetReaderTransportParametersControl : UserValueControl
    {
        public UABrokerDataSetReaderTransportParametersControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameters being edited; in read-write mode, reading the value writes the inputs into the same object.
        /// </summary>
        [CanBeNull]
        public UABrokerDataSetReaderTransportParameters Value
        {
            get
            {
                if (_value != null && RequestReadWrite)
                {
                    _value.QueueName = queueNameTextBox.Text;
                    _value.MetaDataQueueName = metaDataQueueNameTextBox.Text;
                    if (requestedDeliveryGuaranteeComboBox.Value is UABrokerTransportQualityOfService deliveryGuarantee)
                        _value.RequestedDeliveryGuarantee = deliveryGuarantee;
                }
                return _value;
            }
            set
            {
                _value = value;
                queueNameTextBox.Text = value?.QueueName ?? "";
                metaDataQueueNameTextBox.Text = value?.MetaDataQueueName ?? "";
                requestedDeliveryGuaranteeComboBox.Value = value?.RequestedDeliveryGuarantee;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UABrokerDataSetReaderTransportParameters)value;

        protected override void OnRequestReadWriteChanged(bool oldValue)
        {
            base.OnRequestReadWriteChanged(oldValue);
            queueNameTextBox.ReadOnly = !RequestReadWrite;
            metaDataQueueNameTextBox.ReadOnly = !RequestReadWrite;
            requestedDeliveryGuaranteeComboBox.Enabled = RequestReadWrite;
        }

        private void InitializeComponent()
        {
            queueNameTextBox = new TextBox { Location = new System.Drawing.Point(150, 0), Name = "queueNameTextBox", Size = new System.Drawing.Size(236, 20), TabIndex = 1 };
            metaDataQueueNameTextBox = new TextBox { Location = new System.Drawing.Point(150, 26), Name = "metaDataQueueNameTextBox", Size = new System.Drawing.Size(236, 20), TabIndex = 3 };
            requestedDeliveryGuaranteeComboBox = new EnumComboBox { EnumType = typeof(UABrokerTransportQualityOfService), Location = new System.Drawing.Point(150, 52), Name = "requestedDeliveryGuaranteeComboBox", Size = new System.Drawing.Size(150, 21), TabIndex = 5 };
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 3), Text = "&Queue name:", TabIndex = 0 });
            Controls.Add(queueNameTextBox);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 29), Text = "&Metadata queue name:", TabIndex = 2 });
            Controls.Add(metaDataQueueNameTextBox);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 55), Text = "Requested &delivery guarantee:", TabIndex = 4 });
            Controls.Add(requestedDeliveryGuaranteeComboBox);
            CausesValidation = false;
            MinimumSize = new System.Drawing.Size(390, 81);
            Name = "UABrokerDataSetReaderTransportParametersControl";
            Size = new System.Drawing.Size(390, 97);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UABrokerDataSetReaderTransportParameters _value;

        [NotNull]
        private TextBox queueNameTextBox;

        [NotNull]
        private TextBox metaDataQueueNameTextBox;

        [NotNull]
        private EnumComboBox requestedDeliveryGuaranteeComboBox;
    }
}
