using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// A control to display/set the expert parameters of a <see cref="UABrokerDataSetReaderTransportParameters"/>: the
    /// resource URI and the authentication profile URI.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UABrokerDataSetReaderTransportParametersExpertControl : UserValueControl
    {
        public UABrokerDataSetReaderTransportParametersExpertControl()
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
                    _value.ResourceUriString = resourceUriStringTextBox.Text;
                    _value.AuthenticationProfileUriString = authenticationProfileUriStringTextBox.Text;
                }
                return _value;
            }
            set
            {
                _value = value;
                resourceUriStringTextBox.Text = value?.ResourceUriString ?? "";
                authenticationProfileUriStringTextBox.Text = value?.AuthenticationProfileUriString ?? "";
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override int PageId => 1100;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UABrokerDataSetReaderTransportParameters)value;

        protected override void OnRequestReadWriteChanged(bool oldValue)
        {
            base.OnRequestReadWriteChanged(oldValue);
            resourceUriStringTextBox.ReadOnly = !RequestReadWrite;
            authenticationProfileUriStringTextBox.ReadOnly = !RequestReadWrite;
        }

        private void InitializeComponent()
        {
            resourceUriStringTextBox = new TextBox { Location = new System.Drawing.Point(160, 0), Name = "resourceUriStringTextBox", Size = new System.Drawing.Size(226, 20), TabIndex = 1 };
            authenticationProfileUriStringTextBox = new TextBox { Location = new System.Drawing.Point(160, 26), Name = "authenticationProfileUriStringTextBox", Size = new System.Drawing.Size(226, 20), TabIndex = 3 };
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 3), Text = "&Resource URI:", TabIndex = 0 });
            Controls.Add(resourceUriStringTextBox);
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 29), Text = "&Authentication profile URI:", TabIndex = 2 });
            Controls.Add(authenticationProfileUriStringTextBox);
            Name = "UABrokerDataSetReaderTransportParametersExpertControl";
            Size = new System.Drawing.Size(390, 50);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UABrokerDataSetReaderTransportParameters _value;

        [NotNull]
        private TextBox resourceUriStringTextBox;

        [NotNull]
        private TextBox authenticationProfileUriStringTextBox;
    }
}
