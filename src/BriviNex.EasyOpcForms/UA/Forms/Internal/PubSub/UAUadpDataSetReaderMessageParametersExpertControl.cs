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
    /// A control for editing the expert parameters of <see cref="UAUadpDataSetReaderMessageParameters"/>: the timing
    /// (publishing interval, receive and processing offsets) and the content masks.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UAUadpDataSetReaderMessageParametersExpertControl : UserValueControl
    {
        public UAUadpDataSetReaderMessageParametersExpertControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameters being edited; reading the value writes the inputs into the same object.
        /// </summary>
        [CanBeNull]
        public UAUadpDataSetReaderMessageParameters Value
        {
            get
            {
                if (_value != null)
                {
                    _value.PublishingInterval = publishingIntervalMillisecondsInput.Value;
                    _value.ReceiveOffset = receiveOffsetMillisecondsInput.Value;
                    _value.ProcessingOffset = processingOffsetMillisecondsInput.Value;
                    _value.NetworkMessageContentMask = (UAUadpNetworkMessageContentMask?)networkMessageContentMaskListView.Value ?? 0;
                    _value.DataSetMessageContentMask = (UAUadpDataSetMessageContentMask?)dataSetMessageContentMaskListView.Value ?? 0;
                }
                return _value;
            }
            set
            {
                _value = value;
                publishingIntervalMillisecondsInput.Value = value?.PublishingInterval ?? 0;
                receiveOffsetMillisecondsInput.Value = value?.ReceiveOffset ?? 0;
                processingOffsetMillisecondsInput.Value = value?.ProcessingOffset ?? 0;
                networkMessageContentMaskListView.Value = value?.NetworkMessageContentMask ?? 0;
                dataSetMessageContentMaskListView.Value = value?.DataSetMessageContentMask ?? 0;
                Enabled = value != null;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;
        public override int PageId => 1100;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UAUadpDataSetReaderMessageParameters)value;

        private void InitializeComponent()
        {
            publishingIntervalMillisecondsInput = new MillisecondsInput { Minimum = 0, Location = new System.Drawing.Point(130, 0), Name = "publishingIntervalMillisecondsInput", Size = new System.Drawing.Size(100, 20), TabIndex = 1 };
            receiveOffsetMillisecondsInput = new MillisecondsInput { Minimum = 0, Location = new System.Drawing.Point(130, 26), Name = "receiveOffsetMillisecondsInput", Size = new System.Drawing.Size(100, 20), TabIndex = 3 };
            processingOffsetMillisecondsInput = new MillisecondsInput { Minimum = 0, Location = new System.Drawing.Point(130, 52), Name = "processingOffsetMillisecondsInput", Size = new System.Drawing.Size(100, 20), TabIndex = 5 };
            networkMessageContentMaskListView = new FlagsEnumListView
            {
                EnumType = typeof(UAUadpNetworkMessageContentMask), Location = new System.Drawing.Point(0, 96),
                Name = "networkMessageContentMaskListView", Size = new System.Drawing.Size(190, 110), TabIndex = 8
            };
            dataSetMessageContentMaskListView = new FlagsEnumListView
            {
                EnumType = typeof(UAUadpDataSetMessageContentMask), Location = new System.Drawing.Point(198, 96),
                Name = "dataSetMessageContentMaskListView", Size = new System.Drawing.Size(190, 110), TabIndex = 10
            };
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 3), Text = "&Publishing interval (ms):", TabIndex = 0 });
            Controls.Add(publishingIntervalMillisecondsInput);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 29), Text = "&Receive offset (ms):", TabIndex = 2 });
            Controls.Add(receiveOffsetMillisecondsInput);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 55), Text = "Pr&ocessing offset (ms):", TabIndex = 4 });
            Controls.Add(processingOffsetMillisecondsInput);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(0, 80), Text = "&Network message content:", TabIndex = 7 });
            Controls.Add(networkMessageContentMaskListView);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(198, 80), Text = "&Dataset message content:", TabIndex = 9 });
            Controls.Add(dataSetMessageContentMaskListView);
            Name = "UAUadpDataSetReaderMessageParametersExpertControl";
            Size = new System.Drawing.Size(390, 210);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UAUadpDataSetReaderMessageParameters _value;

        [NotNull]
        private MillisecondsInput publishingIntervalMillisecondsInput;

        [NotNull]
        private MillisecondsInput receiveOffsetMillisecondsInput;

        [NotNull]
        private MillisecondsInput processingOffsetMillisecondsInput;

        [NotNull]
        private FlagsEnumListView networkMessageContentMaskListView;

        [NotNull]
        private FlagsEnumListView dataSetMessageContentMaskListView;
    }
}
