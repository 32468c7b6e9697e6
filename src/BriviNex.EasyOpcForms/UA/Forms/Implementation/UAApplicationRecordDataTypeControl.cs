using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using JetBrains.Annotations;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Gds;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// A control for editing application record data.
    /// </summary>
    [Designable(true)]
    [DisplayName(@"OPC-UA Application Record Data Type Control"), TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    internal class UAApplicationRecordDataTypeControl : UserValueControl
    {
        /// <summary>
        /// Values from and to which are we synchronizing.
        /// </summary>
        [CanBeNull]
        private UAApplicationRecordDataType _record;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationRecordDataTypeControl"/> class.
        /// </summary>
        public UAApplicationRecordDataTypeControl()
        {
            // Must run first: it creates the child controls, which every other member uses without
            // a null check.
            InitializeComponent();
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
        /// Gets the value of the control.
        /// </summary>
        /// <returns>Value of the control.</returns>
        /// <remarks>
        /// If the value of this control is modified, the new value is expected to be returned by this method (not some
        /// kind of a copy of it).
        /// </remarks>
        public override object GetControlValue()
        {
            throw new NotImplementedException().SetErrorId(@"BriviNex.{59759AB1}");
        }

        /// <summary>
        /// Sets the value to the control.
        /// </summary>
        /// <param name="value">The value to be set to the control. Must be convertible to the type accepted by the control.</param>
        public override void SetControlValue(object value)
        {
            // The cast throws InvalidCastException for any other type. Null is accepted, and then
            // the text box and element control keep showing what they showed before.
            _record = (UAApplicationRecordDataType)value;
            if (_record != null)
            {
                applicationIdTextBox.Text = _record.ApplicationId;
                // The element control is given the record itself, not a member of it.
                applicationElementControl.SetControlValue(_record);
            }
        }

        /// <summary>
        /// Called when the value of the <see cref="UserValueControl.RequestReadWrite"/> property has changed.
        /// </summary>
        /// <param name="oldValue">Old value of the property.</param>
        protected override void OnRequestReadWriteChanged(bool oldValue)
        {
            base.OnRequestReadWriteChanged(oldValue);
            //
            applicationIdTextBox.BackColor = RequestReadWrite ? SystemColors.Control : SystemColors.Window;
            applicationIdTextBox.ReadOnly = !RequestReadWrite;
            // The read-only box has no frame, and the editable one gets a 3D border.
            applicationIdTextBox.BorderStyle = RequestReadWrite ? BorderStyle.Fixed3D : BorderStyle.None;
            // Each call shifts the box 3 pixels, up when it becomes editable and down when it
            // becomes read-only. For example, y goes from 21 to 18 and back to 21. The offset only
            // cancels out if calls alternate, so this relies on being called only on an actual
            // change.
            applicationIdTextBox.MoveBy(0, RequestReadWrite ? -3 : 3);
            //
            applicationElementControl.RequestReadWrite = RequestReadWrite;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components here, so it stays null and this check
            // keeps Dispose from throwing.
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
            this.applicationElementControl = new BriviNex.EasyOpc.UA.Forms.Implementation.UAApplicationElementControl();
            this.label16 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.applicationIdTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // applicationElementControl
            // 
            this.applicationElementControl.Location = new System.Drawing.Point(0, 87);
            this.applicationElementControl.Name = "applicationElementControl";
            this.applicationElementControl.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.applicationElementControl.Size = new System.Drawing.Size(450, 324);
            this.applicationElementControl.TabIndex = 0;
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label16.Location = new System.Drawing.Point(4, 73);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(442, 2);
            this.label16.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Application &ID:";
            // 
            // applicationIdTextBox
            // 
            this.applicationIdTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.applicationIdTextBox.ForeColor = System.Drawing.Color.Blue;
            this.applicationIdTextBox.Location = new System.Drawing.Point(7, 21);
            this.applicationIdTextBox.Multiline = true;
            this.applicationIdTextBox.Name = "applicationIdTextBox";
            this.applicationIdTextBox.Size = new System.Drawing.Size(440, 40);
            this.applicationIdTextBox.TabIndex = 1;
            // 
            // UAApplicationRecordDataTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.applicationIdTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.applicationElementControl);
            this.Name = "UAApplicationRecordDataTypeControl";
            this.Size = new System.Drawing.Size(450, 392);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Text box with <see cref="UAApplicationRecordDataType"/> member <see cref="UAApplicationRecordDataType.ApplicationId"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal System.Windows.Forms.TextBox applicationIdTextBox;

        /// <summary>
        /// Control with the application element data of the <see cref="UAApplicationRecordDataType"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal UAApplicationElementControl applicationElementControl;

        /// <summary>
        /// Separator line.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label label16;

        /// <summary>
        /// Label with <see cref="UAApplicationRecordDataType"/> member <see cref="UAApplicationRecordDataType.ApplicationId"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
