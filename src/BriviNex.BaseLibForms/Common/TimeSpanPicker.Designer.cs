namespace BriviNex.BaseLib.Forms.Common
{
#region Using directives

using System.ComponentModel;

#endregion


public partial class TimeSpanPicker
{

#region Constants and Non-Public Fields

#endregion


#region Instance Management Methods

///////////////////////////////////////////////////////////////////////////

protected override void Dispose(bool disposing)
{
    if (disposing && (components != null))
    {
        components.Dispose();
    }
    base.Dispose(disposing);
}

#endregion


#region Methods

///////////////////////////////////////////////////////////////////////////

private void InitializeComponent()
{
    this.components = new System.ComponentModel.Container();
    this.textBox1 = new EnhancedTextBox();
    this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
    ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
    this.SuspendLayout();
    // 
    // textBox1
    // 
    this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
    this.textBox1.ErrorProvider = this.errorProvider1;
    this.textBox1.Location = new System.Drawing.Point(0, 0);
    this.textBox1.Name = "textBox1";
    this.textBox1.Size = new System.Drawing.Size(176, 20);
    this.textBox1.TabIndex = 0;
    this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
    // 
    // errorProvider1
    // 
    this.errorProvider1.ContainerControl = this;
    // 
    // TimeSpanPicker
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this.textBox1);
    this.MinimumSize = new System.Drawing.Size(80, 20);
    this.Name = "TimeSpanPicker";
    this.Size = new System.Drawing.Size(196, 20);
    ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();

}

#endregion

}

}
