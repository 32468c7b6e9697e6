using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Connectivity;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    ///  A control for editing parameters of an OPC-UA attribute point value writes.
    /// </summary>
    [Designable(false)]
    [DisplayName(@"OPC-UA Attribute Point Write Parameters Control"), TypeConverter(typeof(ExpandableObjectConverter))]
    internal class UAAttributePointWriteParametersControl : UserValueControl
    {
        /// <summary>
        /// Value to and from which are we synchronizing
        /// </summary>
        [CanBeNull]
        private UAAttributePointWriteParameters _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributePointWriteParametersControl"/> class.
        /// </summary>
        public UAAttributePointWriteParametersControl()
        {
            // Must run first: it creates the child controls, which the Value accessors use without
            // a null check.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the value of the user control.
        /// </summary>
        [CanBeNull]
        public UAAttributePointWriteParameters Value
        {
            get
            {
                if (_value != null)
                {
                    // An empty combo box is stored as TypeCode.Empty. The unboxing cast relies on
                    // the combo box holding only System.TypeCode values, as set by its
                    // EnumTypeName.
                    _value.ValueType = TypeCodeUtilities.GetType((TypeCode) (valueTypeCodeEnumComboBox.Value ?? TypeCode.Empty));
                    // (Booleans have to provide value to the control, so we are always setting this field.)
                    _value.ValueOnly = valueOnlyCheckBox.Checked;
                }
                return _value;
            }
            set
            {
                _value = value;
                // A null value leaves the combo box and check box showing their previous state.
                // Unlike the read parameters control, the check box is not reset.
                if (_value != null)
                {
                    valueTypeCodeEnumComboBox.Value = TypeCodeUtilities.FromType(_value.ValueType);
                    valueOnlyCheckBox.Checked = _value.ValueOnly;
                }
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
            Value = (UAAttributePointWriteParameters) value;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAAttributePointWriteParametersControl));
            this.valueOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.valueTypeCodeEnumComboBox = new BriviNex.BaseLib.Forms.Common.EnumComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // valueOnlyCheckBox
            // 
            resources.ApplyResources(this.valueOnlyCheckBox, "valueOnlyCheckBox");
            this.valueOnlyCheckBox.Name = "valueOnlyCheckBox";
            this.valueOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.panel1.Name = "panel1";
            // 
            // valueTypeCodeEnumComboBox
            // 
            this.valueTypeCodeEnumComboBox.EnumTypeName = "System.TypeCode";
            resources.ApplyResources(this.valueTypeCodeEnumComboBox, "valueTypeCodeEnumComboBox");
            this.valueTypeCodeEnumComboBox.Name = "valueTypeCodeEnumComboBox";
            this.valueTypeCodeEnumComboBox.Value = null;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // UAAttributePointWriteParametersControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.valueTypeCodeEnumComboBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.valueOnlyCheckBox);
            this.Name = "UAAttributePointWriteParametersControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Check box for value only.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.CheckBox valueOnlyCheckBox;

        /// <summary>
        /// Panel with user value type code.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Enumeration combo box with value type code.
        /// </summary>
        [NotNull]
        private BriviNex.BaseLib.Forms.Common.EnumComboBox valueTypeCodeEnumComboBox;

        /// <summary>
        /// Label.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;

    }
}
