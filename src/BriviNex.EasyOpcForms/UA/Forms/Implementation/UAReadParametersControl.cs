/*
 * Edits the MaximumAge of a UAReadParameters object through three radio buttons and a millisecond
 * time-span input. The setter maps 0 to the from-device choice, MaximumAgeCacheOnly to the
 * from-cache choice and any other value to the as-specified choice. The getter maps these choices
 * back the same way and writes the result into the object it was given. The time input is editable
 * only while as-specified is selected, which both the setter and a CheckedChanged handler enforce.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Time;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// User control for OPC-UA read parameters.
    /// </summary>
    [BriviNex.BaseLib.Annotations.DesignableAttribute(false)]
    [DisplayName("OPC-UA Read Parameters Control")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class UAReadParametersControl : UserValueControl
    {
        #region Construction and Initialization
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAReadParametersControl()
            : base()
        {
            // This call is necessary by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// The current value of OPC-UA read parameters.
        /// </summary>
        [CanBeNull]
        public UAReadParameters Value
        {
            get
            {
                // Nothing is read or written when no object is held; otherwise the object given to
                // the setter is updated in place and returned.
                if (_value != null)
                {
                    // From-device is tested first; if neither from-device nor from-cache is
                    // checked, the typed value is used even when as-specified is also unchecked.
                    // Example: from-cache checked gives 2147483647.
                    var maximumAge = fromDeviceRadioButton.Checked
                        ? 0
                        : fromCacheRadioButton.Checked ? MaximumAgeCacheOnly : maximumAgeInput.DoubleValue;

                    _value.MaximumAge = maximumAge;
                }
                return _value;
            }
            set
            {
                _value = value;
                if (_value != null)
                {
                    double maximumAge = _value.MaximumAge;

                    // A switch on a double matches exact constants, so a typed as-specified value
                    // equal to 0 or MaximumAgeCacheOnly comes back as that fixed choice on the
                    // next set.
                    switch (maximumAge)
                    {
                        case 0: fromDeviceRadioButton.Checked = true; break;
                        case MaximumAgeCacheOnly: fromCacheRadioButton.Checked = true; break;
                        default: asSpecifiedRadioButton.Checked = true; break;
                    }

                    // The input receives the value even for the two fixed choices, so it shows 0
                    // or 2147483647 while disabled.
                    maximumAgeInput.DoubleValue = maximumAge;
                    // Set directly because CheckedChanged does not fire when the switch above
                    // leaves the as-specified button's state unchanged.
                    maximumAgeInput.Enabled = asSpecifiedRadioButton.Checked;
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
        /// Retrieves the current value from the user control.
        /// </summary>
        [CanBeNull]
        public override object GetControlValue()
        {
            // Returns the held object after the getter has written the current MaximumAge choice
            // into it.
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
            // Throws InvalidCastException for a non-null object of another type; null leaves the
            // controls unchanged.
            Value = (UAReadParameters)value;
        }
        #endregion

        /// <summary>
        /// Maximum age that denotes reading from the cache only.
        /// </summary>
        private const double MaximumAgeCacheOnly = int.MaxValue;

        /// <summary>
        /// Current value.
        /// </summary>
        [CanBeNull] private UAReadParameters _value;

        /// <summary>
        /// Keeps the input editable only while as-specified is selected; the event also fires when
        /// that button is unchecked by choosing another option.
        /// </summary>
        private void asSpecifiedRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            maximumAgeInput.Enabled = asSpecifiedRadioButton.Checked;
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // This class's InitializeComponent never assigns components, so this branch is skipped
            // and only the base disposal runs.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAReadParametersControl));
            this.maximumAgeInput = new BriviNex.BaseLib.Forms.Common.TimeSpanInput();
            this.publishingIntervalGroupBox = new System.Windows.Forms.GroupBox();
            this.fromCacheRadioButton = new System.Windows.Forms.RadioButton();
            this.asSpecifiedRadioButton = new System.Windows.Forms.RadioButton();
            this.fromDeviceRadioButton = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.maximumAgeInput)).BeginInit();
            this.publishingIntervalGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // maximumAgeInput
            // 
            this.maximumAgeInput.AllowResetting = false;
            resources.ApplyResources(this.maximumAgeInput, "maximumAgeInput");
            this.maximumAgeInput.DisabledValue = 2147483647D;
            this.maximumAgeInput.DoubleValue = 2147483647D;
            this.maximumAgeInput.LastUnitDecimalPlaces = 0;
            this.maximumAgeInput.MaxValue = 2147483647D;
            this.maximumAgeInput.Name = "maximumAgeInput";
            this.maximumAgeInput.TextBoxesToDisplay = BriviNex.BaseLib.Time.TimeUnits.Milliseconds;
            // 
            // publishingIntervalGroupBox
            // 
            this.publishingIntervalGroupBox.Controls.Add(this.fromCacheRadioButton);
            this.publishingIntervalGroupBox.Controls.Add(this.asSpecifiedRadioButton);
            this.publishingIntervalGroupBox.Controls.Add(this.fromDeviceRadioButton);
            this.publishingIntervalGroupBox.Controls.Add(this.maximumAgeInput);
            resources.ApplyResources(this.publishingIntervalGroupBox, "publishingIntervalGroupBox");
            this.publishingIntervalGroupBox.Name = "publishingIntervalGroupBox";
            this.publishingIntervalGroupBox.TabStop = false;
            // 
            // fromCacheRadioButton
            // 
            resources.ApplyResources(this.fromCacheRadioButton, "fromCacheRadioButton");
            this.fromCacheRadioButton.Name = "fromCacheRadioButton";
            this.fromCacheRadioButton.TabStop = true;
            this.fromCacheRadioButton.UseVisualStyleBackColor = true;
            // 
            // asSpecifiedRadioButton
            // 
            resources.ApplyResources(this.asSpecifiedRadioButton, "asSpecifiedRadioButton");
            this.asSpecifiedRadioButton.Name = "asSpecifiedRadioButton";
            this.asSpecifiedRadioButton.TabStop = true;
            this.asSpecifiedRadioButton.UseVisualStyleBackColor = true;
            this.asSpecifiedRadioButton.CheckedChanged += new System.EventHandler(this.asSpecifiedRadioButton_CheckedChanged);
            // 
            // fromDeviceRadioButton
            // 
            resources.ApplyResources(this.fromDeviceRadioButton, "fromDeviceRadioButton");
            this.fromDeviceRadioButton.Name = "fromDeviceRadioButton";
            this.fromDeviceRadioButton.TabStop = true;
            this.fromDeviceRadioButton.UseVisualStyleBackColor = true;
            // 
            // UAReadParametersControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.publishingIntervalGroupBox);
            this.Name = "UAReadParametersControl";
            ((System.ComponentModel.ISupportInitialize)(this.maximumAgeInput)).EndInit();
            this.publishingIntervalGroupBox.ResumeLayout(false);
            this.publishingIntervalGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull] private System.ComponentModel.IContainer components;

        /// <summary>
        /// The designer sets this input's MaxValue and DisabledValue to 2147483647, the same number
        /// as MaximumAgeCacheOnly.
        /// </summary>
        [NotNull] internal TimeSpanInput maximumAgeInput;
        [NotNull] private System.Windows.Forms.GroupBox publishingIntervalGroupBox;
        [NotNull] private System.Windows.Forms.RadioButton fromCacheRadioButton;
        [NotNull] private System.Windows.Forms.RadioButton asSpecifiedRadioButton;
        [NotNull] private System.Windows.Forms.RadioButton fromDeviceRadioButton;

        #endregion
    }
}
