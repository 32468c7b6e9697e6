using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// A control for editing properties of a certificate acceptance policy.
    /// </summary>
    [Designable]
    [DisplayName(@"OPC-UA Certificate Acceptance Policy Control"), TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    internal class UACertificateAcceptancePolicyControl : UserValueControl
    {
        /// <summary>
        /// Policy to and from which are we synchronizing.
        /// </summary>
        [CanBeNull]
        private UACertificateAcceptancePolicy _policy;

        /// <summary>
        /// Initializes a new instance of the <see cref="UACertificateAcceptancePolicyControl"/> class.
        /// </summary>
        public UACertificateAcceptancePolicyControl()
        {
            // Must run first: it creates components, the tool tip and the check box.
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
            // The check box state is written into the stored policy, and that same instance is
            // returned. With no policy set, null is returned and the check box is ignored.
            if (_policy != null)
            {
                _policy.AllowUserAcceptCertificate = allowUserAcceptCertificateCheckBox.Checked;
            }
            return _policy;
        }

        /// <summary>
        /// Sets the value to the control.
        /// </summary>
        /// <param name="value">The value to be set to the control. Must be convertible to the type accepted by the control.</param>
        public override void SetControlValue(object value)
        {
            // The cast throws InvalidCastException for any other type. A null value leaves the
            // check box as it was.
            _policy = (UACertificateAcceptancePolicy)value;
            if (_policy != null)
            {
                allowUserAcceptCertificateCheckBox.Checked = _policy.AllowUserAcceptCertificate;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Here InitializeComponent does assign components, and the tool tip was created with
            // it as its container, so disposing components also disposes the tool tip.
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
            this.components = new System.ComponentModel.Container();
            this.allowUserAcceptCertificateCheckBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // allowUserAcceptCertificateCheckBox
            // 
            this.allowUserAcceptCertificateCheckBox.AutoSize = true;
            this.allowUserAcceptCertificateCheckBox.Location = new System.Drawing.Point(4, 4);
            this.allowUserAcceptCertificateCheckBox.Name = "allowUserAcceptCertificateCheckBox";
            this.allowUserAcceptCertificateCheckBox.Size = new System.Drawing.Size(159, 17);
            this.allowUserAcceptCertificateCheckBox.TabIndex = 0;
            this.allowUserAcceptCertificateCheckBox.Text = "&Allow user accept certificate";
            this.toolTip1.SetToolTip(this.allowUserAcceptCertificateCheckBox, "Determines whether the interactive user can be prompted to and accept a server ce" +
        "rtificate that has failed other validation checks.");
            this.allowUserAcceptCertificateCheckBox.UseVisualStyleBackColor = true;
            // 
            // UACertificateAcceptancePolicyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.allowUserAcceptCertificateCheckBox);
            this.Name = "UACertificateAcceptancePolicyControl";
            this.Size = new System.Drawing.Size(450, 225);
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
        /// Tool tip.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Check box for <see cref="UACertificateAcceptancePolicy"/> property <see cref="UACertificateAcceptancePolicy.AllowUserAcceptCertificate"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal System.Windows.Forms.CheckBox allowUserAcceptCertificateCheckBox;
    }
}
