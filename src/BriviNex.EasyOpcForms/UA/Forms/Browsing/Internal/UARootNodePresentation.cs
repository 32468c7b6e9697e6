/*
 * Provides the browse-tree presentation for the OPC UA root node. Most INodePresentation members
 * give a fixed negative answer (false, null or an empty array), so the real behaviour lives in
 * GetContextMenuItems. In a view with the Tree flag it offers commands that ask the host to add
 * network, host or endpoint children. In other views it builds a settings, application and GDS
 * menu whose click handlers resolve the client/server application through UIGetApplication, using
 * a client obtained from GetClientFunction at click time. Those handlers then export files, view,
 * validate, create or remove certificate packs, or edit a policy and refresh the node. A
 * UAException from an application call is reported in an error box showing its inner exception,
 * and the handler stops there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Design.Utilities;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Forms.Application;
using BriviNex.EasyOpc.UA.OperationModel;
// ReSharper disable LocalizableElement

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
	// ReSharper disable once ClassNeverInstantiated.Global
	[GeneratedTestCategory(GeneratedTestCategories.OpcUA)]
	[SuppressMessage("ReSharper", "RedundantNameQualifier")]
	internal class UARootNodePresentation : INodePresentation
	{
		/// <summary>
		/// Called anew on every click and by the GDS menu builder rather than cached, so each
		/// operation sees whatever client the delegate returns at that moment; ObjectInvariant
		/// asserts it is non-null.
		/// </summary>
		[NotNull]
		public Func<IEasyUAClient> GetClientFunction { get; }

		/// <summary>
		/// Only stores the delegate; no client is created or queried until a menu is built or a
		/// command is clicked.
		/// </summary>
		public UARootNodePresentation([NotNull] Func<IEasyUAClient> getClientFunction)
		{
			GetClientFunction = getClientFunction;
		}

		/// <summary>
		/// Declines every creation request; children of the root are added through UserAddNode in
		/// the OnAdd*Click handlers instead.
		/// </summary>
		public bool CreateNode(object parentNode, Type type, object creationInfo,
			IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
		{
			nodeCreated = null;
			shouldAutoExpand = false;
			return false;
		}

		/// <summary>
		/// Declines editing the root: returns false and leaves newNode null.
		/// </summary>
		public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
			out object newNode)
		{
			// Force the evaluation - we need it anyway
			// ReSharper disable once SuspiciousTypeConversion.Global
			var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();

			newNode = null;
			return false;
		}

		/// <summary>
		/// No icon guid has a legend here, so every output is null and the result is false.
		/// </summary>
		public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
		{
			category = null;
			displayName = null;
			description = null;
			return false;
		}

		/// <summary>
		/// GetNodeIconGuids and GetTypeIconGuids report no guids, so any guid arriving here is
		/// unknown to this presentation; the exception carries a fixed error id attached by
		/// SetErrorId.
		/// </summary>
		public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
		{
			throw new ArgumentException(Resource1.UARootNodePresentation_GetBrowseStateIcons_IconGuidUnknown, "iconGuid").
				SetErrorId("BriviNex.{14404D72}");
		}

		public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
		{
			return null;
		}

		/// <summary>
		/// The root defines no columns, so GetColumnParameters, GetColumnsForParent and GetContent
		/// give null or an empty array for any input.
		/// </summary>
		public IEnumerable<Guid> GetColumnsForParent(object parentNode)
		{
			return new Guid[0];
		}

		public string GetContent(object node, Guid columnGuid)
		{
			return null;
		}

		/// <summary>
		/// Builds the menu fresh on each call, so icon frames reflect the current policies. Views
		/// with the Tree flag get only the three add commands. Any other view gets the settings,
		/// application and GDS sections. In both cases the last path element must expose
		/// IUARootBrowseNode, otherwise the list comes back empty.
		/// </summary>
		public virtual IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
			BrowseNodesFormViews view, [NotNull] IBrowsePresentationHost browsePresentationHost)
		{
			// The list is captured by every click lambda below, so the path is enumerated at most
			// once here and not again on each click.
			var nodePathList = nodePath as IList<object> ?? nodePath.ToList();

			var result = new List<ToolStripItem>();

			// Bit test, not equality: a combined value such as Tree|List also takes this branch,
			// and the else branch covers only views without the Tree bit.
			if ((view & BrowseNodesFormViews.Tree) != 0)
			{
				// An empty path makes LastOrDefault return null, the null-conditional yields null,
				// and ?? false turns that into no menu items.
				if (nodePathList.LastOrDefault()?.HasInterfaceOrService(
					typeof (IUARootBrowseNode)) ?? false)
				{
					// Add Network
					var addNetworkMenuItem = new ToolStripMenuItem(
						"Add OPC UA Network",
						new Bitmap(Resource1.Add16),
						(_, _) => OnAddNetworkClick(browsePresentationHost, nodePathList)) {ImageTransparentColor = Color.Magenta};
					// Each add item gets its own Bitmap built from Add16, with magenta pixels
					// treated as transparent when drawn.
					result.Add(addNetworkMenuItem);

					// Add Host
					var addHostMenuItem = new ToolStripMenuItem(Resource1.UARootNodePresentation_GetContextMenuItems_AddHost,
						new Bitmap(Resource1.Add16),
						(_, _) => OnAddHostClick(browsePresentationHost, nodePathList)) {ImageTransparentColor = Color.Magenta};
					result.Add(addHostMenuItem);

					// Add UAEndpoint
					var addEndpointMenuItem = new ToolStripMenuItem(Resource1.UARootNodePresentation_GetContextMenuItems_AddOpcUAEndpoint,
						new Bitmap(Resource1.Add16),
						(_, _) => OnAddEndpointClick(browsePresentationHost, nodePathList)) {ImageTransparentColor = Color.Magenta};
					result.Add(addEndpointMenuItem);
				}
			}
			else
			{
				// The resolved node is captured by the settings and application handlers, which
				// read its parameter objects; a null result skips the whole section.
				var rootBrowseNode = nodePathList.LastOrDefault()?.GetInterfaceOrService<IUARootBrowseNode>();
				if (rootBrowseNode != null)
				{
					var settingsLabelMenuItem = new ToolStripLabel("Settings:");
					settingsLabelMenuItem.Font = new Font(settingsLabelMenuItem.Font, FontStyle.Bold);
					result.Add(settingsLabelMenuItem);
					// A new 16x16 bitmap is made per call, so drawing the marker frame on it never
					// alters the shared icon resource.
					var okImage = new Icon(Resource1.node_select_next, 16, 16).ToBitmap();
					// A blue frame marks a non-Default endpoint selection policy; with a 16-pixel
					// bitmap the rectangle spans 0..15 (Width - 1), keeping the right and bottom
					// edges inside the image.
					if (!rootBrowseNode.ClientIsolatedParameters.SessionParameters.EndpointSelectionPolicy.Equals(UAEndpointSelectionPolicy.Default))
					{
						using (var g = Graphics.FromImage(okImage))
						{
							g.DrawRectangle(new Pen(Color.Blue), 0, 0, okImage.Width - 1, okImage.Height - 1);
						}
					}
					var endpointSelectionPoligyMenuItem = new ToolStripMenuItem(
						Resource1.UAEndpointNodePresentation_GetContextMenuItems_EndpointSelectionPolicy,
						okImage,
						(_, _) => OnEndpointSelectionPolicyClick(rootBrowseNode, browsePresentationHost, nodePathList));
					result.Add(endpointSelectionPoligyMenuItem);
					// Same marker logic as above, but this policy is read from the shared engine
					// parameters, while the endpoint policy comes from the isolated session
					// parameters.
					var certificateImage = new Icon(Resource1.certificate, 16, 16).ToBitmap();
					if (!rootBrowseNode.ClientSharedParameters.EngineParameters.CertificateAcceptancePolicy.Equals(UACertificateAcceptancePolicy.Default))
					{
						using (var g = Graphics.FromImage(certificateImage))
						{
							g.DrawRectangle(new Pen(Color.Blue), 0, 0, certificateImage.Width - 1, certificateImage.Height - 1);
						}
					}
					var certificateAcceptancePolicyMenuItem = new ToolStripMenuItem(
						Resource1.UARootNodePresentation_GetContextMenuItems_CertificateAcceptancePolicy,
						certificateImage,
						(_, _) => OnCertificateAcceptancePolicyClick(rootBrowseNode, browsePresentationHost, nodePathList));
					result.Add(certificateAcceptancePolicyMenuItem);
					// Separators split the menu into the settings group, the application group and
					// the GDS items appended further down.
					result.Add(new ToolStripSeparator());
					var applicationLabelMenuItem = new ToolStripLabel("Application:");
					applicationLabelMenuItem.Font = new Font(applicationLabelMenuItem.Font, FontStyle.Bold);
					result.Add(applicationLabelMenuItem);
					var administerApplicationMenuItem = new ToolStripMenuItem(
						"&Administer OPC UA Application...",
						Resource1.wheel_UA,
						(_, _) => OnAdministerApplicationClick(rootBrowseNode, browsePresentationHost, nodePathList)) {
							ToolTipText = "Administers the OPC UA application (peer certificates, application certificate, etc.)." };
					result.Add(administerApplicationMenuItem);

					// A submenu header with no click handler; it only groups the four
					// certificate-pack commands added to its DropDownItems.
					var instanceCertificatesMenuItem = new ToolStripMenuItem("&Instance Certificates") {
						ToolTipText = "View, validate, create or remove the application instance certificates." };

					var viewInstanceCertificatePackMenuItem = new ToolStripMenuItem("View &Instance Certificate Pack...",
						Resource1.Certificate_16x,
						(_, _) => OnViewInstanceCertificatePackClick(rootBrowseNode, browsePresentationHost, nodePathList)) {
							ToolTipText = "Locates, retrieves and displays the application instance certificate currently used by the application." };
					instanceCertificatesMenuItem.DropDownItems.Add(viewInstanceCertificatePackMenuItem);

					var validateInstanceCertificateMenuItem = new ToolStripMenuItem("&Validate Instance Certificate Pack",
						null,
						(_, _) => OnValidateInstanceCertificatePackClick(rootBrowseNode, browsePresentationHost, nodePathList)) {
							ToolTipText = "Validates the own certificate the application is currently configured to use." };
					instanceCertificatesMenuItem.DropDownItems.Add(validateInstanceCertificateMenuItem);

					var createInstanceCertificateMenuItem = new ToolStripMenuItem("&Create Instance Certificate Pack",
						null,
						(_, _) => OnCreateInstanceCertificatePackClick(rootBrowseNode, browsePresentationHost, nodePathList)) {
							ToolTipText = "Creates the own certificate pack the application is currently configured to use." };
					instanceCertificatesMenuItem.DropDownItems.Add(createInstanceCertificateMenuItem);

					var removeInstanceCertificateMenuItem = new ToolStripMenuItem("&Remove Instance Certificate Pack",
						null,
						(_, _) => OnRemoveInstanceCertificatePackClick(rootBrowseNode, browsePresentationHost, nodePathList)) {
							ToolTipText = "Removes the application instance certificate pack currently used by the application." };
					instanceCertificatesMenuItem.DropDownItems.Add(removeInstanceCertificateMenuItem);

					result.Add(instanceCertificatesMenuItem);
					result.Add(new ToolStripSeparator());

					var exportSecuritySettingsMenuItem = new ToolStripMenuItem(
						"&Export Security Settings...",
						null,
						(_, _) => OnExportSecuritySettingsClick(rootBrowseNode, browsePresentationHost, nodePathList)) {
							ToolTipText = "Exports security configuration information into a file." };
					result.Add(exportSecuritySettingsMenuItem);

					var exportRegistrationInfoMenuItem = new ToolStripMenuItem(
						"&Export Registration Info...",
						null,
						(_, _) => OnExportRegistrationInfoClick(rootBrowseNode, browsePresentationHost, nodePathList)) {
							ToolTipText = "Exports application registration data into a file." };
					result.Add(exportRegistrationInfoMenuItem);

					// Appends the GDS and certificate-management items directly into result; the
					// descriptor lambda defers reading the default GDS endpoint until that helper
					// invokes it.
					UANodePresentationUtilities.AddGdsAndCmOperationsContextMenu(GetClientFunction, nodePathList,
						() => UIGetDefaultGdsEndpointDescriptor(GetClientFunction, browsePresentationHost.ServiceProvider),
						"Contains application registration and certificate management operations " +
							"on the default Global Discovery Server (GDS).", browsePresentationHost, result);

					// Closes the GDS group; when no branch adds items, the list is returned empty.
					result.Add(new ToolStripSeparator());
				}
			}
			return result;
		}

		/// <summary>
		/// Both dialogs live as long as this presentation, so a file name chosen in one export is
		/// offered again the next time the same dialog opens.
		/// </summary>
		[NotNull]
		private readonly SaveFileDialog _exportRegistrationInfoSaveFileDialog = new SaveFileDialog
		{
			DefaultExt = RegisteredApplicationFileExtension,
			Filter = "Registered Application Files (*.OpcUaRegisteredApplication.xml)|*.OpcUaRegisteredApplication.xml|" +
			"All Files (*.*)|*.*",
			Title = "Export Registration Info To A File",
		};

		[NotNull]
		private readonly SaveFileDialog _exportSecuritySettingsSaveFileDialog = new SaveFileDialog
		{
			DefaultExt = SecuredApplicationFileExtension,
			Filter = "Secured Application Files (*.OpcUaSecuredApplication.xml)|*.OpcUaSecuredApplication.xml|" +
			"All Files (*.*)|*.*",
			Title = "Export Security Settings To A File",
		};

		/// <summary>
		/// Constants are compile-time values, so the dialog initializers above can use them even
		/// though they are declared later.
		/// </summary>
		private const string RegisteredApplicationFileExtension = ".OpcUaRegisteredApplication.xml";
		private const string SecuredApplicationFileExtension = ".OpcUaSecuredApplication.xml";

		/// <summary>
		/// Asks for the target file first, then resolves the application. Cancelling the dialog or
		/// a missing application ends the command with no file written.
		/// </summary>
		private void OnExportRegistrationInfoClick([NotNull] IUARootBrowseNode rootBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			IWin32Window owner = null;
			var dialogResult = _exportRegistrationInfoSaveFileDialog.ShowDialog(owner);
			if (dialogResult != DialogResult.OK)
			{
				return;
			}
			// Guarantees a non-null string reaches the export call.
			var fileName = _exportRegistrationInfoSaveFileDialog.FileName ?? "";

			IEasyUAClientServerApplication application;
			if (!UIGetApplication(out application))
			{
				return;
			}

			try
			{
				application.ExportRegisteredApplicationToFile(fileName);
			}
			catch (UAException exception)
			{
				// Shows the inner exception, i.e. the cause wrapped by the UAException, rather
				// than the wrapper itself.
				ErrorBox.ShowException(browsePresentationHost.ServiceProvider.GetService<IWin32Window>(),
					"Error Exporting OPC UA Registered Application", exception.InnerException);
			}
		}

		/// <summary>
		/// Same sequence as the registration export: file dialog, then application lookup, then
		/// export, with UAException reported.
		/// </summary>
		private void OnExportSecuritySettingsClick([NotNull] IUARootBrowseNode rootBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			IWin32Window owner = null;
			var dialogResult = _exportSecuritySettingsSaveFileDialog.ShowDialog(owner);
			if (dialogResult != DialogResult.OK)
			{
				return;
			}
			var fileName = _exportSecuritySettingsSaveFileDialog.FileName ?? "";

			IEasyUAClientServerApplication application;
			if (!UIGetApplication(out application))
			{
				return;
			}

			try
			{
				application.ExportSecuredApplicationToFile(fileName);
			}
			catch (UAException exception)
			{
				ErrorBox.ShowException(browsePresentationHost.ServiceProvider.GetService<IWin32Window>(),
					"Error Exporting OPC UA Secured Application", exception.InnerException);
			}
		}

		/// <summary>
		/// Fetches the application's own certificate pack and shows every non-null certificate in
		/// it in a sequence viewer.
		/// </summary>
		private void OnViewInstanceCertificatePackClick([NotNull] IUARootBrowseNode rootBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			var serviceProvider = browsePresentationHost.ServiceProvider;
			IEasyUAClientServerApplication application;
			if (!UIGetApplication(out application))
			{
				return;
			}

			UANodeIdPkiCertificateDictionary ownCertificatePack;
			try
			{
				ownCertificatePack = application.GetOwnCertificatePack("", true);
			}
			catch (UAException exception)
			{
				ErrorBox.ShowException(browsePresentationHost.ServiceProvider.GetService<IWin32Window>(),
					"Error Getting OPC UA Application Instance Certificate Pack", exception.InnerException);
				// Returning here keeps the viewer from opening when no pack was obtained.
				return;
			}
			// Null entries in the dictionary are skipped; Select is lazy, so each
			// PkiCertificateInfo is created only when the viewer enumerates the sequence.
			var pkiCertificateInfos = ownCertificatePack.Values.Where(certificate => certificate != null).
				Select(certificate => new PkiCertificateInfo(certificate));
			WindowsFormsInteractionProvider.UserDriven.ViewSequence(serviceProvider, pkiCertificateInfos,
				"OPC UA Application Instance Certificates");
		}

		/// <summary>
		/// The subject name is read inside the same try as validation, so a failure in either call
		/// shows the error and suppresses the success message.
		/// </summary>
		private void OnValidateInstanceCertificatePackClick([NotNull] IUARootBrowseNode rootBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			IEasyUAClientServerApplication application;
			if (!UIGetApplication(out application))
			{
				return;
			}

			string subjectName;
			try
			{
				subjectName = application.GetCertificateSubjectName();
				// Validation arguments are derived from the application's own certificate
				// generation parameters.
				var validateCertificateArguments = new UAValidateCertificateArguments(
					application.CertificateGenerationParameters);
				application.ValidateOwnCertificateOrCertificatePack(validateCertificateArguments);
			}
			catch (UAException exception)
			{
				ErrorBox.ShowException(browsePresentationHost.ServiceProvider.GetService<IWin32Window>(),
					"Error Validating OPC UA Application Instance Certificate Pack", exception.InnerException);
				return;
			}

			// Reached only when both the subject-name lookup and validation completed without a
			// UAException.
			RtlAwareMessageBox.Show(browsePresentationHost.ServiceProvider.GetService<IWin32Window>(),
			"The application instance certificate pack with subject name \"" + subjectName +
			"\" for this application has been successfully validated.",
			"OPC UA Application Instance Certificate Pack Validated",
			MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Delegates the whole interaction to the application's UI method, passing a fresh default
		/// argument object and the host window as owner.
		/// </summary>
		private void OnCreateInstanceCertificatePackClick([NotNull] IUARootBrowseNode rootBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			IEasyUAClientServerApplication application;
			if (!UIGetApplication(out application))
			{
				return;
			}

			var createCertificateArguments = new UACreateCertificateArguments();
			var serviceProvider = browsePresentationHost.ServiceProvider;
			application.UICreateOwnCertificateOrCertificatePack(
				serviceProvider.GetService<IWin32Window>(),
				createCertificateArguments,
				true);
		}

		/// <summary>
		/// Delegates removal and its user interaction to the application's UI method, with the host
		/// window as owner.
		/// </summary>
		private void OnRemoveInstanceCertificatePackClick([NotNull] IUARootBrowseNode rootBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			IEasyUAClientServerApplication application;
			if (!UIGetApplication(out application))
			{
				return;
			}

			var serviceProvider = browsePresentationHost.ServiceProvider;
			application.UIRemoveOwnCertificateOrCertificatePack(
				serviceProvider.GetService<IWin32Window>(), "", null, true, true);
		}

		/// <summary>
		/// Opens the application administration UI with a client selector built from the current
		/// client's settings service when one exists.
		/// </summary>
		private void OnAdministerApplicationClick([NotNull] IUARootBrowseNode rootBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			IEasyUAClientServerApplication application;
			if (!UIGetApplication(out application))
			{
				return;
			}

			var serviceProvider = browsePresentationHost.ServiceProvider;
			var easyUAClientSettings = GetClientFunction().GetService<IEasyUAClientSettings>();
			// If the client offers no IEasyUAClientSettings service, a selector created with its
			// parameterless constructor is used instead.
			var client = easyUAClientSettings != null ? new EasyUAClientSelector(easyUAClientSettings) : new EasyUAClientSelector();
			application.UIAdministerApplication(
				serviceProvider.GetService<IWin32Window>(),
				client, true, true);
		}

		/// <summary>
		/// BrowseNodeKinds.Branch opens the label editor on the new node right after it is added
		/// under the path.
		/// </summary>
		private static void OnAddNetworkClick([NotNull] IBrowsePresentationHost browsePresentationHost,
			[NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			// Add UANetwork to the parent, show label editor
			browsePresentationHost.UserAddNode(nodePath, typeof (UANetworkBrowseNode), null,
				BrowseNodeKinds.Branch);
		}

		/// <summary>
		/// Same as adding a network, only the node type differs; no creation info is passed.
		/// </summary>
		private static void OnAddHostClick([NotNull] IBrowsePresentationHost browsePresentationHost,
			[NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			// Add UAHost to the parent, show label editor
			browsePresentationHost.UserAddNode(nodePath, typeof (UAHostBrowseNode), null,
				BrowseNodeKinds.Branch);
		}

		/// <summary>
		/// Same pattern again for an endpoint child node.
		/// </summary>
		private static void OnAddEndpointClick([NotNull] IBrowsePresentationHost browsePresentationHost,
			[NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			// Add UAEndpoint to the parent, show label editor
			browsePresentationHost.UserAddNode(nodePath, typeof (UAEndpointBrowseNode), null,
				BrowseNodeKinds.Branch);
		}

		/// <summary>
		/// The node is refreshed only when EditProperty returns true; the blue frame on this item
		/// is recomputed the next time the menu is built.
		/// </summary>
		private static void OnEndpointSelectionPolicyClick([NotNull] IUARootBrowseNode rootBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			if (UITypeEditorUtilities.EditProperty(browsePresentationHost.ServiceProvider,
				rootBrowseNode.ClientIsolatedParameters.SessionParameters, "EndpointSelectionPolicy"))
			{
				browsePresentationHost.RefreshNode(nodePath);
			}
		}

		/// <summary>
		/// Edits CertificateAcceptancePolicy on the shared engine parameters and refreshes the node
		/// only when EditProperty returns true.
		/// </summary>
		private static void OnCertificateAcceptancePolicyClick([NotNull] IUARootBrowseNode rootBrowseNode,
			[NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull, ItemNotNull] IEnumerable<object> nodePath)
		{
			if (UITypeEditorUtilities.EditProperty(browsePresentationHost.ServiceProvider,
				rootBrowseNode.ClientSharedParameters.EngineParameters, "CertificateAcceptancePolicy"))
			{
				browsePresentationHost.RefreshNode(nodePath);
			}
		}

		/// <summary>
		/// Reads the descriptor from the static EasyUAClientCore shared engine parameters; the
		/// result may be null, as the attribute allows.
		/// </summary>
		[CanBeNull]
		private static UAEndpointDescriptor UIGetDefaultGdsEndpointDescriptor(
			[NotNull] Func<IEasyUAClient> getClientFunction, [NotNull] IServiceProvider serviceProvider)
		{
			// ReSharper disable once PossibleNullReferenceException
			return EasyUAClientCore.SharedParameters.EngineParameters.GdsEndpointDescriptor;
		}

		/// <summary>
		/// No name hint is offered for any parent or type.
		/// </summary>
		public string GetCreateNodeNameHint(object parentNode, Type type)
		{
			return null;
		}

		/// <summary>
		/// Used by every application command: invokes GetClientFunction, asks the client for the
		/// application service and, if it is absent, shows an error box with no owner and returns
		/// false so the caller stops.
		/// </summary>
		private bool UIGetApplication([CanBeNull] out IEasyUAClientServerApplication application)
		{
			IEasyUAClient client = GetClientFunction();
			application = client.GetService<IEasyUAClientServerApplication>();
			if (application == null)
			{
				ErrorBox.ShowText(null, "The OPC UA client/server application service is not available.");
				return false;
			}
			return true;
		}

		/// <summary>
		/// The root supplies no data for drag-and-drop or clipboard, whatever paths or view are
		/// given.
		/// </summary>
		public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
			out IDataObject dataObject)
		{
			dataObject = null;
			return false;
		}

		/// <summary>
		/// No default branch filter for children of the root.
		/// </summary>
		public object GetDefaultBranchFilter(object parentNode)
		{
			return null;
		}

		/// <summary>
		/// No default leaf filter either.
		/// </summary>
		public object GetDefaultLeafFilter(object parentNode)
		{
			return null;
		}

		/// <summary>
		/// Returns null for every path and view, so this presentation supplies no display name.
		/// </summary>
		public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
		{
			// Force the evaluation - we need it anyway
			// ReSharper disable once SuspiciousTypeConversion.Global
			var nodePathList = nodePath as IList<object> ?? nodePath.ToList();

			return null;
		}

		/// <summary>
		/// Returns false and leaves all ref arguments unchanged, so no editing text, selection or
		/// font is supplied.
		/// </summary>
		public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type,
			BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
		{
			// Force the evaluation - we need it anyway
			// ReSharper disable once SuspiciousTypeConversion.Global
			var parentNodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();

			return false;
		}

		public string GetTypeName(Type type)
		{
			return null;
		}

		public string GetInfoText(object node)
		{
			return null;
		}

		/// <summary>
		/// No per-node icons, which is why GetBrowseStateIcons never has a known guid to answer
		/// for.
		/// </summary>
		public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
		{
			return new Guid?[0];
		}

		/// <summary>
		/// No type columns, matching the empty GetColumnsForParent result.
		/// </summary>
		public IEnumerable<Guid> GetTypeColumns(Type type)
		{
			return new Guid[0];
		}

		/// <summary>
		/// No type icons are declared.
		/// </summary>
		public IEnumerable<Guid> GetTypeIconGuids(Type type)
		{
			return new Guid[0];
		}

		/// <summary>
		/// Returning false reports that the node style was left unchanged.
		/// </summary>
		public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
		{
			return false;
		}

		/// <summary>
		/// No action on creation, since CreateNode never creates anything.
		/// </summary>
		public void NodeCreated(object node)
		{
		}

		/// <summary>
		/// No state is updated after an edit; the path is materialised and nothing else happens.
		/// </summary>
		public void NodeEdited(object node, IEnumerable<object> oldNodePath,
			IBrowsePresentationHost browsePresentationHost)
		{
			// Force the evaluation - we need it anyway
			// ReSharper disable once SuspiciousTypeConversion.Global
			var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
		}

		/// <summary>
		/// The root is never auto-expanded, whatever the path.
		/// </summary>
		public bool ShouldAutoExpand(IEnumerable<object> nodePath)
		{
			// Force the evaluation - we need it anyway
			// ReSharper disable once SuspiciousTypeConversion.Global
			var nodePathList = nodePath as IList<object> ?? nodePath.ToList();

			return false;
		}

		/// <summary>
		/// Debug.Assert is compiled only into debug builds; UsedImplicitly marks the method as
		/// called by tooling rather than by this class.
		/// </summary>
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Debug.Assert(GetClientFunction != null);
		}
	}
}
