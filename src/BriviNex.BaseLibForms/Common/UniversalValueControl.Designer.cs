using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// An user value control which simply displays the ToString of the value which it holds.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [DisplayName("Universal Value Control")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public partial class UniversalValueControl: UserValueControl
    {
        private IContainer components;
        [NotNull]
        private System.Windows.Forms.TextBox textBox1;
        [NotNull]
        private BriviNex.BaseLib.Forms.Common.DesignerVerbsDropButton designerVerbsDropButton1;

        /// <exclude />
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components is not null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.designerVerbsDropButton1 = new BriviNex.BaseLib.Forms.Common.DesignerVerbsDropButton();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Margin = new System.Windows.Forms.Padding(2);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(268, 62);
            this.textBox1.TabIndex = 0;
            // 
            // designerVerbsDropButton1
            // 
            this.designerVerbsDropButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.designerVerbsDropButton1.DefaultCommandID = null;
            this.designerVerbsDropButton1.FixedDefaultVerb = true;
            this.designerVerbsDropButton1.Location = new System.Drawing.Point(268, 0);
            this.designerVerbsDropButton1.Name = "designerVerbsDropButton1";
            this.designerVerbsDropButton1.Size = new System.Drawing.Size(32, 62);
            this.designerVerbsDropButton1.TabIndex = 1;
            this.designerVerbsDropButton1.Value = null;
            // 
            // UniversalValueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.designerVerbsDropButton1);
            this.Controls.Add(this.textBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UniversalValueControl";
            this.Size = new System.Drawing.Size(300, 62);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
