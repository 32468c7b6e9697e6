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
    /// User control for <see cref="UAPubSubConnectionDescriptor"/>, using Logical style: the connection name.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UAPubSubConnectionDescriptorLogicalControl : UserValueControl
    {
        public UAPubSubConnectionDescriptorLogicalControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The connection descriptor being edited; reading the value writes the name into the same object.
        /// </summary>
        [CanBeNull]
        public UAPubSubConnectionDescriptor Value
        {
            get
            {
                if (_value != null)
                    _value.Name = connectionNameTextBox.Text;
                return _value;
            }
            set
            {
                _value = value;
                connectionNameTextBox.Text = value?.Name ?? "";
                connectionNameTextBox.Enabled = value != null;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;
        public override int PageId => 220;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UAPubSubConnectionDescriptor)value;

        private void InitializeComponent()
        {
            connectionNameTextBox = new TextBox { Location = new System.Drawing.Point(130, 3), Name = "connectionNameTextBox", Size = new System.Drawing.Size(220, 20), TabIndex = 1 };
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(3, 6), Text = "&Connection name:", TabIndex = 0 });
            Controls.Add(connectionNameTextBox);
            MinimumSize = new System.Drawing.Size(353, 30);
            Name = "UAPubSubConnectionDescriptorLogicalControl";
            Size = new System.Drawing.Size(353, 30);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UAPubSubConnectionDescriptor _value;

        [NotNull]
        private TextBox connectionNameTextBox;
    }
}
