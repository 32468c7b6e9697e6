/*
 * A Windows Forms user control with one check box stating whether the interactive user may be
 * prompted to accept a server certificate that failed other validation checks; the check box is
 * internal, so code in the same assembly reads and sets its state directly.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Testing;

#endregion

#pragma warning disable 7027

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, " +
        "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public class UACertificateAcceptancePolicyControl : UserControl
    {
        // ------------------------------------------------------------------------

        public UACertificateAcceptancePolicyControl()
        {
            InitializeComponent();
        }

        // ------------------------------------------------------------------------

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal; it owns the tool tip, so
            // disposing it frees that too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The container is created before the tool tip because the tool tip registers itself in
        /// it.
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
            this.toolTip1.SetToolTip(this.allowUserAcceptCertificateCheckBox, "Determines whether the interactive user can be prompted to and accept a server cer" +
        "tificate that has failed other validation checks.");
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

        [CanBeNull] private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        [NotNull] internal System.Windows.Forms.CheckBox allowUserAcceptCertificateCheckBox;

        #endregion
    }
}
