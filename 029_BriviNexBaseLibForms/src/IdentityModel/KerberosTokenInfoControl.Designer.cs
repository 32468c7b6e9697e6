using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.IdentityModel
{
    partial class KerberosTokenInfoControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KerberosTokenInfoControl));
            this.networkSecurityControl = new BriviNex.BaseLib.Forms.Security.NetworkSecurityControl();
            this.SuspendLayout();
            // 
            // networkSecurityControl
            // 
            resources.ApplyResources(this.networkSecurityControl, "networkSecurityControl");
            this.networkSecurityControl.Name = "networkSecurityControl";
            // 
            // KerberosTokenInfoControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.networkSecurityControl);
            this.Name = "KerberosTokenInfoControl";
            this.ResumeLayout(false);

        }

        #endregion

        [NotNull]
        private BriviNex.BaseLib.Forms.Security.NetworkSecurityControl networkSecurityControl;
    }
}
