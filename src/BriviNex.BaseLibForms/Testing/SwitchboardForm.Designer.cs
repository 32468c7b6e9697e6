using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
	public partial class SwitchboardForm
	{
		#region Protected methods

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <strong>true</strong> to release both managed and unmanaged resources; <strong>false</strong> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if ((disposing) && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Private part

		/// <summary>
		/// Initializes this component.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability",
			"CA1502:AvoidExcessiveComplexity")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability",
			"CA1506:AvoidExcessiveClassCoupling")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchboardForm));
			this.commandListBox = new ListBox();
			Label label1;
			this.performButton = new Button();
			this.closeButton = new Button();
			label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// commandListBox
			// 
			resources.ApplyResources(this.commandListBox, "commandListBox");
			this.commandListBox.FormattingEnabled = true;
			this.commandListBox.Name = "commandListBox";
			this.commandListBox.SelectedIndexChanged += new System.EventHandler(this.commandListBox_SelectedIndexChanged);
			this.commandListBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.commandListBox_Format);
			this.commandListBox.DoubleClick += new System.EventHandler(this.commandListBox_DoubleClick);
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// performButton
			// 
			resources.ApplyResources(this.performButton, "performButton");
			this.performButton.Name = "performButton";
			this.performButton.UseVisualStyleBackColor = true;
			this.performButton.Click += new System.EventHandler(this.performButton_Click);
			// 
			// closeButton
			// 
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Name = "closeButton";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// SwitchboardForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.performButton);
			this.Controls.Add(label1);
			this.Controls.Add(this.commandListBox);
			this.Name = "SwitchboardForm";
			this.Load += new System.EventHandler(this.FormsTestForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
