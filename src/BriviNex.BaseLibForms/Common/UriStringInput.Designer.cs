using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A generic Uri or string input user control.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public partial class UriStringInput : UserControl2
    {
        [CanBeNull]
        private string _defaultActionText;

        private int _dropButtonFullWidth;

        private bool _showDropButton = true;

        private System.ComponentModel.IContainer components;
        [NotNull]
        private System.Windows.Forms.TextBox textBox1;
        [NotNull]
        private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDropButton kryptonDropButton1;
        [NotNull]
        private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenu kryptonContextMenu1;
        [NotNull]
        private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems1;
        [NotNull]
        private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem1;
        [NotNull]
        private System.Windows.Forms.ToolTip toolTip1;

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
            this.components = new System.ComponentModel.Container();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.kryptonDropButton1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDropButton();
            this.kryptonContextMenu1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(68, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // kryptonDropButton1
            // 
            this.kryptonDropButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.kryptonDropButton1.KryptonContextMenu = this.kryptonContextMenu1;
            this.kryptonDropButton1.Location = new System.Drawing.Point(68, 0);
            this.kryptonDropButton1.Name = "kryptonDropButton1";
            // 
            // 
            // 
            this.kryptonDropButton1.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.kryptonDropButton1.StateCommon.Content.ShortText.ImageStyle = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteImageStyle.Inherit;
            this.kryptonDropButton1.StateCommon.Content.ShortText.Trim = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteTextTrim.Inherit;
            this.kryptonDropButton1.Size = new System.Drawing.Size(32, 20);
            this.kryptonDropButton1.TabIndex = 1;
            this.kryptonDropButton1.Values.Text = "...";
            this.kryptonDropButton1.Click += new System.EventHandler(this.kryptonDropButton1_Click);
            // 
            // kryptonContextMenu1
            // 
            this.kryptonContextMenu1.Items.AddRange(new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems1});
            this.kryptonContextMenu1.Opening += new System.ComponentModel.CancelEventHandler(this.kryptonContextMenu1_Opening);
            // 
            // kryptonContextMenuItem1
            // 
            this.kryptonContextMenuItem1.Text = "Menu Item";
            // 
            // UriStringInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.kryptonDropButton1);
            this.Name = "UriStringInput";
            this.Size = new System.Drawing.Size(100, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
