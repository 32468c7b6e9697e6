// UAAttributePointSubscribeParametersAdvancedControl places it and reads and sets Value; made like
// UAMonitoringParametersAdvancedControl beside it.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// User control for OPC-UA subscription parameters (publishing interval and priority).
    /// </summary>
    [BriviNex.BaseLib.Annotations.DesignableAttribute(false)]
    [DisplayName("OPC-UA Subscription Parameters Control")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class UASubscriptionParametersControl : UserControl
    {
        public UASubscriptionParametersControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The current value of OPC-UA subscription parameters.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UASubscriptionParameters Value
        {
            // Reading the value copies the editor state into the instance that was last set. With no
            // instance set, null is returned.
            get
            {
                if (_value != null)
                {
                    _value.PublishingInterval = publishingIntervalInput.Int32Value;
                    _value.Priority = (byte) priorityNumericUpDown.Value;
                }
                return _value;
            }
            set
            {
                // Setting null leaves the editors showing whatever they held before.
                _value = value;
                if (_value != null)
                {
                    publishingIntervalInput.Int32Value = _value.PublishingInterval;
                    priorityNumericUpDown.Value = _value.Priority;
                }
            }
        }

        [CanBeNull] private UASubscriptionParameters _value;

        private void InitializeComponent()
        {
            this.publishingIntervalLabel = new Label { AutoSize = true, Location = new Point(3, 6), Text = "&Publishing interval (ms):" };
            this.publishingIntervalInput = new TimeSpanInput();
            ((ISupportInitialize)this.publishingIntervalInput).BeginInit();
            this.publishingIntervalInput.TextBoxesToDisplay = BriviNex.BaseLib.Time.TimeUnits.Milliseconds;
            this.publishingIntervalInput.LastUnitDecimalPlaces = 0;
            this.publishingIntervalInput.Location = new Point(150, 3);
            this.publishingIntervalInput.Name = "publishingIntervalInput";
            ((ISupportInitialize)this.publishingIntervalInput).EndInit();
            this.priorityLabel = new Label { AutoSize = true, Location = new Point(3, 93), Text = "P&riority:" };
            this.priorityNumericUpDown = new NumericUpDown { Location = new Point(150, 90), Maximum = byte.MaxValue, Name = "priorityNumericUpDown" };
            this.Controls.Add(this.publishingIntervalLabel);
            this.Controls.Add(this.publishingIntervalInput);
            this.Controls.Add(this.priorityLabel);
            this.Controls.Add(this.priorityNumericUpDown);
            this.Name = "UASubscriptionParametersControl";
            this.Size = new Size(410, 113);
        }

        [NotNull] private Label publishingIntervalLabel;
        [NotNull] internal TimeSpanInput publishingIntervalInput;
        [NotNull] private Label priorityLabel;
        [NotNull] internal NumericUpDown priorityNumericUpDown;
    }
}
