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
    /// A control for editing <see cref="UAJsonDataSetReaderMessageParameters"/>: the network message and dataset
    /// message content masks.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UAJsonDataSetReaderMessageParametersControl : UserValueControl
    {
        public UAJsonDataSetReaderMessageParametersControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameters being edited; reading the value writes the masks into the same object.
        /// </summary>
        [CanBeNull]
        public UAJsonDataSetReaderMessageParameters Value
        {
            get
            {
                if (_value != null)
                {
                    _value.NetworkMessageContentMask = (UAJsonNetworkMessageContentMask?)networkMessageContentMaskListView.Value ?? 0;
                    _value.DataSetMessageContentMask = (UAJsonDataSetMessageContentMask?)dataSetMessageContentMaskListView.Value ?? 0;
                }
                return _value;
            }
            set
            {
                _value = value;
                networkMessageContentMaskListView.Value = value?.NetworkMessageContentMask ?? 0;
                dataSetMessageContentMaskListView.Value = value?.DataSetMessageContentMask ?? 0;
                networkMessageContentMaskListView.Enabled = value != null;
                dataSetMessageContentMaskListView.Enabled = value != null;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UAJsonDataSetReaderMessageParameters)value;

        private void InitializeComponent()
        {
            networkMessageContentMaskListView = new FlagsEnumListView
            {
                EnumType = typeof(UAJsonNetworkMessageContentMask), Location = new System.Drawing.Point(0, 18),
                Name = "networkMessageContentMaskListView", Size = new System.Drawing.Size(190, 210), TabIndex = 1
            };
            dataSetMessageContentMaskListView = new FlagsEnumListView
            {
                EnumType = typeof(UAJsonDataSetMessageContentMask), Location = new System.Drawing.Point(198, 18),
                Name = "dataSetMessageContentMaskListView", Size = new System.Drawing.Size(190, 210), TabIndex = 3
            };
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(0, 2), Text = "&Network message content:", TabIndex = 0 });
            Controls.Add(networkMessageContentMaskListView);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(198, 2), Text = "&Dataset message content:", TabIndex = 2 });
            Controls.Add(dataSetMessageContentMaskListView);
            MinimumSize = new System.Drawing.Size(390, 233);
            Name = "UAJsonDataSetReaderMessageParametersControl";
            Size = new System.Drawing.Size(390, 233);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UAJsonDataSetReaderMessageParameters _value;

        [NotNull]
        private FlagsEnumListView networkMessageContentMaskListView;

        [NotNull]
        private FlagsEnumListView dataSetMessageContentMaskListView;
    }
}
