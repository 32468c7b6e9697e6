using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
	internal partial class UAManageOwnCertificatePackControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAManageOwnCertificatePackControl));
            this._tabControl = new BriviNex.BaseLib.Forms.Common.TabControl2();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.ImageList = this.imageList1;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "tabControl1";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(850, 544);
            this._tabControl.TabIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Warning.ico");
            this.imageList1.Images.SetKeyName(1, "Error.png");
            this.imageList1.Images.SetKeyName(2, "cross-gray-hollow.png");
            // 
            // UAManageOwnCertificatePackControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tabControl);
            this.MinimumSize = new System.Drawing.Size(850, 544);
            this.Name = "UAManageOwnCertificatePackControl";
            this.Size = new System.Drawing.Size(850, 544);
            this.ResumeLayout(false);

		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The winforms control is passed for disposal in the 'Dispose()' method.")]
		[NotNull]
        private TabControl2 _tabControl;

		[NotNull]
		private ImageList imageList1;

		#endregion
	}
}
