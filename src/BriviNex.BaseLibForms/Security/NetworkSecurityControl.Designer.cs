using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Net;
using BriviNex.BaseLib.Security;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Forms.Security
{
	partial class NetworkSecurityControl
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
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(NetworkSecurityControl));
			this.customNetworkCredentialCheckBox = new CheckBox();
			this.networkCredentialControl = new NetworkCredentialControl();
			this.SuspendLayout();
			// 
			// customNetworkCredentialCheckBox
			// 
			resources.ApplyResources(this.customNetworkCredentialCheckBox, "customNetworkCredentialCheckBox");
			this.customNetworkCredentialCheckBox.Name = "customNetworkCredentialCheckBox";
			this.customNetworkCredentialCheckBox.UseVisualStyleBackColor = true;
			this.customNetworkCredentialCheckBox.CheckedChanged += new System.EventHandler(this.customNetworkCredentialCheckBox_CheckedChanged);
			// 
			// networkCredentialControl
			// 
			resources.ApplyResources(this.networkCredentialControl, "networkCredentialControl");
			this.networkCredentialControl.Name = "networkCredentialControl";
			this.networkCredentialControl.NetworkCredentialChanged += new System.EventHandler(this.networkCredentialControl_NetworkCredentialChanged);
			// 
			// NetworkSecurityControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.networkCredentialControl);
			this.Controls.Add(this.customNetworkCredentialCheckBox);
			this.Name = "NetworkSecurityControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
