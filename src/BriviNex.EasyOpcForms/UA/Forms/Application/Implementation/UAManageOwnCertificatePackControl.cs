using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Internal;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
	/// <summary>
	/// A control to manage own certificate pack of a UA application.
	/// </summary>
	[DisplayName("OPC-UA Manage Own Certificate Pack Control")]
	// ReSharper disable once UnusedMember.Global
	internal partial class UAManageOwnCertificatePackControl
		: UserValueControl
	{
		#region Construction

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		public UAManageOwnCertificatePackControl()
		{
			this.InitializeComponent(); // Needed for Windows Forms Designer support
		}

		#endregion

		#region TabPage Management

		internal static void UpdateStatusImage([NotNull] TabPage tabPage, StatusInfo statusInfo, bool hasCertificate)
		{
			string imageKey = GetStatusImageKey(statusInfo, hasCertificate);
			tabPage.ImageKey = imageKey;
		}

		[NotNull]
		private static string GetStatusImageKey(StatusInfo statusInfo, bool hasCertificate)
		{
			// Keys must match the names given to imageList1 in InitializeComponent. An empty key
			// shows no image.
			string imageKey = "";
			switch (statusInfo)
			{
				// We do not display informational status
				case StatusInfo.Warning:
					{
						imageKey = "Warning.ico";
						break;
					}
				case StatusInfo.Error:
					{
						imageKey = "Error.png";
						break;
					}
				// The missing-certificate cross is shown only when no warning or error takes
				// precedence.
				default:
					{
						if (!hasCertificate)
							imageKey = "cross-gray-hollow.png";
						break;
					}
			}
			return imageKey;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets whether the control will allow the user to change the private key password.
		/// </summary>
		[DefaultValue(true)]
		[Description("Specifies whether the control will allow the user to change the private key password.")]
		[DisplayName("Allow Change Private Key Password")]
		public bool AllowChangePrivateKeyPassword
		{
			get => _allowChangePrivateKeyPassword;
			set
			{
				_allowChangePrivateKeyPassword = value;
				// Existing tabs get the new value here; tabs created later copy it in
				// CreateManageOwnCertificateControl.
				ManageOwnCertificateControls.ForEach(control => { control.AllowChangePrivateKeyPassword = value; });
			}
		}
		private bool _allowChangePrivateKeyPassword = true;

		/// <summary>
		/// Gets or sets whether the control will allow the use to perform "certificate pull" operations.
		/// </summary>
		[DefaultValue(true)]
		[Description("Specifies whether the control will allow the use to perform \"certificate pull\" operations.")]
		[DisplayName("Allow Pull Certificate Management")]
		public bool AllowPullCertificateManagement
		{
			get => _allowPullCertificateManagement;
			set
			{
				_allowPullCertificateManagement = value;
				// Same propagation rule as AllowChangePrivateKeyPassword.
				ManageOwnCertificateControls.ForEach(control => { control.AllowPullCertificateManagement = value; });
			}
		}
		private bool _allowPullCertificateManagement = true;

		/// <summary>
		/// Gets or sets a sub-id for the certificate. When "Local Computer" certificate store is used,
		/// this can be used to distinguish local certificates.
		/// </summary>
		[DefaultValue("")]
		[Description("The sub-id of the certificate. Normally an empty string.")]
		[DisplayName("Certificate Sub-Id")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public string CertificateSubId
		{
			get => _certificateSubId;
			set
			{
				_certificateSubId = value;
				// Same propagation rule as AllowChangePrivateKeyPassword.
				ManageOwnCertificateControls.ForEach(control => { control.CertificateSubId = value; });
			}
		}
		[NotNull]
		private string _certificateSubId = "";

		/// <summary>
		/// Determines whether the own certificate has been found.
		/// </summary>
		[DefaultValue(false)]
		[Description("Determines whether the own certificate has been found.")]
		[DisplayName("Has Certificate")]
		public bool HasCertificate =>
			ManageOwnCertificateControls.Aggregate(true, (info, control) => info && control.HasCertificate);

		/// <summary>
		/// Gets information about the status of the own certificate.
		/// </summary>
		[DefaultValue(StatusInfo.Normal)]
		[Description("Certificate status information.")]
		[DisplayName("Status Info")]
		public StatusInfo StatusInfo =>
			ManageOwnCertificateControls.Aggregate(StatusInfo.Normal, (info, control) => (StatusInfo) Math.Max((int) info, (int) control.StatusInfo));

		#endregion

		#region Value

		/// <summary>
		/// Gets or sets the value of this control.
		/// </summary>
		[CanBeNull]
		[DefaultValue(null)]
		[Description("Value of the control data.")]
		[DisplayName("Value")]
		public IEasyUAClientServerApplication? Value
		{
			get => this.ClientServerApplication;
			set => this.ClientServerApplication = value;
		}

		/// <summary>
		/// Refreshes the controls in the UI.
		/// </summary>
		public void RefreshControls()
		{
			ManageOwnCertificateControls.ForEach(control =>
				{
					control.RefreshControls();
				}
			);
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the has certificate flag has changed.
		/// </summary>
		[field: NonSerialized]
		[Description("Occurs when the has certificate flag has changed.")]
		[DisplayName("Has Certificate Changed")]
		[Browsable(true)]
		public event EventHandler? HasCertificateChanged;

		/// <summary>
		/// Occurs when the status info has changed.
		/// </summary>
		[field: NonSerialized]
		[Description("Occurs when the status info has changed.")]
		[DisplayName("Status Info Changed")]
		[Browsable(true)]
		public event EventHandler? StatusInfoChanged;

		#endregion

		#region Overridable Event Handlers

		/// <summary>
		/// Called when the CachedClientServerApplication property has changed.
		/// </summary>
		/// <param name="oldValue">Old value of the property.</param>
		private void OnCachedClientServerApplicationChanged([CanBeNull] IEasyUAClientServerApplication? oldValue)
		{
			var list = new List<UAManageOwnCertificateControl>();
			var clientServerApplication = this.CachedClientServerApplication;
			// A null certificate type id is prepended, so the combined "ALL" tab is always created
			// first, followed by one tab per pack certificate type. With no application, the list
			// stays empty and every tab is removed.
			if (clientServerApplication != null)
				list.AddRange(clientServerApplication.PackCertificateTypeIds.PrependOne(null).Select(CreateManageOwnCertificateControl));

			_tabControl.TabPages.Clear();
			list.ForAll(AddTabPage);
			// The aggregated status is recomputed from the new set of tabs, so listeners are told
			// it may have changed.
			this.StatusInfoChanged?.Invoke(this, EventArgs.Empty);
			this.HasCertificateChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <exclude />
		private void OnClientServerApplicationChanged([CanBeNull] IEasyUAClientServerApplication? oldValue)
		{
			// Tabs are bound to the cached application, not to the value passed in.
			this.CachedClientServerApplication = this.ClientServerApplication?.AssureCache();
		}

		#endregion

		#region Implementation

		[ItemNotNull]
		[NotNull]
		private IEnumerable<UAManageOwnCertificateControl> ManageOwnCertificateControls =>
			_tabControl.TabPages.Cast<TabPage2>().Select(tabPage => (UAManageOwnCertificateControl) tabPage.Controls[0]);

		private void AddTabPage([NotNull] UAManageOwnCertificateControl manageOwnCertificateControl)
		{
			var certificateTypeId = manageOwnCertificateControl.CertificateTypeId;
			// A null type id marks the combined tab for the whole pack.
			bool isAllCertificates = certificateTypeId == null;

			// Create new tab page that contains the UAManageOwnCertificateControl object
			var tabPage = new TabPage2
			{
				Controls = {manageOwnCertificateControl},
				Text = isAllCertificates ? "ALL: Certificate Pack" : UACertificateTypeIds.GetTitle(certificateTypeId, null),
			};
			// Special settings for the "all" tab page
			if (isAllCertificates)
			{
				tabPage.TabFont = new Font(tabPage.Font, FontStyle.Bold);
				tabPage.TabForeColor = Color.SaddleBrown;
				tabPage.Text = $"   {tabPage.Text}   ";
			}
			_tabControl.TabPages.Add(tabPage);
			// The icon is set once on adding; afterwards it follows the control's change events.
			UpdateStatusImage(tabPage, manageOwnCertificateControl.StatusInfo, manageOwnCertificateControl.HasCertificate);
		}

		/// <summary>
		/// Creates 'UAManageOwnCertificate' control.
		/// </summary>
		[NotNull]
		private UAManageOwnCertificateControl CreateManageOwnCertificateControl(
			[CanBeNull] UANodeId? certificateTypeId)
		{
			// Each new tab control copies the pack's current settings and hooks both change
			// events, so its changes reach this control.
			var control = new UAManageOwnCertificateControl
			{
				AllowChangePrivateKeyPassword = this.AllowChangePrivateKeyPassword,
				AllowPullCertificateManagement = this.AllowPullCertificateManagement,
				Dock = DockStyle.Fill,
				CertificateSubId = this.CertificateSubId,
				CertificateTypeId = certificateTypeId,
				Value = this.CachedClientServerApplication,
			};
			control.HasCertificateChanged += ManageOwnCertificateControlOnHasCertificateChanged;
			control.StatusInfoChanged += ManageOwnCertificateControlOnStatusInfoChanged;
			return control;
		}

		private void ManageOwnCertificateControlOnHasCertificateChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			var manageOwnCertificateControl = (UAManageOwnCertificateControl) sender;
			// The sender's parent must be the TabPage2 that AddTabPage placed it on.
			UpdateStatusImage((TabPage2) manageOwnCertificateControl.Parent, manageOwnCertificateControl.StatusInfo, manageOwnCertificateControl.HasCertificate);
			this.HasCertificateChanged?.Invoke(this, EventArgs.Empty);
		}

		private void ManageOwnCertificateControlOnStatusInfoChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			var manageOwnCertificateControl = (UAManageOwnCertificateControl) sender;
			UpdateStatusImage((TabPage2) manageOwnCertificateControl.Parent, manageOwnCertificateControl.StatusInfo, manageOwnCertificateControl.HasCertificate);
			this.StatusInfoChanged?.Invoke(this, EventArgs.Empty);
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		[CanBeNull]
		private IEasyUAClientServerApplication? CachedClientServerApplication
		{
			get => _cachedClientServerApplication;
			set
			{
				// Tabs are rebuilt only when the cached instance changes by reference, so
				// reassigning the same application keeps the existing tabs.
				if (ReferenceEquals(value, _cachedClientServerApplication))
					return;
				var oldValue = _cachedClientServerApplication;
				_cachedClientServerApplication = value;
				OnCachedClientServerApplicationChanged(oldValue);
			}
		}
		[CanBeNull]
		private IEasyUAClientServerApplication? _cachedClientServerApplication = null;

		[CanBeNull]
		private IEasyUAClientServerApplication? ClientServerApplication
		{
			get => _clientServerApplication;
			set
			{
				// No equality check here; whether tabs are rebuilt is decided by
				// CachedClientServerApplication.
				var oldValue = _clientServerApplication;
				_clientServerApplication = value;
				OnClientServerApplicationChanged(oldValue);
			}
		}
		[CanBeNull]
		private IEasyUAClientServerApplication? _clientServerApplication = null;

		#endregion
	}
}
