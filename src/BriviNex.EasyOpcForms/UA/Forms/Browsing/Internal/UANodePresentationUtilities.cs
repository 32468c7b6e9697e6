/*
 * Builds the WinForms context-menu entries shown for OPC UA discovery and GDS nodes, and handles
 * their clicks. The Add… methods append labels and menu items to a caller-supplied list. Each
 * item's click lambda captures the node, the presentation host and the node path, and calls one of
 * the On… handlers. The GDS and certificate-manager handlers share the same sequence: resolve the
 * GDS endpoint, then the client/server application service, then optionally confirm the
 * application element. Each then runs one application call inside a retry loop driven by an error
 * box. Registration handlers end with a rich-text summary box built by UIRegistrationInformation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Forms.Application;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    #region Type UANodePresentationUtilities

    /// <summary>
    /// Stateless helpers; every piece of state they read or change lives on the browse node, the
    /// client's services or the presentation host passed in.
    /// </summary>
    internal static class UANodePresentationUtilities
    {
        #region Public Methods

        /// <summary>
        /// Appends a bold section label and three menu items, one per UAEndpointBrowseType, to
        /// contextMenuItemList. The item matching the node's current browse type is shown checked.
        /// The lambdas capture nodePath as given, without copying it, so it is enumerated only when
        /// a click triggers a refresh.
        /// </summary>
        public static void AddBrowseAsContextMenuItems([NotNull] IEnumerable<object> nodePath,
            [NotNull] IUADiscoveryServerBrowseNode discoveryServerBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost,
            [NotNull] [ItemNotNull] List<System.Windows.Forms.ToolStripItem> contextMenuItemList)
        {
            // Browsing subsection
            var subsectionLabel = new System.Windows.Forms.ToolStripLabel("Browse As:");
            // Derives a bold variant of the label's own default font, so only the weight changes
            // and family and size are kept.
            subsectionLabel.Font = new System.Drawing.Font(subsectionLabel.Font, System.Drawing.FontStyle.Bold);
            contextMenuItemList.Add(subsectionLabel);

            // Browse As > Hosts command
            var hostsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Hosts");
            // Only the item equal to the node's current EndpointBrowseType is checked, so the
            // three items act as a visible radio choice.
            hostsMenuItem.Checked = (discoveryServerBrowseNode.EndpointBrowseType == UAEndpointBrowseType.Hosts);
            hostsMenuItem.Image = Resource1.Host.ToBitmap();
            // The discard parameters ignore the sender and event args; clicking an already
            // selected type is a no-op inside OnBrowseAsClick.
            hostsMenuItem.Click += (_, __) => OnBrowseAsClick(discoveryServerBrowseNode, browsePresentationHost, nodePath,
                UAEndpointBrowseType.Hosts);
            contextMenuItemList.Add(hostsMenuItem);

            // Browse As > Applications command
            var applicationsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Applications");
            applicationsMenuItem.Checked = (discoveryServerBrowseNode.EndpointBrowseType == UAEndpointBrowseType.Applications);
            applicationsMenuItem.Image = Resource1.application_blue.ToBitmap();
            applicationsMenuItem.Click += (_, __) => OnBrowseAsClick(discoveryServerBrowseNode, browsePresentationHost,
                nodePath, UAEndpointBrowseType.Applications);
            contextMenuItemList.Add(applicationsMenuItem);

            // Browse As > Discovery Endpoints command
            var discoveryEndpointsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Discovery Endpoints");
            discoveryEndpointsMenuItem.Checked = (discoveryServerBrowseNode.EndpointBrowseType == UAEndpointBrowseType.DiscoveryEndpoints);
            discoveryEndpointsMenuItem.Image = Resource1.Wheel_turquoise.ToBitmap();
            discoveryEndpointsMenuItem.Click += (_, __) => OnBrowseAsClick(discoveryServerBrowseNode,
                browsePresentationHost, nodePath, UAEndpointBrowseType.DiscoveryEndpoints);
            contextMenuItemList.Add(discoveryEndpointsMenuItem);
        }

        /// <summary>
        /// Appends a bold "Certificate Manager" label plus the obtain, refresh and revoke commands.
        /// Each command defers to a handler that evaluates the client and GDS descriptor functions
        /// only at click time, so the menu can be built before either is available.
        /// </summary>
        public static void AddCertificateManagerContextMenuItems([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] IEnumerable<object> nodePath, [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] IBrowsePresentationHost browsePresentationHost,
            [NotNull] [ItemNotNull] List<System.Windows.Forms.ToolStripItem> contextMenuItemList)
        {
            // Materializes the path once so all three closures share one stable list instead of
            // re-enumerating a possibly lazy sequence on each click. When nodePath is already an
            // IList it is reused as is.
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();

            // Certificate Manager section label
            var certificateManagerSectionLabel = new System.Windows.Forms.ToolStripLabel("Certificate Manager (CM):");
            certificateManagerSectionLabel.Font = new System.Drawing.Font(certificateManagerSectionLabel.Font, System.Drawing.FontStyle.Bold);
            contextMenuItemList.Add(certificateManagerSectionLabel);

            // Obtain New Certificate Pack command
            var obtainNewCertificatePackMenuItem = new System.Windows.Forms.ToolStripMenuItem("Obtain New &Certificate Pack", Resource1._2_276.ToBitmap(),
                (_, __) => OnObtainNewCertificatePack(getClientFunction, getGdsEndpointDescriptorFunction, browsePresentationHost, nodePathList));
            obtainNewCertificatePackMenuItem.ToolTipText = "Obtains a new application instance certificate pack from the certificate manager, and stores it for subsequent usage.";
            contextMenuItemList.Add(obtainNewCertificatePackMenuItem);

            // Refresh Trust Lists command
            var refreshTrustListsMenuItem = new System.Windows.Forms.ToolStripMenuItem("Refresh &Trust Lists", Resource1._1_108.ToBitmap(),
                (_, __) => OnRefreshTrustListsClick(getClientFunction, getGdsEndpointDescriptorFunction, browsePresentationHost, nodePathList));
            refreshTrustListsMenuItem.ToolTipText = "Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.";
            contextMenuItemList.Add(refreshTrustListsMenuItem);

            // Revoke Certificate Pack command
            var revokeCertificatePackMenuItem = new System.Windows.Forms.ToolStripMenuItem("Re&voke Certificate Pack");
            revokeCertificatePackMenuItem.Click += (_, __) => OnRevokeCertificatePackClick(getClientFunction, getGdsEndpointDescriptorFunction, browsePresentationHost, nodePathList);
            revokeCertificatePackMenuItem.ToolTipText = "Revokes the own certificate pack issued by the certificate manager.";
            contextMenuItemList.Add(revokeCertificatePackMenuItem);
        }

        /// <summary>
        /// Appends a bold label and two items choosing how discovery endpoints are displayed. The
        /// checked item reflects the node's current DiscoveryEndpointDisplay.
        /// </summary>
        public static void AddDiscoveryEndpointsDisplayAsContextMenuItems([NotNull] IEnumerable<object> nodePath,
            [NotNull] IUADiscoveryServerBrowseNode discoveryServerBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost,
            [NotNull] [ItemNotNull] List<System.Windows.Forms.ToolStripItem> contextMenuItemList)
        {
            // Browsing subsection
            var subsectionLabel = new System.Windows.Forms.ToolStripLabel("Discovery Endpoints Display:");
            subsectionLabel.Font = new System.Drawing.Font(subsectionLabel.Font, System.Drawing.FontStyle.Bold);
            contextMenuItemList.Add(subsectionLabel);

            // Discovery Endpoints Display As > URL, Application Name command
            var urlApplicationNameMenuItem = new System.Windows.Forms.ToolStripMenuItem("&URL, Application Name");
            // The "URL, Application Name" item corresponds to UriAndApplicationName.
            urlApplicationNameMenuItem.Checked = (discoveryServerBrowseNode.DiscoveryEndpointDisplay == UAEndpointDisplay.UriAndApplicationName);
            urlApplicationNameMenuItem.Click += (_, __) => OnDiscoveryEndpointsDisplayClick(discoveryServerBrowseNode,
                browsePresentationHost, nodePath, UAEndpointDisplay.UriAndApplicationName);
            contextMenuItemList.Add(urlApplicationNameMenuItem);

            // Discovery Endpoints Display As > URL command
            var urlMenuItem = new System.Windows.Forms.ToolStripMenuItem("&URL");
            // The plain "URL" item corresponds to UriAndProfileSpecifier, not a URL-only display
            // value.
            urlMenuItem.Checked = (discoveryServerBrowseNode.DiscoveryEndpointDisplay == UAEndpointDisplay.UriAndProfileSpecifier);
            urlMenuItem.Click += (_, __) => OnDiscoveryEndpointsDisplayClick(discoveryServerBrowseNode, browsePresentationHost,
                nodePath, UAEndpointDisplay.UriAndProfileSpecifier);
            contextMenuItemList.Add(urlMenuItem);
        }

        /// <summary>
        /// Wraps the GDS registration and certificate manager sections into one "GDS &amp;&amp; CM
        /// Operations" menu item, whose drop-down holds both sections with a separator between
        /// them. Only that single item is added to contextMenuItemList.
        /// </summary>
        public static void AddGdsAndCmOperationsContextMenu([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] IEnumerable<object> nodePath, [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] string tooltipText, [NotNull] IBrowsePresentationHost browsePresentationHost,
            [NotNull] [ItemNotNull] List<System.Windows.Forms.ToolStripItem> contextMenuItemList)
        {
            // Converting here means the two section builders receive an IList and their own "as
            // IList" check reuses it, so one list instance is shared by every closure.
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();

            // Collects the section items separately so they end up in the submenu rather than
            // directly in the caller's list.
            var gdsAndCmMenuItemList = new List<System.Windows.Forms.ToolStripItem>();

            // GDS Registration section
            AddGdsRegistrationContextMenuItems(getClientFunction, nodePathList,
                getGdsEndpointDescriptorFunction, browsePresentationHost, gdsAndCmMenuItemList);
            // The separator is added after the registration items and before the certificate
            // manager label, so it divides the two sections.
            gdsAndCmMenuItemList.AddSeparator();

            // Certificate Manager section
            AddCertificateManagerContextMenuItems(getClientFunction, nodePathList,
                getGdsEndpointDescriptorFunction, browsePresentationHost, gdsAndCmMenuItemList);

            // GDS and CM Operations menu item with both sections in its drop-down, separated
            var gdsAndCmOperationsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&GDS && CM Operations");
            gdsAndCmOperationsMenuItem.ToolTipText = tooltipText;
            // AddRange needs an array, hence the ToArray copy of the collected items.
            gdsAndCmOperationsMenuItem.DropDownItems.AddRange(gdsAndCmMenuItemList.ToArray());
            contextMenuItemList.Add(gdsAndCmOperationsMenuItem);
        }

        /// <summary>
        /// Appends a bold "GDS Registration" label and four commands: register, update, unregister
        /// and find registrations. Each command is wired to its On… handler with the same client,
        /// GDS descriptor function, host and materialized node path.
        /// </summary>
        public static void AddGdsRegistrationContextMenuItems([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] IEnumerable<object> nodePath, [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] IBrowsePresentationHost browsePresentationHost,
            [NotNull] [ItemNotNull] List<System.Windows.Forms.ToolStripItem> contextMenuItemList)
        {
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();

            // GDS Registration section label
            var gdsRegistrationSectionLabel = new System.Windows.Forms.ToolStripLabel("GDS Registration:");
            gdsRegistrationSectionLabel.Font = new System.Drawing.Font(gdsRegistrationSectionLabel.Font, System.Drawing.FontStyle.Bold);
            contextMenuItemList.Add(gdsRegistrationSectionLabel);

            // Register This Client command
            var registerThisClientMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Register This Client", Resource1.application__plus.ToBitmap(),
                (_, __) => OnRegisterThisClientClick(getClientFunction, getGdsEndpointDescriptorFunction, browsePresentationHost, nodePathList));
            // The tooltip texts describe the GDS behaviour of the application calls the handlers
            // make.
            registerThisClientMenuItem.ToolTipText = "Creates an application registration in the GDS, assigning it a new application ID.\n" +
                "Existing registrations with the same application URI are removed first.";
            contextMenuItemList.Add(registerThisClientMenuItem);

            // Update This Client Registration command
            var updateThisClientRegistrationMenuItem = new System.Windows.Forms.ToolStripMenuItem("Update This Client Registration", Resource1.application__pencil.ToBitmap(),
                (_, __) => OnUpdateThisClientRegistrationClick(getClientFunction, getGdsEndpointDescriptorFunction, browsePresentationHost, nodePathList));
            updateThisClientRegistrationMenuItem.ToolTipText = "Updates an application registration in the GDS, keeping its application ID.\n" +
                "A new registration is created if the application is not yet registered in the GDS. Preexisting registrations with the same application URI are removed.";
            contextMenuItemList.Add(updateThisClientRegistrationMenuItem);

            // Unregister This Client command
            var unregisterThisClientMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Unregister This Client", Resource1.application__minus.ToBitmap(),
                (_, __) => OnUnregisterThisClientClick(getClientFunction, getGdsEndpointDescriptorFunction, browsePresentationHost, nodePathList));
            unregisterThisClientMenuItem.ToolTipText = "Removes an application registration from the GDS, if it exists.\nAll existing registrations for the application URI are removed.";
            contextMenuItemList.Add(unregisterThisClientMenuItem);

            // Find Client Registrations command
            var findThisClientRegistrationsMenuItem = new System.Windows.Forms.ToolStripMenuItem("Find This Client Registrations", Resource1.application_list.ToBitmap(),
                (_, __) => OnFindThisClientRegistrationsClick(getClientFunction, getGdsEndpointDescriptorFunction, browsePresentationHost, nodePathList));
            findThisClientRegistrationsMenuItem.ToolTipText = "Finds and displays all registrations for this application URI in the GDS.";
            contextMenuItemList.Add(findThisClientRegistrationsMenuItem);
        }

        /// <summary>
        /// Changes how the node displays its discovery endpoints, then refreshes the node. When the
        /// requested value equals the current one nothing is set and no refresh happens. For
        /// example, clicking the already checked "URL" item leaves the tree untouched.
        /// </summary>
        public static void OnDiscoveryEndpointsDisplayClick([NotNull] IUADiscoveryServerBrowseNode networkBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            UAEndpointDisplay discoveryEndpointDisplay)
        {
            if (discoveryEndpointDisplay != networkBrowseNode.DiscoveryEndpointDisplay)
            {
                networkBrowseNode.DiscoveryEndpointDisplay = discoveryEndpointDisplay;
                // Refreshes only the information types listed in
                // Constants.UADiscoveryServerNetworkBrowseNodeInformationTypes for the node at
                // nodePath, rather than the whole tree.
                browsePresentationHost.RefreshNode(nodePath, Constants.UADiscoveryServerNetworkBrowseNodeInformationTypes);
            }
        }

        /// <summary>
        /// Queries the GDS for this application's registrations and shows them as a sequence of
        /// UAApplicationRecordDataType values. It returns without any message when no GDS endpoint
        /// is supplied, and returns after an error box when the application service is missing.
        /// </summary>
        public static void OnFindThisClientRegistrationsClick([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            // The descriptor function is evaluated on each click, so the current GDS endpoint is
            // used rather than one fixed at menu-building time.
            var gdsEndpointDescriptor = getGdsEndpointDescriptorFunction();
            if (gdsEndpointDescriptor == null)
                return;
            var serviceProvider = browsePresentationHost.ServiceProvider;

            var application = UIGetApplication(getClientFunction, serviceProvider);
            if (application == null)
                return;

            IReadOnlyDictionary<UANodeId, UAApplicationElement> applicationIdElementDictionary;
            // Retry loop: success breaks out; a UAException shows its inner exception with
            // Retry/Cancel buttons. Retry repeats the call; any other result abandons the command.
            // Exceptions of other types are not caught here and propagate to the caller.
            while (true)
            {
                try
                {
                    applicationIdElementDictionary = application.FindGdsRegistrations(gdsEndpointDescriptor);
                    break;
                }
                catch (UAException applicationException)
                {
                    var dialogResult = ErrorBox.ShowException(browsePresentationHost.ServiceProvider.GetService<System.Windows.Forms.IWin32Window>(),
                        "Error Finding OPC UA Application Registrations In The GDS", applicationException.InnerException,
                        System.Windows.Forms.MessageBoxButtons.RetryCancel);
                    if (dialogResult == System.Windows.Forms.DialogResult.Retry)
                        continue;
                    return;
                }
            }

            // Pairs each dictionary key (the application ID) with its application element. Select
            // is lazy, so the records are created when the viewer enumerates them.
            var applicationRecordList = applicationIdElementDictionary.Select(pair =>
                new UAApplicationRecordDataType(pair.Key, pair.Value));
            WindowsFormsInteractionProvider.UserDriven.ViewSequence(serviceProvider, applicationRecordList,
                "OPC UA Application Registrations");
        }

        /// <summary>
        /// Obtains a new certificate pack from the certificate manager reached through the GDS
        /// endpoint. It passes the host's service provider so the application's UI method can show
        /// its own dialogs.
        /// </summary>
        public static void OnObtainNewCertificatePack([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            var gdsEndpointDescriptor = getGdsEndpointDescriptorFunction();
            if (gdsEndpointDescriptor == null)
                return;
            var serviceProvider = browsePresentationHost.ServiceProvider;

            var application = UIGetApplication(getClientFunction, serviceProvider);
            if (application == null)
                return;

            // The request parameters are built from the same GDS endpoint descriptor that was just
            // resolved and checked for null.
            var requestParameters = new UACertificateRequestParameters(gdsEndpointDescriptor);
            application.UIObtainNewCertificateOrCertificatePack(serviceProvider, new UAObtainCertificateArguments(requestParameters), true, true);
        }

        /// <summary>
        /// Refreshes the application's trust lists from the GDS endpoint. The host's IWin32Window
        /// is passed as the owner window for any UI the operation shows.
        /// </summary>
        public static void OnRefreshTrustListsClick([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            var gdsEndpointDescriptor = getGdsEndpointDescriptorFunction();
            if (gdsEndpointDescriptor == null)
                return;
            var serviceProvider = browsePresentationHost.ServiceProvider;

            var application = UIGetApplication(getClientFunction, serviceProvider);
            if (application == null)
                return;

            // GetService may return null if the host registers no window; the value is passed
            // through unchanged.
            var viewer = serviceProvider.GetService<System.Windows.Forms.IWin32Window>();
            application.UIRefreshTrustLists(viewer, gdsEndpointDescriptor, true, true);
        }

        /// <summary>
        /// Revokes the application's own certificate pack at the GDS endpoint, using the host
        /// window as owner for the operation's UI.
        /// </summary>
        public static void OnRevokeCertificatePackClick([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            var gdsEndpointDescriptor = getGdsEndpointDescriptorFunction();
            if (gdsEndpointDescriptor == null)
                return;
            var serviceProvider = browsePresentationHost.ServiceProvider;

            var application = UIGetApplication(getClientFunction, serviceProvider);
            if (application == null)
                return;

            var viewer = serviceProvider.GetService<System.Windows.Forms.IWin32Window>();
            application.UIRevokeOwnCertificateOrCertificatePack(viewer, gdsEndpointDescriptor, "", UANodeId.Null, true, true);
        }

        /// <summary>
        /// Registers the application with the GDS after the user confirms the application element.
        /// It then reports the application ID returned by the registration call. Cancelling
        /// confirmation, or cancelling after an error, ends the command with no registration
        /// summary.
        /// </summary>
        public static void OnRegisterThisClientClick([NotNull] Func<IEasyUAClient> getClientFunction, 
            [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            var gdsEndpointDescriptor = getGdsEndpointDescriptorFunction();
            if (gdsEndpointDescriptor == null)
                return;
            var serviceProvider = browsePresentationHost.ServiceProvider;

            var application = UIGetApplication(getClientFunction, serviceProvider);
            if (application == null)
                return;

            UAApplicationElement applicationElement;
            // Confirmation comes before any GDS call, so a refused confirmation leaves the GDS
            // registration untouched.
            if (!UIConfirmApplicationElement(browsePresentationHost, application, out applicationElement))
                return;

            UANodeId applicationId;
            while (true)
            {
                try
                {
                    // The returned ID is the one shown in the summary, unlike the update and
                    // unregister handlers, which read it from ApplicationIdDictionary.
                    applicationId = application.RegisterToGds(gdsEndpointDescriptor);
                    break;
                }
                catch (UAException applicationException)
                {
                    var dialogResult = ErrorBox.ShowException(browsePresentationHost.ServiceProvider.GetService<System.Windows.Forms.IWin32Window>(),
                        "Error Registering OPC UA Application With The GDS", applicationException.InnerException,
                        System.Windows.Forms.MessageBoxButtons.RetryCancel);
                    if (dialogResult == System.Windows.Forms.DialogResult.Retry)
                        continue;
                    return;
                }
            }

            UIRegistrationInformation(browsePresentationHost,
                "OPC UA Global Discovery Server Registration Added",
                "The application has been successfully registered with the GDS, and assigned an application ID.",
                gdsEndpointDescriptor, applicationElement, applicationId);
        }

        /// <summary>
        /// Removes the application's GDS registration after user confirmation, and reports the
        /// application ID that was on record for that GDS.
        /// </summary>
        public static void OnUnregisterThisClientClick([NotNull] Func<IEasyUAClient> getClientFunction, 
            [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            var gdsEndpointDescriptor = getGdsEndpointDescriptorFunction();
            if (gdsEndpointDescriptor == null)
                return;
            var serviceProvider = browsePresentationHost.ServiceProvider;

            var application = UIGetApplication(getClientFunction, serviceProvider);
            if (application == null)
                return;

            UAApplicationElement applicationElement;
            if (!UIConfirmApplicationElement(browsePresentationHost, application, out applicationElement))
                return;

            UANodeId applicationId;
            // The ID is read before UnregisterFromGds runs, so the summary shows the ID stored for
            // this GDS URL at that point. When no ID is stored under the URL, UANodeId.Null is
            // reported instead.
            if (!application.ApplicationIdDictionary.TryGetValue(gdsEndpointDescriptor.UrlString, out applicationId))
                applicationId = UANodeId.Null;

            while (true)
            {
                try
                {
                    application.UnregisterFromGds(gdsEndpointDescriptor);
                    break;
                }
                catch (UAException applicationException)
                {
                    var dialogResult = ErrorBox.ShowException(browsePresentationHost.ServiceProvider.GetService<System.Windows.Forms.IWin32Window>(),
                        "Error Unregistering OPC UA Application From The GDS", applicationException.InnerException,
                        System.Windows.Forms.MessageBoxButtons.RetryCancel);
                    if (dialogResult == System.Windows.Forms.DialogResult.Retry)
                        continue;
                    return;
                }
            }

            UIRegistrationInformation(browsePresentationHost,
                "OPC UA Global Discovery Server Registration Removed",
                "The application has been successfully unregistered from the GDS. Its application ID is no longer valid.",
                gdsEndpointDescriptor, applicationElement, applicationId);
        }

        /// <summary>
        /// Updates the application's GDS registration after user confirmation. The summary shows
        /// the ID stored for the GDS URL after the update.
        /// </summary>
        public static void OnUpdateThisClientRegistrationClick([NotNull] Func<IEasyUAClient> getClientFunction, 
            [NotNull] Func<UAEndpointDescriptor> getGdsEndpointDescriptorFunction,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            var gdsEndpointDescriptor = getGdsEndpointDescriptorFunction();
            if (gdsEndpointDescriptor == null)
                return;
            var serviceProvider = browsePresentationHost.ServiceProvider;

            var application = UIGetApplication(getClientFunction, serviceProvider);
            if (application == null)
                return;

            UAApplicationElement applicationElement;
            if (!UIConfirmApplicationElement(browsePresentationHost, application, out applicationElement))
                return;

            // Same Retry/Cancel loop as the other GDS commands; cancelling returns before the ID
            // lookup and the summary box.
            while (true)
            {
                try
                {
                    application.UpdateGdsRegistration(gdsEndpointDescriptor);
                    break;
                }
                catch (UAException applicationException)
                {
                    var dialogResult = ErrorBox.ShowException(browsePresentationHost.ServiceProvider.GetService<System.Windows.Forms.IWin32Window>(),
                        "Error Updating OPC UA Application Registration In The GDS", applicationException.InnerException,
                        System.Windows.Forms.MessageBoxButtons.RetryCancel);
                    if (dialogResult == System.Windows.Forms.DialogResult.Retry)
                        continue;
                    return;
                }
            }

            // Looked up after the update so any ID the update stored under this GDS URL is shown;
            // otherwise UANodeId.Null is reported.
            UANodeId applicationId;
            if (!application.ApplicationIdDictionary.TryGetValue(gdsEndpointDescriptor.UrlString, out applicationId))
                applicationId = UANodeId.Null;

            UIRegistrationInformation(browsePresentationHost,
                "OPC UA Global Discovery Server Registration Updated",
                "The application registration has been successfully updated in the GDS. Its application ID has been retained.",
                gdsEndpointDescriptor, applicationElement, applicationId);
        }

        /// <summary>
        /// Returns the client/server application service of the client produced by
        /// getClientFunction. When the client offers no such service, it shows an error box owned
        /// by the host window and returns null, and callers simply stop.
        /// </summary>
        [CanBeNull]
        public static IEasyUAClientServerApplication UIGetApplication([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] IServiceProvider serviceProvider)
        {
            // getClientFunction is invoked on every call, so each command works with whatever
            // client the function returns at that moment.
            var application = getClientFunction().GetService<IEasyUAClientServerApplication>();
            if (application == null)
            {
                ErrorBox.ShowText(serviceProvider.GetService<System.Windows.Forms.IWin32Window>(),
                    "The OPC UA client/server application service is not available.");
                return null;
            }

            return application;
        }

        /// <summary>
        /// Same lookup-or-report pattern as UIGetApplication, applied to the client settings
        /// service.
        /// </summary>
        [CanBeNull]
        public static IEasyUAClientSettings UIGetSettings([NotNull] Func<IEasyUAClient> getClientFunction,
            [NotNull] IServiceProvider serviceProvider)
        {
            var settings = getClientFunction().GetService<IEasyUAClientSettings>();
            if (settings == null)
            {
                ErrorBox.ShowText(serviceProvider.GetService<System.Windows.Forms.IWin32Window>(),
                    "The OPC UA client settings service is not available.");
                return null;
            }

            return settings;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Switches the discovery node's endpoint browse type and refreshes it. It mirrors
        /// OnDiscoveryEndpointsDisplayClick: no change and no refresh when the requested type is
        /// already selected.
        /// </summary>
        private static void OnBrowseAsClick([NotNull] IUADiscoveryServerBrowseNode discoveryServerBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            UAEndpointBrowseType endpointBrowseType)
        {
            if (endpointBrowseType != discoveryServerBrowseNode.EndpointBrowseType)
            {
                discoveryServerBrowseNode.EndpointBrowseType = endpointBrowseType;
                browsePresentationHost.RefreshNode(nodePath, Constants.UADiscoveryServerNetworkBrowseNodeInformationTypes);
            }
        }

        /// <summary>
        /// Fetches the application element, retrying on UAException at the user's request, then
        /// shows it for confirmation. The result is false when the user cancels after an error or
        /// when ViewValue returns false; callers then abort their GDS operation. When it returns
        /// true, applicationElement holds the element just fetched.
        /// </summary>
        private static bool UIConfirmApplicationElement([NotNull] IBrowsePresentationHost browsePresentationHost,
            [NotNull] IEasyUAClientServerApplication application, [CanBeNull] out UAApplicationElement applicationElement)
        {
            // An out parameter must be assigned on every path; this covers the early "return
            // false" out of the catch block.
            applicationElement = null;

            while (true)
            {
                try
                {
                    applicationElement = application.GetApplicationElement();
                    break;
                }
                catch (UAException applicationException)
                {
                    var dialogResult = ErrorBox.ShowException(browsePresentationHost.ServiceProvider.GetService<System.Windows.Forms.IWin32Window>(),
                        "Error Getting OPC UA Application Element", applicationException.InnerException,
                        System.Windows.Forms.MessageBoxButtons.RetryCancel);
                    if (dialogResult == System.Windows.Forms.DialogResult.Retry)
                        continue;
                    return false;
                }
            }

            // The final argument true is passed to ViewValue, whose boolean result becomes this
            // method's result.
            return WindowsFormsInteractionProvider.UserDriven.ViewValue(browsePresentationHost.ServiceProvider, applicationElement,
                "Confirm OPC UA Application Registration Data", true);
        }

        /// <summary>
        /// Shows an information box summarizing a registration result. It lists the GDS endpoint,
        /// application name, URI and ID. caption becomes the window caption and title the styled
        /// first line of the rich text.
        /// </summary>
        private static void UIRegistrationInformation([NotNull] IBrowsePresentationHost browsePresentationHost,
            [NotNull, LocalizationRequired] string caption, [NotNull, LocalizationRequired] string title,
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAApplicationElement applicationElement,
            [NotNull] UANodeId applicationId)
        {
            // The default presentation scheme supplies the title, label, code and data styles used
            // below.
            var scheme = PresentationScheme.Default;

            string message;
            // The builder is disposed when the block ends, after ToString has already produced the
            // final message.
            using (var richTextBuilder = new RichTextBuilder())
            {
                // Each field follows the same pattern: label style for the heading, code or data
                // style for the value, then the original style before a blank spacer line. This
                // keeps the spacing lines unstyled.
                message = richTextBuilder
                    .SetStyle(scheme.TitleStyle)
                    .AppendTextLine(title)
                    .SetStyle(richTextBuilder.OriginalStyle)
                    .AppendTextLine()
                    .SetStyle(scheme.LabelStyle)
                    .AppendTextLine("GDS endpoint:")
                    .SetStyle(scheme.CodeStyle)
                    .AppendTextLine(gdsEndpointDescriptor.ToString())
                    .SetStyle(richTextBuilder.OriginalStyle)
                    .AppendTextLine()
                    .SetStyle(scheme.LabelStyle)
                    .AppendTextLine("Application name:")
                    .SetStyle(scheme.DataStyle)
                    .AppendTextLine(applicationElement.ApplicationName)
                    .SetStyle(richTextBuilder.OriginalStyle)
                    .AppendTextLine()
                    .SetStyle(scheme.LabelStyle)
                    .AppendTextLine("Application URI:")
                    .SetStyle(scheme.CodeStyle)
                    .AppendTextLine(applicationElement.ApplicationUriString)
                    .SetStyle(richTextBuilder.OriginalStyle)
                    .AppendTextLine()
                    .SetStyle(scheme.LabelStyle)
                    .AppendTextLine("Application ID:")
                    .SetStyle(scheme.CodeStyle)
                    .AppendCopyableTextLine(applicationId.ToString(), false)
                    .ToString();
            }

            // The box is owned by the host's window and sized 480 by 270 to fit the five text
            // blocks.
            RtfMessageBox.ShowInformation(browsePresentationHost.ServiceProvider.GetService<System.Windows.Forms.IWin32Window>(),
                new System.Drawing.Size(480, 270), message, caption);
        }

        #endregion
    }

    #endregion
}
