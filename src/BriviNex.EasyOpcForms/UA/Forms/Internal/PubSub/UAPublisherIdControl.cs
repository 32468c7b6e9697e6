using System;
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
    /// A control for editing a <see cref="UAPublisherId"/>: its type and its identifier.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [ToolboxItem(false)]
    public class UAPublisherIdControl : UserValueControl
    {
        public UAPublisherIdControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the publisher Id. A publisher Id is immutable here: reading the value gives a new one built from
        /// the inputs; when the identifier does not fit the type, the last one set is returned.
        /// </summary>
        [CanBeNull]
        public UAPublisherId Value
        {
            get
            {
                if (_value == null)
                    return null;
                var type = (UAPublisherIdType?)publisherIdTypeComboBox.Value ?? UAPublisherIdType.None;
                // The constructor would take an empty string as a (null) identifier; it does not fit the String type.
                if (type == UAPublisherIdType.String && identifierTextBox.Text.Length == 0)
                    return _value;
                try
                {
                    // The constructor converts the text to the type (ignoring the text for None), and rejects zero.
                    return new UAPublisherId(type, identifierTextBox.Text);
                }
                catch (Exception exception) when (exception is FormatException || exception is OverflowException || exception is ArgumentException)
                {
                    return _value;
                }
            }
            set
            {
                _value = value;
                publisherIdTypeComboBox.Value = value?.PublisherIdType ?? UAPublisherIdType.None;
                identifierTextBox.Text = (value == null || value.IsNull) ? ""
                    : value.PublisherIdType == UAPublisherIdType.String ? value.StringIdentifier : value.NumericIdentifierString;
                publisherIdTypeComboBox.Enabled = value != null;
                identifierTextBox.Enabled = value != null;
            }
        }

        public override bool IsNullable => false;
        public override bool IsPolymorphic => false;
        public override bool IsReadWrite => true;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (UAPublisherId)value;

        private void InitializeComponent()
        {
            publisherIdTypeComboBox = new EnumComboBox
            {
                EnumType = typeof(UAPublisherIdType), Location = new System.Drawing.Point(0, 0),
                Name = "publisherIdTypeComboBox", Size = new System.Drawing.Size(80, 21), TabIndex = 0
            };
            identifierTextBox = new TextBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new System.Drawing.Point(86, 0),
                Name = "identifierTextBox", Size = new System.Drawing.Size(160, 20), TabIndex = 1
            };
            SuspendLayout();
            Controls.Add(publisherIdTypeComboBox);
            Controls.Add(identifierTextBox);
            MinimumSize = new System.Drawing.Size(200, 22);
            Name = "UAPublisherIdControl";
            Size = new System.Drawing.Size(246, 22);
            ResumeLayout(false);
            PerformLayout();
        }

        [CanBeNull]
        private UAPublisherId _value;

        [NotNull]
        private EnumComboBox publisherIdTypeComboBox;

        [NotNull]
        private TextBox identifierTextBox;
    }
}
