using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// User control for less frequently used OPC-UA monitoring parameters.
    /// </summary>
    [BriviNex.BaseLib.Annotations.DesignableAttribute(false)]
    [DisplayName("OPC-UA Monitoring Parameters Advanced Control")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class UAMonitoringParametersAdvancedControl : UserValueControl
    {
        #region Construction and Initialization
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAMonitoringParametersAdvancedControl()
            : base()
        {
            // This call is necessary by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// The current value of OPC-UA monitoring parameters.
        /// </summary>
        [CanBeNull]
        public UAMonitoringParameters Value
        {
            // Reading the value copies the editor state into the instance that was last set, so
            // the caller's object is changed in place. With no instance set, the editor contents
            // are ignored and null is returned.
            get
            {
                if (_value != null)
                {
                    // The cast drops any fraction. The designer caps Maximum at int.MaxValue, so
                    // the result fits in an int.
                    _value.QueueSize = (int) queueSizeNumericUpDown.Value;
                    _value.DiscardOldest = discardOldestCheckBox.Checked;
                }
                return _value;
            }
            set
            {
                // The reference is kept rather than a copy, and later reads write into it. Setting
                // null leaves the editors showing whatever they held before.
                this._value = value;
                if (_value != null)
                {
                    queueSizeNumericUpDown.Value = _value.QueueSize;
                    discardOldestCheckBox.Checked = _value.DiscardOldest;
                }
            }
        }


        #region IValuePropertyControl Members

        /// <summary>
        /// Determines whether the control can be used to represent <b>null</b> value.
        /// </summary>
        public override bool IsNullable { get { return false; } }

        /// <summary>
        /// Determines whether the control handles polymorphic values.
        /// </summary>
        public override bool IsPolymorphic { get { return false; } }

        /// <summary>
        /// Determines whether the control is used to represent read-write or read-only values.
        /// </summary>
        public override bool IsReadWrite { get { return true; } }

        /// <summary>
        /// Wanted number of the tab page to display the control.
        /// </summary>
        public override int PageId { get { return 900; } }

        /// <summary>
        /// Retrieves the current value from the user control.
        /// </summary>
        [CanBeNull]
        public override object GetControlValue()
        {
            // Goes through the Value getter, so the returned object already carries the current
            // queue size and discard flag.
            return Value;
        }

        /// <summary>
        /// Initializes the user control by the provided value.
        /// </summary>
        /// <param name="value">
        /// Value to initialize the user control by.
        /// </param>
        public override void SetControlValue([CanBeNull] object value)
        {
            // Null passes through the cast. Any other type than UAMonitoringParameters throws
            // InvalidCastException.
            Value = (UAMonitoringParameters)value;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Current value.
        /// </summary>
        [CanBeNull] private UAMonitoringParameters _value;
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAMonitoringParametersAdvancedControl));
            this.label1 = new System.Windows.Forms.Label();
            this.queueSizeNumericUpDown = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonNumericUpDown();
            this.discardOldestCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // queueSizeNumericUpDown
            // 
            resources.ApplyResources(this.queueSizeNumericUpDown, "queueSizeNumericUpDown");
            this.queueSizeNumericUpDown.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.queueSizeNumericUpDown.Name = "queueSizeNumericUpDown";
            // 
            // discardOldestCheckBox
            // 
            resources.ApplyResources(this.discardOldestCheckBox, "discardOldestCheckBox");
            this.discardOldestCheckBox.Name = "discardOldestCheckBox";
            this.discardOldestCheckBox.UseVisualStyleBackColor = true;
            // 
            // UAMonitoringParametersAdvancedControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.discardOldestCheckBox);
            this.Controls.Add(this.queueSizeNumericUpDown);
            this.Controls.Add(this.label1);
            this.Name = "UAMonitoringParametersAdvancedControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull] private System.ComponentModel.IContainer components;

        [NotNull] private System.Windows.Forms.Label label1;
        [NotNull] private KryptonNumericUpDown queueSizeNumericUpDown;
        [NotNull] private System.Windows.Forms.CheckBox discardOldestCheckBox;

        #endregion
    }
}
