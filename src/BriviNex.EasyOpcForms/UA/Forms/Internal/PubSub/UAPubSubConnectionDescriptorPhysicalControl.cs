using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Networking.Internal;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// User control for <see cref="UAPubSubConnectionDescriptor"/>, using Physical style: the resource address, the
    /// transport profile URI and the connection transport parameters.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UAPubSubConnectionDescriptorPhysicalControl : UserValueControl
    {
        public UAPubSubConnectionDescriptorPhysicalControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The connection descriptor being edited; reading the value writes the inputs into the same object.
        /// </summary>
        [CanBeNull]
        public UAPubSubConnectionDescriptor Value
        {
            get
            {
                if (_value != null)
                {
                    // The address and the transport parameters controls edit the objects that the descriptor holds.
                    _value.ResourceAddress = resourceAddressControl.Value;
                    _value.TransportProfileUriString = transportProfileUriStringTextBox.Text;
                    _value.DatagramConnectionTransportParameters = datagramConnectionTransportParametersControl.Value;
                    _value.BrokerConnectionTransportParameters = brokerConnectionTransportParametersControl.Value;
                }
                return _value;
            }
            set
            {
                _value = value;
                // A network address other than a resource address is not edited here (the control shows none).
                resourceAddressControl.Value = value?.ResourceAddress;
                transportProfileUriStringTextBox.Text = value?.TransportProfileUriString ?? "";
                datagramConnectionTransportParametersControl.Value = value?.DatagramConnectionTransportParameters;
                brokerConnectionTransportParametersControl.Value = value?.BrokerConnectionTransportParameters;
                transportParametersTabControl.SelectedTab =
                    value?.BrokerConnectionTransportParameters != null ? brokerTabPage : datagramTabPage;
                resourceAddressControl.Enabled = value != null;
                transportProfileUriStringTextBox.Enabled = value != null;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;
        public override int PageId => 200;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UAPubSubConnectionDescriptor)value;

        private void InitializeComponent()
        {
            resourceAddressControl = new ResourceAddressControl
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Location = new System.Drawing.Point(0, 0), Name = "resourceAddressControl", TabIndex = 0
            };
            transportProfileUriStringTextBox = new TextBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Location = new System.Drawing.Point(130, 50), Name = "transportProfileUriStringTextBox", Size = new System.Drawing.Size(285, 20), TabIndex = 2
            };
            datagramConnectionTransportParametersControl = new UADatagramConnectionTransportParametersControl { Dock = DockStyle.Fill, Name = "datagramConnectionTransportParametersControl" };
            brokerConnectionTransportParametersControl = new UABrokerConnectionTransportParametersControl { Dock = DockStyle.Fill, Name = "brokerConnectionTransportParametersControl" };
            datagramTabPage = new TabPage { Name = "datagramTabPage", Text = "Datagram" };
            brokerTabPage = new TabPage { Name = "brokerTabPage", Text = "Broker" };
            datagramTabPage.Controls.Add(datagramConnectionTransportParametersControl);
            brokerTabPage.Controls.Add(brokerConnectionTransportParametersControl);
            transportParametersTabControl = new TabControl
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Location = new System.Drawing.Point(0, 78), Name = "transportParametersTabControl", Size = new System.Drawing.Size(421, 135), TabIndex = 3
            };
            transportParametersTabControl.TabPages.Add(datagramTabPage);
            transportParametersTabControl.TabPages.Add(brokerTabPage);
            SuspendLayout();
            Controls.Add(resourceAddressControl);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 53), Text = "&Transport profile URI:", TabIndex = 1 });
            Controls.Add(transportProfileUriStringTextBox);
            Controls.Add(transportParametersTabControl);
            MinimumSize = new System.Drawing.Size(421, 200);
            Name = "UAPubSubConnectionDescriptorPhysicalControl";
            Size = new System.Drawing.Size(421, 213);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UAPubSubConnectionDescriptor _value;

        [NotNull]
        private ResourceAddressControl resourceAddressControl;

        [NotNull]
        private TextBox transportProfileUriStringTextBox;

        [NotNull]
        private TabControl transportParametersTabControl;

        [NotNull]
        private TabPage datagramTabPage;

        [NotNull]
        private TabPage brokerTabPage;

        [NotNull]
        private UADatagramConnectionTransportParametersControl datagramConnectionTransportParametersControl;

        [NotNull]
        private UABrokerConnectionTransportParametersControl brokerConnectionTransportParametersControl;
    }
}
