/*
 * Edits the sampling interval and optional data-change filter of a UAMonitoringParameters object
 * held in _value. The Value setter, reached through SetControlValue, copies the object's settings
 * into the input controls and clamps deadband values so the controls accept them. The Value
 * getter, reached through GetControlValue, writes the controls back into that same object and
 * returns it, replacing its DataChangeFilter with a newly built filter or with null. Trigger and
 * deadband-type radio buttons sit in two separate panels, so they form independent groups. Event
 * handlers enable the filter inputs to match the checkbox and show only the inputs for the chosen
 * deadband type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Time;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// User control for basic OPC-UA monitoring parameters.
    /// </summary>
    [BriviNex.BaseLib.Annotations.DesignableAttribute(false)]
    [DisplayName("OPC-UA Monitoring Parameters Basic Control")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class UAMonitoringParametersBasicControl : UserValueControl
    {
        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAMonitoringParametersBasicControl()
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
            get
            {
                // With no object set, the getter returns null and reads nothing from the controls;
                // otherwise it returns the instance passed to the setter, updated in place.
                if (_value != null)
                {
                    _value.SamplingInterval = samplingIntervalInput.Int32Value;

                    // A new filter is built on every read, so the previous DataChangeFilter is
                    // replaced rather than edited; with the checkbox cleared the property becomes
                    // null.
                    UADataChangeFilter value = null;
                    if (dataChangeFilterCheckBox.Checked)
                    {
                        value = new UADataChangeFilter();
                        // The three trigger buttons share triggerPanel, so at most one is checked;
                        // if none is, Trigger keeps whatever value the new filter starts with.
                        if (statusRadioButton.Checked)
                        {
                            value.Trigger = UADataChangeTrigger.Status;
                        }
                        else if (statusValueRadioButton.Checked)
                        {
                            value.Trigger = UADataChangeTrigger.StatusValue;
                        }
                        else if (statusValueTimestampRadioButton.Checked)
                        {
                            value.Trigger = UADataChangeTrigger.StatusValueTimestamp;
                        }

                        // The deadband buttons sit in their own panel, so this choice is
                        // independent of the trigger choice; for None, DeadbandValue is left as
                        // the new filter's own value.
                        if (noneRadioButton.Checked)
                        {
                            value.DeadbandType = UADeadbandType.None;
                        }
                        else if (absoluteRadioButton.Checked)
                        {
                            value.DeadbandType = UADeadbandType.Absolute;
                            // The up-down holds a decimal, so it is converted to double here; the
                            // reverse conversion in the setter needs clamping.
                            value.DeadbandValue = (double) absoluteDeadbandNumericUpDown.Value;
                        }
                        else if (percentRadioButton.Checked)
                        {
                            value.DeadbandType = UADeadbandType.Percent;
                            value.DeadbandValue = percentDeadbandInput.Value;
                        }
                    }
                    _value.DataChangeFilter = value;
                }
                return _value;
            }
            set
            {
                // The reference is stored before the controls are updated; a null value is stored
                // as null and leaves every control showing its previous state.
                _value = value;
                if (_value != null)
                {
                    samplingIntervalInput.Int32Value = _value.SamplingInterval;

                    UADataChangeFilter dataChangeFilter = _value.DataChangeFilter;
                    // Assigning Checked in code raises CheckedChanged, not the Click event that
                    // dataChangeFilterCheckBox_Click handles, so the inputs' Enabled state follows
                    // user clicks.
                    dataChangeFilterCheckBox.Checked = (dataChangeFilter != null);
                    if (dataChangeFilter != null)
                    {
                        // A trigger value not listed here leaves the trigger buttons as they were.
                        switch (dataChangeFilter.Trigger)
                        {
                            case UADataChangeTrigger.Status:
                                statusRadioButton.Checked = true;
                                break;
                            case UADataChangeTrigger.StatusValue:
                                statusValueRadioButton.Checked = true;
                                break;
                            case UADataChangeTrigger.StatusValueTimestamp:
                                statusValueTimestampRadioButton.Checked = true;
                                break;
                        }

                        switch (dataChangeFilter.DeadbandType)
                        {
                            case UADeadbandType.None:
                                noneRadioButton.Checked = true;
                                break;
                            case UADeadbandType.Absolute:
                                absoluteRadioButton.Checked = true;
                                // Casting a double outside decimal's range to decimal throws
                                // OverflowException, so the value is first clamped to
                                // decimal.MinValue..decimal.MaxValue; for example 1e30 becomes
                                // decimal.MaxValue, about 7.9e28.
                                var adjustedAbsoluteDeadbandValue = (decimal)Math.Max(
                                    (double)decimal.MinValue, Math.Min(dataChangeFilter.DeadbandValue, (double)decimal.MaxValue));
                                // NumericUpDown.Value throws ArgumentOutOfRangeException outside
                                // Minimum..Maximum, so the value is clamped again to the control's
                                // own range; a value below Minimum becomes Minimum.
                                absoluteDeadbandNumericUpDown.Value
                                    = Math.Max(absoluteDeadbandNumericUpDown.Minimum, Math.Min(adjustedAbsoluteDeadbandValue, absoluteDeadbandNumericUpDown.Maximum));
                                break;
                            case UADeadbandType.Percent:
                                percentRadioButton.Checked = true;
                                // Clamped to float's range first so the cast gives a finite
                                // number, then to 0..100 below: 150 becomes 100 and -3 becomes 0.
                                var adjustedPercentDeadbandValue = (float)Math.Max(
                                    (double)float.MinValue, Math.Min(dataChangeFilter.DeadbandValue, (double)float.MaxValue));
                                percentDeadbandInput.Value
                                    = Math.Max(0f, Math.Min(adjustedPercentDeadbandValue, 100f));
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the user clicks the checkbox, after the click has toggled Checked, and enables
        /// or disables every filter label and input together to match it.
        /// </summary>
        private void dataChangeFilterCheckBox_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            bool enabled = dataChangeFilterCheckBox.Checked;
            triggerLabel.Enabled = statusRadioButton.Enabled =
                statusValueRadioButton.Enabled = statusValueTimestampRadioButton.Enabled = enabled;
            deadbandTypeLabel.Enabled = noneRadioButton.Enabled =
                absoluteRadioButton.Enabled = percentRadioButton.Enabled = enabled;
            absoluteDeadbandNumericUpDown.Enabled = enabled;
            percentDeadbandInput.Enabled = enabled;
        }

        private void absoluteRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // CheckedChanged fires both when this button is checked and when another deadband
            // choice unchecks it, so the absolute label and up-down appear and disappear with the
            // selection.
            absoluteDeadbandValueLabel.Visible = absoluteRadioButton.Checked;
            absoluteDeadbandNumericUpDown.Visible = absoluteRadioButton.Checked;
        }

        private void percentRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Same pattern for the percent input; None needs no handler, since choosing it
            // unchecks the other two buttons and their handlers hide their inputs.
            percentDeadbandInput.Visible = percentRadioButton.Checked;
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
        public override int PageId { get { return 100; } }

        /// <summary>
        /// Retrieves the current value from the user control.
        /// </summary>
        [CanBeNull]
        public override object GetControlValue()
        {
            // Reading Value first writes the current control state into the held object, so this
            // call has that side effect and returns the instance given to SetControlValue, or
            // null.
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
            // A non-null object of another type throws InvalidCastException here; null passes
            // through and clears the held object.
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
            // Here components is created in InitializeComponent and toolTip1 is constructed with
            // it, so disposing the container also disposes the tooltip.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAMonitoringParametersBasicControl));
            this.samplingIntervalInput = new BriviNex.BaseLib.Forms.Common.TimeSpanInput();
            this.toolTip1 = new BriviNex.BaseLib.Forms.Common.ToolTip2(this.components);
            this.percentDeadbandInput = new BriviNex.BaseLib.Forms.Common.PercentInput();
            this.noneRadioButton = new System.Windows.Forms.RadioButton();
            this.absoluteRadioButton = new System.Windows.Forms.RadioButton();
            this.percentRadioButton = new System.Windows.Forms.RadioButton();
            this.statusRadioButton = new System.Windows.Forms.RadioButton();
            this.statusValueRadioButton = new System.Windows.Forms.RadioButton();
            this.statusValueTimestampRadioButton = new System.Windows.Forms.RadioButton();
            this.absoluteDeadbandNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.deadbandTypeLabel = new System.Windows.Forms.Label();
            this.triggerLabel = new System.Windows.Forms.Label();
            this.dataChangeFilterCheckBox = new System.Windows.Forms.CheckBox();
            this.samplingIntervalGroupBox = new System.Windows.Forms.GroupBox();
            this.dataChangeFilterGroupBox = new System.Windows.Forms.GroupBox();
            this.absoluteDeadbandValueLabel = new System.Windows.Forms.Label();
            this.deadbandTypePanel = new System.Windows.Forms.Panel();
            this.triggerPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.samplingIntervalInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.absoluteDeadbandNumericUpDown)).BeginInit();
            this.samplingIntervalGroupBox.SuspendLayout();
            this.dataChangeFilterGroupBox.SuspendLayout();
            this.deadbandTypePanel.SuspendLayout();
            this.triggerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // samplingIntervalInput
            // 
            this.samplingIntervalInput.AllowDisabling = true;
            resources.ApplyResources(this.samplingIntervalInput, "samplingIntervalInput");
            this.samplingIntervalInput.DoubleValue = 1D;
            this.samplingIntervalInput.LastUnitDecimalPlaces = 0;
            this.samplingIntervalInput.Name = "samplingIntervalInput";
            this.samplingIntervalInput.TextBoxesToDisplay = BriviNex.BaseLib.Time.TimeUnits.Milliseconds;
            this.toolTip1.SetToolTip(this.samplingIntervalInput, resources.GetString("samplingIntervalInput.ToolTip"));
            // 
            // percentDeadbandInput
            // 
            this.percentDeadbandInput.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.percentDeadbandInput, "percentDeadbandInput");
            this.percentDeadbandInput.Name = "percentDeadbandInput";
            this.toolTip1.SetToolTip(this.percentDeadbandInput, resources.GetString("percentDeadbandInput.ToolTip"));
            // 
            // noneRadioButton
            // 
            resources.ApplyResources(this.noneRadioButton, "noneRadioButton");
            this.noneRadioButton.Checked = true;
            this.noneRadioButton.Name = "noneRadioButton";
            this.noneRadioButton.TabStop = true;
            this.toolTip1.SetToolTip(this.noneRadioButton, resources.GetString("noneRadioButton.ToolTip"));
            this.noneRadioButton.UseVisualStyleBackColor = true;
            // 
            // absoluteRadioButton
            // 
            resources.ApplyResources(this.absoluteRadioButton, "absoluteRadioButton");
            this.absoluteRadioButton.Name = "absoluteRadioButton";
            this.toolTip1.SetToolTip(this.absoluteRadioButton, resources.GetString("absoluteRadioButton.ToolTip"));
            this.absoluteRadioButton.UseVisualStyleBackColor = true;
            this.absoluteRadioButton.CheckedChanged += new System.EventHandler(this.absoluteRadioButton_CheckedChanged);
            // 
            // percentRadioButton
            // 
            resources.ApplyResources(this.percentRadioButton, "percentRadioButton");
            this.percentRadioButton.Name = "percentRadioButton";
            this.toolTip1.SetToolTip(this.percentRadioButton, resources.GetString("percentRadioButton.ToolTip"));
            this.percentRadioButton.UseVisualStyleBackColor = true;
            this.percentRadioButton.CheckedChanged += new System.EventHandler(this.percentRadioButton_CheckedChanged);
            // 
            // statusRadioButton
            // 
            resources.ApplyResources(this.statusRadioButton, "statusRadioButton");
            this.statusRadioButton.Name = "statusRadioButton";
            this.toolTip1.SetToolTip(this.statusRadioButton, resources.GetString("statusRadioButton.ToolTip"));
            this.statusRadioButton.UseVisualStyleBackColor = true;
            // 
            // statusValueRadioButton
            // 
            resources.ApplyResources(this.statusValueRadioButton, "statusValueRadioButton");
            this.statusValueRadioButton.Checked = true;
            this.statusValueRadioButton.Name = "statusValueRadioButton";
            this.statusValueRadioButton.TabStop = true;
            this.toolTip1.SetToolTip(this.statusValueRadioButton, resources.GetString("statusValueRadioButton.ToolTip"));
            this.statusValueRadioButton.UseVisualStyleBackColor = true;
            // 
            // statusValueTimestampRadioButton
            // 
            resources.ApplyResources(this.statusValueTimestampRadioButton, "statusValueTimestampRadioButton");
            this.statusValueTimestampRadioButton.Name = "statusValueTimestampRadioButton";
            this.toolTip1.SetToolTip(this.statusValueTimestampRadioButton, resources.GetString("statusValueTimestampRadioButton.ToolTip"));
            this.statusValueTimestampRadioButton.UseVisualStyleBackColor = true;
            // 
            // absoluteDeadbandNumericUpDown
            // 
            this.absoluteDeadbandNumericUpDown.DecimalPlaces = 6;
            resources.ApplyResources(this.absoluteDeadbandNumericUpDown, "absoluteDeadbandNumericUpDown");
            this.absoluteDeadbandNumericUpDown.Maximum = new decimal(new int[] {
            268435456,
            1042612833,
            542101086,
            0});
            this.absoluteDeadbandNumericUpDown.Name = "absoluteDeadbandNumericUpDown";
            this.toolTip1.SetToolTip(this.absoluteDeadbandNumericUpDown, resources.GetString("absoluteDeadbandNumericUpDown.ToolTip"));
            // 
            // deadbandTypeLabel
            // 
            resources.ApplyResources(this.deadbandTypeLabel, "deadbandTypeLabel");
            this.deadbandTypeLabel.Name = "deadbandTypeLabel";
            this.toolTip1.SetToolTip(this.deadbandTypeLabel, resources.GetString("deadbandTypeLabel.ToolTip"));
            // 
            // triggerLabel
            // 
            resources.ApplyResources(this.triggerLabel, "triggerLabel");
            this.triggerLabel.Name = "triggerLabel";
            this.toolTip1.SetToolTip(this.triggerLabel, resources.GetString("triggerLabel.ToolTip"));
            // 
            // dataChangeFilterCheckBox
            // 
            resources.ApplyResources(this.dataChangeFilterCheckBox, "dataChangeFilterCheckBox");
            this.dataChangeFilterCheckBox.Name = "dataChangeFilterCheckBox";
            this.toolTip1.SetToolTip(this.dataChangeFilterCheckBox, resources.GetString("dataChangeFilterCheckBox.ToolTip"));
            this.dataChangeFilterCheckBox.UseVisualStyleBackColor = true;
            this.dataChangeFilterCheckBox.Click += new System.EventHandler(this.dataChangeFilterCheckBox_Click);
            // 
            // samplingIntervalGroupBox
            // 
            this.samplingIntervalGroupBox.Controls.Add(this.samplingIntervalInput);
            resources.ApplyResources(this.samplingIntervalGroupBox, "samplingIntervalGroupBox");
            this.samplingIntervalGroupBox.Name = "samplingIntervalGroupBox";
            this.samplingIntervalGroupBox.TabStop = false;
            // 
            // dataChangeFilterGroupBox
            // 
            this.dataChangeFilterGroupBox.Controls.Add(this.absoluteDeadbandValueLabel);
            this.dataChangeFilterGroupBox.Controls.Add(this.deadbandTypePanel);
            this.dataChangeFilterGroupBox.Controls.Add(this.triggerPanel);
            this.dataChangeFilterGroupBox.Controls.Add(this.absoluteDeadbandNumericUpDown);
            this.dataChangeFilterGroupBox.Controls.Add(this.percentDeadbandInput);
            this.dataChangeFilterGroupBox.Controls.Add(this.deadbandTypeLabel);
            this.dataChangeFilterGroupBox.Controls.Add(this.triggerLabel);
            resources.ApplyResources(this.dataChangeFilterGroupBox, "dataChangeFilterGroupBox");
            this.dataChangeFilterGroupBox.Name = "dataChangeFilterGroupBox";
            this.dataChangeFilterGroupBox.TabStop = false;
            // 
            // absoluteDeadbandValueLabel
            // 
            resources.ApplyResources(this.absoluteDeadbandValueLabel, "absoluteDeadbandValueLabel");
            this.absoluteDeadbandValueLabel.Name = "absoluteDeadbandValueLabel";
            // 
            // deadbandTypePanel
            // 
            this.deadbandTypePanel.Controls.Add(this.noneRadioButton);
            this.deadbandTypePanel.Controls.Add(this.absoluteRadioButton);
            this.deadbandTypePanel.Controls.Add(this.percentRadioButton);
            resources.ApplyResources(this.deadbandTypePanel, "deadbandTypePanel");
            this.deadbandTypePanel.Name = "deadbandTypePanel";
            // 
            // triggerPanel
            // 
            this.triggerPanel.Controls.Add(this.statusRadioButton);
            this.triggerPanel.Controls.Add(this.statusValueRadioButton);
            this.triggerPanel.Controls.Add(this.statusValueTimestampRadioButton);
            resources.ApplyResources(this.triggerPanel, "triggerPanel");
            this.triggerPanel.Name = "triggerPanel";
            // 
            // UAMonitoringParametersBasicControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.samplingIntervalGroupBox);
            this.Controls.Add(this.dataChangeFilterGroupBox);
            this.Controls.Add(this.dataChangeFilterCheckBox);
            this.Name = "UAMonitoringParametersBasicControl";
            ((System.ComponentModel.ISupportInitialize)(this.samplingIntervalInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.absoluteDeadbandNumericUpDown)).EndInit();
            this.samplingIntervalGroupBox.ResumeLayout(false);
            this.samplingIntervalGroupBox.PerformLayout();
            this.dataChangeFilterGroupBox.ResumeLayout(false);
            this.dataChangeFilterGroupBox.PerformLayout();
            this.deadbandTypePanel.ResumeLayout(false);
            this.deadbandTypePanel.PerformLayout();
            this.triggerPanel.ResumeLayout(false);
            this.triggerPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull] private System.ComponentModel.IContainer components;

        [NotNull] internal TimeSpanInput samplingIntervalInput;
        [NotNull] private ToolTip2 toolTip1;
        [NotNull] private System.Windows.Forms.GroupBox samplingIntervalGroupBox;
        [NotNull] private System.Windows.Forms.GroupBox dataChangeFilterGroupBox;
        [NotNull] internal System.Windows.Forms.CheckBox dataChangeFilterCheckBox;
        [NotNull] internal System.Windows.Forms.RadioButton statusRadioButton;
        [NotNull] private System.Windows.Forms.Label triggerLabel;
        [NotNull] internal System.Windows.Forms.RadioButton statusValueTimestampRadioButton;
        [NotNull] internal System.Windows.Forms.RadioButton statusValueRadioButton;
        [NotNull] private System.Windows.Forms.Label deadbandTypeLabel;
        [NotNull] internal System.Windows.Forms.RadioButton percentRadioButton;
        [NotNull] internal System.Windows.Forms.RadioButton absoluteRadioButton;
        [NotNull] internal System.Windows.Forms.RadioButton noneRadioButton;
        /// <summary>
        /// Holds the absolute deadband as a decimal with six decimal places; Value converts between
        /// it and the filter's double DeadbandValue.
        /// </summary>
        [NotNull] internal System.Windows.Forms.NumericUpDown absoluteDeadbandNumericUpDown;
        [NotNull] internal PercentInput percentDeadbandInput;
        [NotNull] private System.Windows.Forms.Panel triggerPanel;
        [NotNull] private System.Windows.Forms.Panel deadbandTypePanel;
        [NotNull] private System.Windows.Forms.Label absoluteDeadbandValueLabel;

        #endregion
    }
}
