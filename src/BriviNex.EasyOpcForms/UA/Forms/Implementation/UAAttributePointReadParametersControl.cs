using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Connectivity;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    ///  A control for editing parameters of an OPC-UA attribute point value reads.
    /// </summary>
    [Designable(false)]
    [DisplayName(@"OPC-UA Attribute Point Read Parameters Control"), TypeConverter(typeof(ExpandableObjectConverter))]
    internal class UAAttributePointReadParametersControl : UserValueControl
    {
        /// <summary>
        /// Value to and from which are we synchronizing
        /// </summary>
        [CanBeNull]
        private UAAttributePointReadParameters _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributePointReadParametersControl"/> class.
        /// </summary>
        public UAAttributePointReadParametersControl()
        {
            // Must run first: it creates the child controls, which the Value accessors use without
            // a null check.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the value of the user control.
        /// </summary>
        [CanBeNull]
        public UAAttributePointReadParameters Value
        {
            // The getter copies the control state into the stored instance and returns that same
            // instance, as GetControlValue requires, rather than a copy. A null value returns null
            // and no control is read.
            get
            {
                if (_value != null)
                {
                    UAReadParameters readParameters = readParametersControl.Value;
                    // When the child control yields null, MaximumAge and EncodingName keep their
                    // earlier values.
                    if (readParameters != null)
                    {
                        _value.MaximumAge = readParameters.MaximumAge;
                        _value.EncodingName = readParameters.EncodingName;
                    }
                    //
                    // (Booleans have to provide value to the control, so we are always setting this field.)
                    _value.ValueOnly = valueOnlyCheckBox.Checked;
                }
                return _value;
            }
            set
            {
                _value = value;
                // The child control is given the stored object itself, not a member of it.
                readParametersControl.Value = _value;
                // A null value clears the check box to unchecked.
                valueOnlyCheckBox.Checked = _value?.ValueOnly ?? false;
            }
        }

        /// <summary>
        /// Indicates whether this user control may be nullable.
        /// </summary>
        public override bool IsNullable
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether this user control may hold objects of a polymorphic type.
        /// </summary>
        public override bool IsPolymorphic
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether design-time editing is preferred. (Using property grid editor.)
        /// </summary>
        public override bool IsReadWrite
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the value of the control.
        /// </summary>
        /// <returns>Value of the control.</returns>
        /// <remarks>
        /// If the value of this control is modified, the new value is expected to be returned by this method (not some
        /// kind of a copy of it).
        /// </remarks>
        public override object GetControlValue()
        {
            return Value;
        }

        /// <summary>
        /// Sets the value to the control.
        /// </summary>
        /// <param name="value">The value to be set to the control. Must be convertible to the type accepted by the control.</param>
        public override void SetControlValue(object value)
        {
            // The cast throws InvalidCastException for any other type.
            Value = (UAAttributePointReadParameters) value;
        }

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
            //
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAAttributePointReadParametersControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.readParametersControl = new BriviNex.EasyOpc.UA.Forms.Implementation.UAReadParametersControl();
            this.valueOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.panel1.Name = "panel1";
            // 
            // readParametersControl
            // 
            resources.ApplyResources(this.readParametersControl, "readParametersControl");
            this.readParametersControl.Name = "readParametersControl";
            this.readParametersControl.Value = null;
            // 
            // valueOnlyCheckBox
            // 
            resources.ApplyResources(this.valueOnlyCheckBox, "valueOnlyCheckBox");
            this.valueOnlyCheckBox.Name = "valueOnlyCheckBox";
            this.valueOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // UAAttributePointReadParametersControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.valueOnlyCheckBox);
            this.Controls.Add(this.readParametersControl);
            this.Controls.Add(this.panel1);
            this.Name = "UAAttributePointReadParametersControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A panel.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// An OPC UA settings control.
        /// </summary>
        [NotNull]
        private UAReadParametersControl readParametersControl;

        /// <summary>
        /// Check box for value only.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.CheckBox valueOnlyCheckBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;
    }
}
