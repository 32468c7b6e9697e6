using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Net;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Forms.Security
{
	/// <summary>
	/// User control representing a configuration for the <see cref="NetworkSecurity"/> class.
	/// </summary>
	[Designable]
	[System.ComponentModel.DisplayName("Network Security Control")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[System.ComponentModel.ToolboxItem(false)]
	partial class NetworkSecurityControl : UserControl
	{
		#region Construction and destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		public NetworkSecurityControl()
		{
			this.InitializeComponent();
			// Captured after InitializeComponent, so the baseline is the designer size that
			// ResetSize restores.
			this._initialSize = this.Size;

			// The setter subscribes to PropertyChanged and fills the controls; there is no earlier
			// instance to unsubscribe here.
			this.NetworkSecurity = DefaultNetworkSecurity;
		}

		#endregion

		#region Own Static properties

		/// <summary>
		/// Gets the default network security.
		/// </summary>
		/// <value>The default network security.</value>
		[NotNull]
		protected static NetworkSecurity DefaultNetworkSecurity
		{
			get
			{
				return NetworkSecurity.NotConfigured;
			}
		}

		#endregion

		#region Private and protected methods

		/// <summary>
		/// Updates the UI controls from properties.
		/// </summary>
		protected void UpdateControls()
		{
			// While a control handler is writing into NetworkSecurity, the PropertyChanged it
			// causes must not push values back into the control being edited.
			if (!this._inControlChanged)
			{
				try
				{
					// Tells the control handlers to ignore the CheckedChanged and
					// NetworkCredentialChanged raised by the assignments below, so those values
					// are not written back.
					this._inPropertyChanged = true;

					this.customNetworkCredentialCheckBox.Checked = this.NetworkSecurity.CustomNetworkCredential;
					this.networkCredentialControl.NetworkCredential = this.NetworkSecurity.NetworkCredential;
				}
				finally
				{
					this._inPropertyChanged = false;
				}
			}
			// Outside the guard so the credential control's enabled state follows the check box
			// even when the check box itself caused the update.
			this.networkCredentialControl.Enabled = this.customNetworkCredentialCheckBox.Checked;
		}

		/// <summary>
		/// Resets <see cref="Size"/> to its initial value.
		/// </summary>
		protected void ResetSize()
		{
			this.Size = this._initialSize;
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="Size"/> should be serialized.
		/// </summary>
		/// <returns>
		/// <strong>true</strong> if <see cref="Size"/> should be serialized; otherwise, <strong>false</strong>.
		/// </returns>
		protected bool ShouldSerializeSize()
		{
			return this.Size != this._initialSize;
		}

		#endregion

		#region Event handlers

		private void customNetworkCredentialCheckBox_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			// The change was raised by UpdateControls, not by the user; writing it back would
			// re-enter the property change.
			if (this._inPropertyChanged)
				return;

			try
			{
				// Set before the write so the resulting PropertyChanged only refreshes the enabled
				// state.
				this._inControlChanged = true;
				this.NetworkSecurity.CustomNetworkCredential = this.customNetworkCredentialCheckBox.Checked;
			}
			finally
			{
				this._inControlChanged = false;
			}
		}

		private void networkCredentialControl_NetworkCredentialChanged([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			if (this._inPropertyChanged)
				return;

			try
			{
				this._inControlChanged = true;
				this.NetworkSecurity.NetworkCredential = this.networkCredentialControl.NetworkCredential;
			}
			finally
			{
				this._inControlChanged = false;
			}
		}

		private void NetworkSecurityOnPropertyChanged([NotNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs e)
		{
			try
			{
				this._inPropertyChanged = true;
				this.UpdateControls();
			}
			finally
			{
				this._inPropertyChanged = false;
			}
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion

		#region Private fields

		private readonly Size _initialSize;

		private bool _inPropertyChanged;

		private bool _inControlChanged;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the security settings.
		/// </summary>
		/// <value>The security settings.</value>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[NotNull]
		private NetworkSecurity _networkSecurity;

		/// <summary>
		/// Gets or sets the security settings based on a network credential information.
		/// </summary>
		/// <value>The security settings.</value>
		[NotNull]
		[System.ComponentModel.Description("Security settings based on a network credential information.")]
		[System.ComponentModel.DisplayName("Network Security")]
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		public NetworkSecurity NetworkSecurity
		{
			get
			{
				return this._networkSecurity;
			}
			set
			{
				if (value == null)
					throw new System.ArgumentNullException("value");

				// Reassigning the same instance must not add a second PropertyChanged
				// subscription.
				if (ReferenceEquals(value, this._networkSecurity))
					return;

				// Null only on the first assignment, from the constructor.
				if (this._networkSecurity != null)
				{
					// Detach from the old instance so its later changes stop driving this control.
					this._networkSecurity.PropertyChanged -= this.NetworkSecurityOnPropertyChanged;
				}
				this._networkSecurity = value;
				this._networkSecurity.PropertyChanged += this.NetworkSecurityOnPropertyChanged;

				this.UpdateControls();
			}
		}

		/// <summary>
		/// Gets or sets the container for components.
		/// </summary>
		/// <value>The container for components.</value>
		[CanBeNull]
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Customnetworkcredentialcheckbox.
		/// </summary>
		/// <value>The customnetworkcredentialcheckbox.</value>
		[NotNull]
		private CheckBox customNetworkCredentialCheckBox;

		/// <summary>
		/// Network credential control.
		/// </summary>
		/// <value>The network credential control.</value>
		[NotNull]
		private NetworkCredentialControl networkCredentialControl;
		#endregion
		
		#region Own Properties

		private void ResetNetworkSecurity()
		{
			this.NetworkSecurity = DefaultNetworkSecurity;
		}

		private bool ShouldSerializeNetworkSecurity()
		{
			// Not serialized while equal to NetworkSecurity.NotConfigured by the type's !=
			// operator.
			return this.NetworkSecurity != DefaultNetworkSecurity;
		}

		#endregion
	}
}
