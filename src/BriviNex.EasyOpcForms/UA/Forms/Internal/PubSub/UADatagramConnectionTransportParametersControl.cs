using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Networking.Internal;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// A control to display/set a <see cref="UADatagramConnectionTransportParameters"/>: the discovery address.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UADatagramConnectionTransportParametersControl : UserValueControl
    {
        public UADatagramConnectionTransportParametersControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameters being edited; the discovery address control edits the address that the parameters hold.
        /// </summary>
        [CanBeNull]
        public UADatagramConnectionTransportParameters Value
        {
            get
            {
                if (_value != null && RequestReadWrite)
                    _value.DiscoveryResourceAddress = discoveryResourceAddressControl.Value;
                return _value;
            }
            set
            {
                _value = value;
                discoveryResourceAddressControl.Value = value?.DiscoveryResourceAddress;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UADatagramConnectionTransportParameters)value;

        protected override void OnRequestReadWriteChanged(bool oldValue)
        {
            base.OnRequestReadWriteChanged(oldValue);
            discoveryResourceAddressControl.RequestReadWrite = RequestReadWrite;
        }

        private void InitializeComponent()
        {
            discoveryResourceAddressControl = new ResourceAddressControl
            {
                Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right,
                Location = new System.Drawing.Point(0, 20), Name = "discoveryResourceAddressControl", TabIndex = 1
            };
            SuspendLayout();
            Controls.Add(new System.Windows.Forms.Label { AutoSize = true, Location = new System.Drawing.Point(3, 3), Text = "Discovery address:", TabIndex = 0 });
            Controls.Add(discoveryResourceAddressControl);
            Name = "UADatagramConnectionTransportParametersControl";
            Size = new System.Drawing.Size(410, 70);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UADatagramConnectionTransportParameters _value;

        [NotNull]
        private ResourceAddressControl discoveryResourceAddressControl;
    }
}
