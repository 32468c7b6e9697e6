#region Using directives

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents a user control allowing to confirm allowing an endpoint domain.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [ToolboxItem(false)]
    internal partial class AllowEndpointDomainControl : UserControl
    {
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        [NotNull]
        private System.Windows.Forms.TextBox endpointUrlTextBox;

        [NotNull]
        private System.Windows.Forms.TextBox domainsTextBox;

        [NotNull]
        private System.Windows.Forms.CheckBox rememberCheckBox;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">
        /// If true, disposes all resources; if false, only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes control's components.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.endpointUrlTextBox = new System.Windows.Forms.TextBox();
            this.domainsTextBox = new System.Windows.Forms.TextBox();
            this.rememberCheckBox = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.TextBox textBox1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllowEndpointDomainControl));
            System.Windows.Forms.Button yesButton;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.TextBox textBox4;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Button noButton;
            textBox1 = new System.Windows.Forms.TextBox();
            yesButton = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            textBox4 = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            noButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            resources.ApplyResources(textBox1, "textBox1");
            textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.TabStop = false;
            // 
            // yesButton
            // 
            resources.ApplyResources(yesButton, "yesButton");
            yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            yesButton.Name = "yesButton";
            yesButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // textBox4
            // 
            resources.ApplyResources(textBox4, "textBox4");
            textBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBox4.Name = "textBox4";
            textBox4.ReadOnly = true;
            textBox4.TabStop = false;
            // 
            // noButton
            // 
            resources.ApplyResources(noButton, "noButton");
            noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            noButton.Name = "noButton";
            noButton.UseVisualStyleBackColor = true;
            // 
            // endpointUrlTextBox
            // 
            resources.ApplyResources(this.endpointUrlTextBox, "endpointUrlTextBox");
            this.endpointUrlTextBox.Name = "endpointUrlTextBox";
            this.endpointUrlTextBox.ReadOnly = true;
            // 
            // domainsTextBox
            // 
            resources.ApplyResources(this.domainsTextBox, "domainsTextBox");
            this.domainsTextBox.Name = "domainsTextBox";
            this.domainsTextBox.ReadOnly = true;
            // 
            // rememberCheckBox
            // 
            resources.ApplyResources(this.rememberCheckBox, "rememberCheckBox");
            this.rememberCheckBox.Checked = true;
            this.rememberCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rememberCheckBox.Name = "rememberCheckBox";
            this.rememberCheckBox.UseVisualStyleBackColor = true;
            // 
            // AllowEndpointDomainControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rememberCheckBox);
            this.Controls.Add(textBox4);
            this.Controls.Add(this.domainsTextBox);
            this.Controls.Add(label2);
            this.Controls.Add(this.endpointUrlTextBox);
            this.Controls.Add(label1);
            this.Controls.Add(noButton);
            this.Controls.Add(yesButton);
            this.Controls.Add(textBox1);
            this.Name = "AllowEndpointDomainControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
