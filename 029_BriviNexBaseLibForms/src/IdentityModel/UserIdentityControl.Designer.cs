using System;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.IdentityModel
{
    partial class UserIdentityControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserIdentityControl));
            this.anonymousCheckBox = new System.Windows.Forms.CheckBox();
            this.horizontalLine1Label = new System.Windows.Forms.Label();
            this.userNameCheckBox = new System.Windows.Forms.CheckBox();
            this.horizontalLine2Label = new System.Windows.Forms.Label();
            this.kerberosCheckBox = new System.Windows.Forms.CheckBox();
            this.horizontalLine3Label = new System.Windows.Forms.Label();
            this.x509CertificateCheckBox = new System.Windows.Forms.CheckBox();
            this.x509CertificateTokenInfoControl = new BriviNex.BaseLib.Forms.IdentityModel.X509CertificateTokenInfoControl();
            this.userNameTokenInfoControl = new BriviNex.BaseLib.Forms.IdentityModel.UserNameTokenInfoControl();
            this.kerberosTokenInfoControl = new BriviNex.BaseLib.Forms.IdentityModel.KerberosTokenInfoControl();
            this.SuspendLayout();
            // 
            // anonymousCheckBox
            // 
            resources.ApplyResources(this.anonymousCheckBox, "anonymousCheckBox");
            this.anonymousCheckBox.Name = "anonymousCheckBox";
            this.anonymousCheckBox.UseVisualStyleBackColor = true;
            this.anonymousCheckBox.CheckedChanged += new System.EventHandler(this.anonymousCheckBox_CheckedChanged);
            // 
            // horizontalLine1Label
            // 
            this.horizontalLine1Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.horizontalLine1Label, "horizontalLine1Label");
            this.horizontalLine1Label.Name = "horizontalLine1Label";
            // 
            // userNameCheckBox
            // 
            resources.ApplyResources(this.userNameCheckBox, "userNameCheckBox");
            this.userNameCheckBox.Name = "userNameCheckBox";
            this.userNameCheckBox.UseVisualStyleBackColor = true;
            this.userNameCheckBox.CheckedChanged += new System.EventHandler(this.userNameCheckBox_CheckedChanged);
            // 
            // horizontalLine2Label
            // 
            this.horizontalLine2Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.horizontalLine2Label, "horizontalLine2Label");
            this.horizontalLine2Label.Name = "horizontalLine2Label";
            // 
            // kerberosCheckBox
            // 
            resources.ApplyResources(this.kerberosCheckBox, "kerberosCheckBox");
            this.kerberosCheckBox.Name = "kerberosCheckBox";
            this.kerberosCheckBox.UseVisualStyleBackColor = true;
            this.kerberosCheckBox.CheckedChanged += new System.EventHandler(this.kerberosCheckBox_CheckedChanged);
            // 
            // horizontalLine3Label
            // 
            this.horizontalLine3Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.horizontalLine3Label, "horizontalLine3Label");
            this.horizontalLine3Label.Name = "horizontalLine3Label";
            // 
            // x509CertificateCheckBox
            // 
            resources.ApplyResources(this.x509CertificateCheckBox, "x509CertificateCheckBox");
            this.x509CertificateCheckBox.Name = "x509CertificateCheckBox";
            this.x509CertificateCheckBox.UseVisualStyleBackColor = true;
            this.x509CertificateCheckBox.CheckedChanged += new System.EventHandler(this.x509CertificateCheckBox_CheckedChanged);
            // 
            // x509CertificateTokenInfoControl
            // 
            resources.ApplyResources(this.x509CertificateTokenInfoControl, "x509CertificateTokenInfoControl");
            this.x509CertificateTokenInfoControl.Name = "x509CertificateTokenInfoControl";
            // 
            // userNameTokenInfoControl
            // 
            resources.ApplyResources(this.userNameTokenInfoControl, "userNameTokenInfoControl");
            this.userNameTokenInfoControl.Name = "userNameTokenInfoControl";
            // 
            // kerberosTokenInfoControl
            // 
            resources.ApplyResources(this.kerberosTokenInfoControl, "kerberosTokenInfoControl");
            this.kerberosTokenInfoControl.Name = "kerberosTokenInfoControl";
            // 
            // UserIdentityControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.x509CertificateTokenInfoControl);
            this.Controls.Add(this.userNameTokenInfoControl);
            this.Controls.Add(this.kerberosTokenInfoControl);
            this.Controls.Add(this.x509CertificateCheckBox);
            this.Controls.Add(this.horizontalLine3Label);
            this.Controls.Add(this.kerberosCheckBox);
            this.Controls.Add(this.horizontalLine2Label);
            this.Controls.Add(this.userNameCheckBox);
            this.Controls.Add(this.horizontalLine1Label);
            this.Controls.Add(this.anonymousCheckBox);
            this.Name = "UserIdentityControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        [NotNull]
        private CheckBox anonymousCheckBox;
        [NotNull]
        private Label horizontalLine1Label;
        [NotNull]
        private CheckBox userNameCheckBox;
        [NotNull]
        private Label horizontalLine2Label;
        [NotNull]
        private CheckBox kerberosCheckBox;
        [NotNull]
        private Label horizontalLine3Label;
        [NotNull]
        private CheckBox x509CertificateCheckBox;
        [NotNull]
        private KerberosTokenInfoControl kerberosTokenInfoControl;
        [NotNull]
        private UserNameTokenInfoControl userNameTokenInfoControl;
        [NotNull]
        private X509CertificateTokenInfoControl x509CertificateTokenInfoControl;
    }
}
