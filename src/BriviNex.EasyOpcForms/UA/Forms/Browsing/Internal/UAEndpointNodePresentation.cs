/*
 * Supplies how OPC UA endpoint nodes look and behave in a browse tree: their names, tooltips,
 * icons and legend entries, edit text, styling, auto-expansion and right-click menus. The browse
 * host calls the overrides with a node or a node path. Most overrides act only when the last node
 * is a UAEndpointBrowseNode and otherwise fall back to the base presentation. Menu items capture
 * the node and its path, and their Click handlers change node properties and then ask the host to
 * refresh the affected parts. Connection locks are kept per node as unlock actions in one
 * dictionary, which the lock menu item, descriptor changes and node deletion all share under a
 * lock on that dictionary.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Metatypes;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Forms.Implementation;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary>
    /// Presentation for endpoint nodes under host nodes. The generic base class calls back into the
    /// protected overrides near the end of this class.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    internal class UAEndpointNodePresentation :
        EndpointNodePresentation<UAEndpointBrowseNode, UAHostBrowseNode>
    {
        /// <summary>
        /// Identifiers that link a node's icon request to an image. GetNodeIconGuids and
        /// GetMainNodeIconGuid hand them out, GetBrowseStateIcons maps them to resources, and
        /// GetIconGuidLegend names them, so all three must use the same four values.
        /// </summary>
        private static readonly System.Guid GdsEndpointIconGuid =
            new System.Guid("{07C827AA-876C-4BD0-B543-5A44D6D84940}");
        private static readonly System.Guid InsecureEndpointIconGuid =
            new System.Guid("{1C057CEC-12E7-401C-84C8-3D5BDC173365}");
        private static readonly System.Guid PublishSubscribeEndpointIconGuid =
            new System.Guid("{19A43126-A62D-4CF7-BAA7-FA54A69DDA05}");
        private static readonly System.Guid SecureEndpointIconGuid =
            new System.Guid("{A41DA76A-4E46-45D6-A0D3-7E4330A8D97D}");

        /// <summary>
        /// Uses a factory that creates a new EasyUAClient on every call, so every call of
        /// GetClientFunction yields a fresh client object.
        /// </summary>
        public UAEndpointNodePresentation()
            : this(() => new EasyUAClient())
        {
        }

        /// <summary>
        /// Rejects a null factory before chaining, and keeps the default Browse As caption
        /// "&amp;Normal" with no image.
        /// </summary>
        public UAEndpointNodePresentation([NotNull] System.Func<IEasyUAClient> getClientFunction)
            : this(Check.PassThroughNonNull(getClientFunction, nameof(getClientFunction)), false)
        {
        }

        /// <summary>
        /// When the flag is set, the normal Browse As item is relabelled for the address space and
        /// given an icon. Otherwise the field initializer text stays and the image stays null.
        /// </summary>
        public UAEndpointNodePresentation([NotNull] System.Func<IEasyUAClient> getClientFunction,
            bool discoveryEndpointBrowseAsNormalIsAddressSpace)
        {
            this.GetClientFunction = getClientFunction;

            if (discoveryEndpointBrowseAsNormalIsAddressSpace)
            {
                this.DiscoveryEndpointBrowseAsNormalText = "&Address space";
                this.DiscoveryEndpointBrowseAsNormalImage = Resources.tag_green.ToBitmap();
            }
        }

        /// <summary>
        /// Maps each endpoint node whose connection is locked to the action that unlocks it; the
        /// presence of a key is what IsLockedNode reports. Comparison is by reference, so a node
        /// and its duplicate are locked separately even if they look equal. Every read and write
        /// takes a lock on this dictionary.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<IUAEndpointBrowseNode, System.Action> _unlockConnectionActionDictionary =
            new Dictionary<IUAEndpointBrowseNode, System.Action>(ReferenceEqualityComparer<IUAEndpointBrowseNode>.Default);

        /// <summary>
        /// Caption of the Browse As menu item that selects address-space browsing;
        /// GetContextMenuItems reads it each time the menu is built.
        /// </summary>
        [NotNull]
        private string _discoveryEndpointBrowseAsNormalText = "&Normal";

        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public string DiscoveryEndpointBrowseAsNormalText
        {
            get { return _discoveryEndpointBrowseAsNormalText; }
            set { _discoveryEndpointBrowseAsNormalText = value; }
        }

        /// <summary>
        /// Image of that same Browse As item; null leaves the item without an image.
        /// </summary>
        [CanBeNull]
        public Image DiscoveryEndpointBrowseAsNormalImage { get; set; }

        /// <summary>
        /// Invoked whenever a client is needed (connection control, default-GDS settings, GDS
        /// operations); the client is never cached here.
        /// </summary>
        [NotNull]
        public System.Func<IEasyUAClient> GetClientFunction { get; }

        /// <summary>
        /// Appends a bold heading, three display choices and a trailing separator to the given
        /// list. The getter and setter let the caller decide where the display value lives, which
        /// is why this is static and internal. Only the item matching the current value is checked
        /// when the menu is built.
        /// </summary>
        internal static void AddSessionEndpointsDisplayContextMenuItems(
            [NotNull] IBrowsePresentationHost browsePresentationHost,
            [NotNull, ItemNotNull] List<ToolStripItem> contextMenuItems,
            [NotNull] System.Func<UAEndpointDisplay> getSessionEndpointsDisplayFunction,
            [NotNull] System.Action<UAEndpointDisplay> setSessionEndpointsDisplayAction,
            [NotNull, ItemNotNull] IList<object> nodePathList)
        {
            var displayLabel = new ToolStripLabel("Session Endpoints Display:");
            displayLabel.Font = new Font(displayLabel.Font, FontStyle.Bold);
            contextMenuItems.Add(displayLabel);

            // Each pair is a caption with its access-key mnemonic and the display value that item
            // sets; array order is menu order.
            var displayChoices = new[]
            {
                new KeyValuePair<string, UAEndpointDisplay>("&URL, Profile Specifier", UAEndpointDisplay.UriAndProfileSpecifier),
                new KeyValuePair<string, UAEndpointDisplay>("&Scheme, Profile Specifier", UAEndpointDisplay.SchemeAndProfileSpecifier),
                new KeyValuePair<string, UAEndpointDisplay>("&Policy, Mode, Profile", UAEndpointDisplay.PolicyAndModeAndProfile),
            };
            foreach (KeyValuePair<string, UAEndpointDisplay> displayChoice in displayChoices)
            {
                // Copied into a loop-scoped local that the Click closure captures, so each item
                // sets its own choice.
                UAEndpointDisplay display = displayChoice.Value;
                var item = new ToolStripMenuItem(displayChoice.Key)
                {
                    Checked = (getSessionEndpointsDisplayFunction() == display),
                };
                // The handler reads the current value again at click time and skips the refresh if
                // it has not changed.
                item.Click += (_, _) => OnSessionEndpointsDisplayClick(getSessionEndpointsDisplayFunction,
                    setSessionEndpointsDisplayAction, browsePresentationHost, nodePathList, display);
                contextMenuItems.Add(item);
            }

            contextMenuItems.AddSeparator();
        }

        /// <summary>
        /// Maps this class's four icon identifiers to images. Any other identifier goes to the
        /// base, so icons handed out by the base presentation still resolve.
        /// </summary>
        public override IEnumerable<BrowseStateIcon> GetBrowseStateIcons(System.Guid iconGuid)
        {
            if (iconGuid == GdsEndpointIconGuid)
            {
                return new BrowseStateIcon[] { Resource1.globe_network };
            }
            else if (iconGuid == PublishSubscribeEndpointIconGuid)
            {
                return new BrowseStateIcon[] { Resource1.pubsub };
            }
            else if (iconGuid == InsecureEndpointIconGuid)
            {
                return new BrowseStateIcon[] { Resource1.padlock_5_multi_size };
            }
            else if (iconGuid == SecureEndpointIconGuid)
            {
                return new BrowseStateIcon[] { Resource1.padlock_6_multi_size };
            }
            else
            {
                return base.GetBrowseStateIcons(iconGuid);
            }
        }

        /// <summary>
        /// Builds a tooltip for endpoint nodes shown as deprecated or unavailable, each with its
        /// reason. A flag without a non-empty reason adds nothing. If neither part was appended,
        /// the builder's text still equals the empty starting text, and the base tooltip is
        /// returned instead.
        /// </summary>
        public override string GetContent(object node, System.Guid columnGuid)
        {
            if (columnGuid == ColumnGuids.Tooltip)
            {
                var endpointBrowseNode = node as UAEndpointBrowseNode;
                if (endpointBrowseNode != null)
                {
                    var content = new RichTextBuilder();
                    // Snapshot of the empty builder, compared at the end to tell whether anything
                    // was appended.
                    string originalText = content.ToString();

                    // Saved so the strikeout or gray emphasis applies to the one word only, and
                    // the text after it returns to the normal style.
                    var richTextStyle = content.Style;
                    if (endpointBrowseNode.ShowAsDeprecated && !string.IsNullOrEmpty(endpointBrowseNode.DeprecationReason))
                    {
                        content
                            .AppendText("The node is shown as ")
                            .SetFont(new Font(richTextStyle.Font, FontStyle.Strikeout))
                            .AppendText("DEPRECATED")
                            .SetStyle(richTextStyle)
                            .AppendText(", because: ")
                            .AppendText(endpointBrowseNode.DeprecationReason);
                    }
                    if (endpointBrowseNode.ShowAsUnavailable && !string.IsNullOrEmpty(endpointBrowseNode.UnavailabilityReason))
                    {
                        // When both states apply, the unavailability sentence starts on a new line
                        // after the deprecation sentence.
                        if (!string.IsNullOrEmpty(content.Text))
                        {
                            content.AppendTextLine();
                        }
                        content
                            .AppendText("The node is shown as ")
                            .SetColor(Color.Gray)
                            .AppendText("UNAVAILABLE")
                            .SetStyle(richTextStyle)
                            .AppendText(", because: ")
                            .AppendText(endpointBrowseNode.UnavailabilityReason);
                    }

                    string newText = content.ToString();
                    if (newText != originalText)
                    {
                        return newText;
                    }
                }
            }

            return base.GetContent(node, columnGuid);
        }

        /// <summary>
        /// Builds the right-click menu for a node path. Base items come first; then, for endpoint
        /// nodes outside the generic view, sections follow for discovery endpoints, session
        /// endpoints, the session endpoints display and GDS endpoints. One node can get several
        /// sections; for example, a discovery endpoint treated as GDS gets the discovery section,
        /// the GDS section and, when browsed as session endpoints, the display section.
        /// </summary>
        public override IEnumerable<ToolStripItem> GetContextMenuItems(
            IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view,
            IBrowsePresentationHost browsePresentationHost)
        {
            // The path is read several times and captured by the click handlers, so it is
            // materialized once.
            IList<object> nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();

            // Default
            var result = base.GetContextMenuItems(nodePathList, isManual, view, browsePresentationHost).ToList();
            // Any view carrying the NodeGeneric flag gets only the base items.
            if (view.HasFlag(BrowseNodesFormViews.NodeGeneric))
                return result;

            // The node the menu is for is the last path element; an empty path gives null and
            // leaves only the base items.
            object node = nodePathList.LastOrDefault();

            var endpointBrowseNode = node as UAEndpointBrowseNode;
            if (endpointBrowseNode != null)
            {
                // Discovery endpoint commands
                if (endpointBrowseNode.IsDiscoveryEndpoint)
                {
                    result.AddSeparator();

                    // Lock Connection
                    lock (_unlockConnectionActionDictionary)
                    {
                        var lockConnectionItem = new ToolStripMenuItem("&Lock Connection")
                        {
                            Checked = IsLockedNode(endpointBrowseNode),
                            Image = Resources.ua_lock,
                            ToolTipText =
                                "Locks or unlocks a connection to the specified endpoint descriptor.\nWhen the connection"
                                + " is locked, the component will attempt to open it and keep open, and will not"
                                + " automatically disconnect from the server after the connection is unused for certain"
                                + " time."
                        };
                        // After toggling, the check mark is re-read from the dictionary, so it
                        // shows the real state even when no connection-control service was found
                        // and nothing changed.
                        lockConnectionItem.Click += (sender, _) =>
                        {
                            OnLockConnectionClick(endpointBrowseNode, browsePresentationHost, nodePathList);
                            ((ToolStripMenuItem) sender).Checked = IsLockedNode(endpointBrowseNode);
                        };
                        result.Add(lockConnectionItem);
                    }

                    // Duplicate
                    var duplicateItem = new ToolStripMenuItem(Resource1.UAEndpointNodePresentation_GetContextMenuItems_DuplicateEndpointNode);
                    // Adds a copy of the node next to the original, under the same parent path.
                    duplicateItem.Click += (_, _) => OnDuplicateEndpointNodeClick(endpointBrowseNode, browsePresentationHost, nodePathList);
                    result.Add(duplicateItem);

                    result.AddSeparator();

                    // Treat As
                    var treatAsChoiceType = endpointBrowseNode.TreatAsChoiceType;
                    // The Treat As section appears only when there is a real choice; with zero or
                    // one option it is skipped along with its separator.
                    if (treatAsChoiceType.Count >= 2)
                    {
                        var treatAsLabel = new ToolStripLabel("Treat As:");
                        treatAsLabel.Font = new Font(treatAsLabel.Font, FontStyle.Bold);
                        result.Add(treatAsLabel);
                        foreach (System.Guid treatAsChoice in treatAsChoiceType)
                        {
                            // Falls back to the choice's Guid text when the choice has no
                            // display-name attribute.
                            string treatAsText = GetDisplayName(treatAsChoiceType, treatAsChoice);

                            AttributeCollection choiceAttributeCollection = treatAsChoiceType.GetChoiceAttributeCollection(treatAsChoice);
                            var item = new ToolStripMenuItem(treatAsText)
                            {
                                Checked = (endpointBrowseNode.TreatAsChoice == treatAsChoice),
                                Image = choiceAttributeCollection.FindToolboxBitmapImage(this),
                                ToolTipText = choiceAttributeCollection.FindDescription(),
                            };
                            item.Click += (_, _) =>
                                OnTreatAsClick(endpointBrowseNode, browsePresentationHost, nodePathList, treatAsChoice);
                            result.Add(item);
                        }
                        result.AddSeparator();
                    }

                    // Nodes treated as normal get two Browse As items: session endpoints, and
                    // address space with the configurable caption and image.
                    if (endpointBrowseNode.TreatAsChoice == UAEndpointBrowseNode.TreatAsNormalChoice)
                    {
                        // Browse As
                        var browseAsLabel = new ToolStripLabel("Browse As:");
                        browseAsLabel.Font = new Font(browseAsLabel.Font, FontStyle.Bold);
                        result.Add(browseAsLabel);

                        // Checked mirrors the node's current browse type; the image reuses the
                        // icon that GetBrowseStateIcons returns for secure endpoints.
                        var sessionEndpointsItem = new ToolStripMenuItem("&Session Endpoints")
                        {
                            Checked = (endpointBrowseNode.EndpointBrowseType == UAEndpointBrowseType.SessionEndpoints),
                            Image = Resource1.padlock_6_multi_size.ToBitmap(),
                        };
                        sessionEndpointsItem.Click += (_, _) =>
                            OnBrowseAsClick(endpointBrowseNode, browsePresentationHost, nodePathList, UAEndpointBrowseType.SessionEndpoints);
                        result.Add(sessionEndpointsItem);

                        var addressSpaceItem = new ToolStripMenuItem(this.DiscoveryEndpointBrowseAsNormalText)
                        {
                            Checked = (endpointBrowseNode.EndpointBrowseType == UAEndpointBrowseType.AddressSpace),
                            Image = this.DiscoveryEndpointBrowseAsNormalImage,
                        };
                        addressSpaceItem.Click += (_, _) =>
                            OnBrowseAsClick(endpointBrowseNode, browsePresentationHost, nodePathList, UAEndpointBrowseType.AddressSpace);
                        result.Add(addressSpaceItem);
                        result.AddSeparator();
                    }

                    // GDS nodes get their Browse As items from the shared utilities. The
                    // discovery-endpoints display items are added only while the node browses the
                    // address space.
                    if (endpointBrowseNode.TreatAsChoice == UAEndpointBrowseNode.TreatAsGdsChoice)
                    {
                        UANodePresentationUtilities.AddBrowseAsContextMenuItems(nodePathList, endpointBrowseNode, browsePresentationHost, result);

                        if (endpointBrowseNode.EndpointBrowseType == UAEndpointBrowseType.AddressSpace)
                        {
                            result.AddSeparator();
                            UANodePresentationUtilities.AddDiscoveryEndpointsDisplayAsContextMenuItems(nodePathList, endpointBrowseNode, browsePresentationHost, result);
                        }
                    }
                }

                // Session endpoint commands
                if (endpointBrowseNode.IsSessionEndpoint)
                {
                    // Disabled when the node has no discovery element or the element has no server
                    // certificate; the click handler checks again before showing anything.
                    var item = new ToolStripMenuItem("View Server &Certificate...", Resource1.Certificate_16x)
                    {
                        Enabled = endpointBrowseNode.DiscoveryElement?.ServerCertificate != null
                    };
                    item.Click += (_, _) => OnViewServerCertificateClick(endpointBrowseNode, browsePresentationHost, nodePathList);
                    result.Add(item);
                }

                // Common commands
                if (endpointBrowseNode.EndpointBrowseType == UAEndpointBrowseType.SessionEndpoints)
                {
                    // Any endpoint browsed as session endpoints, discovery or not, gets the
                    // display choices. The closures read and write that node's own
                    // SessionEndpointDisplay.
                    result.AddSeparator();
                    AddSessionEndpointsDisplayContextMenuItems(browsePresentationHost, result,
                        () => endpointBrowseNode.SessionEndpointDisplay,
                        display => endpointBrowseNode.SessionEndpointDisplay = display, nodePathList);
                }

                // GDS commands
                if (endpointBrowseNode.TreatAsChoice == UAEndpointBrowseNode.TreatAsGdsChoice)
                {
                    result.AddSeparator();

                    // Set As Default GDS...
                    if (!endpointBrowseNode.IsDefaultGdsEndpoint)
                    {
                        // Offered only when the node is not already the default GDS node.
                        var item = new ToolStripMenuItem("Set As &Default GDS");
                        item.Click += (_, _) => OnSetAsDefaultGdsClick(endpointBrowseNode, browsePresentationHost, nodePathList);
                        result.Add(item);
                    }

                    // GDS commands
                    UANodePresentationUtilities.AddGdsAndCmOperationsContextMenu(this.GetClientFunction,
                        nodePathList, () => endpointBrowseNode.EndpointDescriptor,
                        "Contains application registration and certificate management operations on this Global Discovery Server (GDS).",
                        browsePresentationHost, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Default GDS nodes are named "Default GDS", with " (Not Configured)" added when their
        /// descriptor is null. Other endpoints are named according to their Display setting. A
        /// treat-as choice other than the node's default is appended after " *", as in "Default GDS
        /// *" followed by the choice's display name.
        /// </summary>
        public override string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            IEnumerable<object> nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();

            string defaultDisplayName = base.GetDisplayName(nodePathList, view);

            object node = nodePathList.LastOrDefault();

            var endpointBrowseNode = node as UAEndpointBrowseNode;
            if (endpointBrowseNode != null)
            {
                // An exact comparison, unlike the HasFlag test in GetContextMenuItems, so a view
                // that combines NodeGeneric with other flags still gets the endpoint-specific
                // name.
                if (view == BrowseNodesFormViews.NodeGeneric)
                {
                    return defaultDisplayName;
                }

                string name;
                if (endpointBrowseNode.IsDefaultGdsEndpoint)
                {
                    name = "Default GDS";
                    if (endpointBrowseNode.EndpointDescriptor.IsNull)
                    {
                        name += " (Not Configured)";
                    }
                }
                else
                {
                    name = GetDisplayName(endpointBrowseNode, defaultDisplayName);
                }

                if (endpointBrowseNode.TreatAsChoice != endpointBrowseNode.DefaultTreatAsChoice)
                {
                    name += " *" + GetDisplayName(endpointBrowseNode.TreatAsChoiceType,
                            endpointBrowseNode.TreatAsChoice);
                }

                return name;
            }

            return defaultDisplayName;
        }

        /// <summary>
        /// Info text for endpoint nodes is rendered by UAEndpointBrowseNodeContent using the
        /// current presentation scheme; other nodes use the base.
        /// </summary>
        public override string GetInfoText(object node)
        {
            var endpointBrowseNode = node as UAEndpointBrowseNode;
            if (endpointBrowseNode != null)
            {
                return new UAEndpointBrowseNodeContent(endpointBrowseNode, null).GetRichText(this.PresentationScheme);
            }

            return base.GetInfoText(node);
        }

        /// <summary>
        /// Only session endpoint nodes get this icon, and IsSecure on the descriptor's selection
        /// policy chooses between the secure and insecure identifier. Discovery endpoints and other
        /// nodes keep the base icons, which may in turn come from GetMainNodeIconGuid.
        /// </summary>
        public override IEnumerable<System.Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            // Use special icon for a session endpoint
            var sessionEndpointNode = node as UAEndpointBrowseNode;
            if ((sessionEndpointNode != null) && sessionEndpointNode.IsSessionEndpoint)
            {
                System.Guid iconGuid =
                    IsSecure(sessionEndpointNode.EndpointDescriptor.EndpointSelectionPolicy)
                        ? SecureEndpointIconGuid
                        : InsecureEndpointIconGuid;
                return new System.Guid?[] { iconGuid };
            }
            else
            {
                return base.GetNodeIconGuids(node, isManual);
            }
        }

        /// <summary>
        /// Supplies the legend name and category for this class's four icons, each with an empty
        /// description. The pub/sub icon returns at once with its own category, while the other
        /// three share "OPC UA Client-Server". Unknown identifiers go to the base, which then sets
        /// the out values.
        /// </summary>
        public override bool GetIconGuidLegend(System.Guid iconGuid, out string category, out string displayName, out string description)
        {
            // Stays null for an unknown identifier, and that is what sends the call on to the
            // base.
            string name = null;
            if (iconGuid == GdsEndpointIconGuid)
            {
                name = "GDS Endpoint";
            }
            else if (iconGuid == InsecureEndpointIconGuid)
            {
                name = "Insecure Endpoint";
            }
            else if (iconGuid == PublishSubscribeEndpointIconGuid)
            {
                name = "Publish/Subscribe Endpoint";
                category = "OPC UA PubSub";
                displayName = name;
                description = "";
                return true;
            }
            else if (iconGuid == SecureEndpointIconGuid)
            {
                name = "Secure Endpoint";
            }

            if (name != null)
            {
                category = "OPC UA Client-Server";
                displayName = name;
                description = "";
                return true;
            }

            return base.GetIconGuidLegend(iconGuid, out category, out displayName, out description);
        }

        public override bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, System.Type type,
            BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength,
            ref Font font)
        {
            IEnumerable<object> parentNodePathList = (parentNodePath as IList<object>) ?? parentNodePath.ToList();

            // Display endpoint information in a specialized way
            if (type.IsSameOrSubclassOf(typeof(UAEndpointBrowseNode)))
            {
                // Creating new?
                if ((node == null) && (parentNodePathList.Last() is HostBrowseNode))
                {
                    // Selecting the scheme's 7 characters means the first keystroke replaces only
                    // the scheme and keeps the host name.
                    string scheme = "opc.tcp";
                    text = scheme + System.Uri.SchemeDelimiter
                        // ReSharper disable once PossibleNullReferenceException
                        + ((HostBrowseNode)parentNodePathList.Last()).HostName;
                    selectionStart = 0;
                    selectionLength = scheme.Length;
                    return true;
                }
                else
                {
                    // Changing existing?
                    var endpointBrowseNode = node as UAEndpointBrowseNode;
                    if (endpointBrowseNode != null)
                    {
                        text = endpointBrowseNode.EndpointDescriptor.UrlString;
                        selectionLength = text.IndexOf(':');
                        return true;
                    }
                }
            }

            return base.GetTextForEditing(parentNodePathList, node, type, view, ref text, ref selectionStart,
                ref selectionLength, ref font);
        }

        /// <summary>
        /// Exact type match only; subclasses get the base type name.
        /// </summary>
        public override string GetTypeName(System.Type type)
        {
            if (type == typeof(UAEndpointBrowseNode))
            {
                return Resource1.UAEndpointNodePresentation_GetTypeName_UAEndpoint;
            }

            return base.GetTypeName(type);
        }

        /// <summary>
        /// Adds strikeout for deprecated nodes and gray for unavailable ones on top of the base
        /// style. Returns true if the base or either of these changed the style.
        /// </summary>
        public override bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            var initiallyModified = base.ModifyNodeStyle(node, nodeStates, nodeStyle);

            var endpointBrowseNode = node as UAEndpointBrowseNode;
            if (endpointBrowseNode != null)
            {
                if (endpointBrowseNode.ShowAsDeprecated)
                {
                    nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Strikeout);
                    initiallyModified = true;
                }
                if (endpointBrowseNode.ShowAsUnavailable)
                {
                    nodeStyle.Color = Color.Gray;
                    initiallyModified = true;
                }
            }

            return initiallyModified;
        }

        /// <summary>
        /// After the base handling, any connection lock held for the old path is released. Then the
        /// new node's descriptor takes the old one's certificate acceptance policy and user
        /// identity, each as a new instance built from the old value, so the edit keeps these
        /// settings without the two nodes sharing one object.
        /// </summary>
        public override void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            IReadOnlyList<object> oldNodePathList = oldNodePath.AsIReadOnlyList();
            base.NodeEdited(node, oldNodePathList, browsePresentationHost);
            // Runs before the settings are copied. This path passes Sign.Negative, so it only ever
            // unlocks and never locks the edited node.
            EndpointDescriptorChanged(oldNodePathList, browsePresentationHost);

            var oldEndpointBrowseNode = oldNodePathList.LastOrDefault() as UAEndpointBrowseNode;
            if (oldEndpointBrowseNode != null)
            {
                var newEndpointBrowseNode = node as UAEndpointBrowseNode;
                if (newEndpointBrowseNode != null)
                {
                    // A null policy stays null instead of being passed to the copy constructor.
                    UACertificateAcceptancePolicy acceptancePolicy = oldEndpointBrowseNode.EndpointDescriptor.CertificateAcceptancePolicy;
                    newEndpointBrowseNode.EndpointDescriptor.CertificateAcceptancePolicy =
                        (acceptancePolicy == null)
                            ? null
                            : new UACertificateAcceptancePolicy(acceptancePolicy);
                    newEndpointBrowseNode.EndpointDescriptor.UserIdentityInfo =
                        new BriviNex.BaseLib.IdentityModel.Subject.UserIdentityInfo(
                            oldEndpointBrowseNode.EndpointDescriptor.UserIdentityInfo);
                }
            }

        }

        /// <summary>
        /// Auto-expands local application nodes browsed as address space, and every network
        /// application node; everything else is left to the base.
        /// </summary>
        public override bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            // Optimize "multiple enumeration" warning in Resharper
            IEnumerable<object> nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();

            object lastNode = nodePathList.Last();

            // The non-short-circuit | evaluates both tests, but the result is the same as with ||.
            // A node that is not a local application gives a null browse type, which never equals
            // AddressSpace.
            bool isDiscoveryEndpoint = (((lastNode as UALocalApplicationBrowseNode)?.EndpointBrowseType == UAEndpointBrowseType.AddressSpace)
                                        | (lastNode is UANetworkApplicationBrowseNode));
            if (isDiscoveryEndpoint)
            {
                return true;
            }

            return base.ShouldAutoExpand(nodePathList);
        }

        /// <summary>
        /// Called when a node's endpoint descriptor changes. It releases any lock held for that
        /// node, since the lock handle was taken for the previous descriptor. Without a
        /// connection-control service it does nothing.
        /// </summary>
        protected override void EndpointDescriptorChanged(IReadOnlyList<object> nodePathList,
            IBrowsePresentationHost browsePresentationHost)
        {
            base.EndpointDescriptorChanged(nodePathList, browsePresentationHost);

            var endpointBrowseNode = nodePathList.LastOrDefault() as UAEndpointBrowseNode;
            if (endpointBrowseNode != null)
            {
                // Asks a freshly made client for its connection-control service each time rather
                // than holding one.
                IEasyUAClientConnectionControl connectionControl = GetClientFunction().GetService<IEasyUAClientConnectionControl>();
                if (connectionControl != null)
                {
                    LockOrUnlockConnection(endpointBrowseNode, browsePresentationHost, nodePathList,
                        connectionControl, Sign.Negative);
                }
            }
        }

        /// <summary>
        /// The "treat as" choice that the OPC UA PubSub connectivity (037 UAPubSubBrowsePointService, not built) adds to
        /// endpoint nodes; its value as declared there.
        /// </summary>
        private static readonly System.Guid TreatAsPublishSubscribeChoice = new("{CD223A22-9B35-456F-9A44-D79EED11EB25}");

        /// <summary>
        /// The GDS and pub/sub treat-as choices each pick their own main icon; any other choice
        /// uses the base icon.
        /// </summary>
        protected override System.Guid? GetMainNodeIconGuid(UAEndpointBrowseNode endpointBrowseNode, bool isManual)
        {
            if (endpointBrowseNode.TreatAsChoice == UAEndpointBrowseNode.TreatAsGdsChoice)
            {
                return GdsEndpointIconGuid;
            }
            else if (endpointBrowseNode.TreatAsChoice == TreatAsPublishSubscribeChoice)
            {
                return PublishSubscribeEndpointIconGuid;
            }
            return base.GetMainNodeIconGuid(endpointBrowseNode, isManual);
        }

        /// <summary>
        /// Dirty when the descriptor has a non-default user identity or any selection policy at
        /// all.
        /// </summary>
        protected override bool IsDirtyNode(UAEndpointBrowseNode endpointBrowseNode)
        {
            return
                (endpointBrowseNode.EndpointDescriptor.UserIdentityInfo != BriviNex.BaseLib.IdentityModel.Subject.UserIdentityInfo.Default)
                || (endpointBrowseNode.EndpointDescriptor.EndpointSelectionPolicy != null);
        }

        /// <summary>
        /// Locked means this presentation holds an unlock action for this exact node object.
        /// </summary>
        protected override bool IsLockedNode(UAEndpointBrowseNode endpointBrowseNode)
        {
            lock (this._unlockConnectionActionDictionary)
            {
                return this._unlockConnectionActionDictionary.ContainsKey(endpointBrowseNode);
            }
        }

        /// <summary>
        /// A node with no application name also counts as new, besides whatever the base reports.
        /// </summary>
        protected override bool IsNewNode(UAEndpointBrowseNode endpointBrowseNode)
        {
            if (base.IsNewNode(endpointBrowseNode))
            {
                return true;
            }
            return endpointBrowseNode.ApplicationName == null;
        }

        /// <summary>
        /// The default GDS node counts as special, in addition to whatever the base marks.
        /// </summary>
        protected override bool IsSpecialNode(UAEndpointBrowseNode endpointBrowseNode)
        {
            if (base.IsSpecialNode(endpointBrowseNode))
            {
                return true;
            }
            return endpointBrowseNode.IsDefaultGdsEndpoint;
        }

        /// <summary>
        /// Chooses an endpoint's text from its Display setting. UriAndProfileSpecifier and unknown
        /// values keep the base name. UriAndApplicationName appends the application name in
        /// parentheses (current culture) when one is set. Scheme gives the scheme plus a colon, and
        /// SchemeAndProfileSpecifier builds a descriptor string from that scheme and the selection
        /// policy. PolicyAndModeAndProfile lists security policy, message mode and transport
        /// profile, or keeps the base name when there is no policy.
        /// </summary>
        [CanBeNull]
        private static string GetDisplayName([NotNull] UAEndpointBrowseNode endpointBrowseNode,
            [CanBeNull] string baseDisplayName)
        {
            UAEndpointDescriptor endpointDescriptor = endpointBrowseNode.EndpointDescriptor;
            switch (endpointBrowseNode.Display)
            {
                case UAEndpointDisplay.UriAndProfileSpecifier:
                    return baseDisplayName;

                case UAEndpointDisplay.UriAndApplicationName:
                    return string.IsNullOrEmpty(endpointBrowseNode.ApplicationName)
                        ? baseDisplayName
                        : string.Format(CultureInfo.CurrentCulture, "{0} ({1})", baseDisplayName,
                            endpointBrowseNode.ApplicationName);

                case UAEndpointDisplay.Scheme:
                    return UriUtilities.SafeExtractScheme(endpointDescriptor.UrlString) + ":";

                case UAEndpointDisplay.SchemeAndProfileSpecifier:
                    return UAEndpointDescriptor.MakeDescriptorString(
                        UriUtilities.SafeExtractScheme(endpointDescriptor.UrlString) + ":",
                        endpointDescriptor.EndpointSelectionPolicy, true);

                case UAEndpointDisplay.PolicyAndModeAndProfile:
                    UAEndpointSelectionPolicy endpointSelectionPolicy = endpointDescriptor.EndpointSelectionPolicy;
                    if (endpointSelectionPolicy == null)
                    {
                        return baseDisplayName;
                    }
                    var communicationProfile = endpointSelectionPolicy.CommunicationProfile;
                    // Invariant culture keeps the "policy - mode (transport)" layout independent
                    // of the user's locale.
                    return string.Format(CultureInfo.InvariantCulture, "{0} - {1} ({2})",
                        communicationProfile.SecurityPolicyDisplayName,
                        communicationProfile.MessageSecurityModeName,
                        communicationProfile.TransportProfileDisplayName);

                default:
                    return baseDisplayName;
            }
        }

        /// <summary>
        /// Takes the display name from the choice's attributes, or the Guid's default string when
        /// none is found. A null choice type is rejected by Check.
        /// </summary>
        [CanBeNull]
        private static string GetDisplayName([NotNull] DynamicChoiceType treatAsChoiceType, System.Guid treatAsChoice)
        {
            return Check.PassThroughNonNull(treatAsChoiceType, nameof(treatAsChoiceType))
                       .GetChoiceAttributeCollection(treatAsChoice).FindDisplayName()
                   ?? treatAsChoice.ToString();
        }

        /// <summary>
        /// Secure means the policy's integrity ranking is positive; zero or negative counts as
        /// insecure. No policy (an endpoint descriptor without one, such as a URL found by
        /// discovery) counts as insecure too.
        /// </summary>
        private static bool IsSecure([CanBeNull] UAEndpointSelectionPolicy endpointSelectionPolicy)
        {
            return (endpointSelectionPolicy != null) &&
                   (endpointSelectionPolicy.CommunicationSecurityRanking.Integrity == Sign.Positive);
        }

        /// <summary>
        /// Locks, unlocks or toggles a node's connection. Sign.Negative only unlocks, Sign.Positive
        /// only locks, and Sign.Zero toggles: on a locked node it runs the unlock action, and on an
        /// unlocked node it takes a new lock. A new lock stores its unlock action in the dictionary
        /// and also registers it as the host's deletion callback for the path, so deleting the node
        /// unlocks the connection too.
        /// </summary>
        private void LockOrUnlockConnection(IUAEndpointBrowseNode endpointBrowseNode,
            IBrowsePresentationHost browsePresentationHost, IEnumerable<object> nodePath,
            IEasyUAClientConnectionControl clientConnectionControl,
            Sign operationSign)
        {
            lock (this._unlockConnectionActionDictionary)
            {
                System.Action action;
                if (this._unlockConnectionActionDictionary.TryGetValue(endpointBrowseNode, out action))
                {
                    // Unlock: the action releases the handle and removes the entry. The deletion
                    // callback is then dropped so it cannot run a second time.
                    if (operationSign <= Sign.Zero)
                    {
                        action();
                        browsePresentationHost.UnregisterNodeDeletionCallback(nodePath, action);
                    }
                }
                else if (operationSign >= Sign.Zero)
                {
                    // The returned handle is captured by the unlock closure, which is the only
                    // place that releases this lock.
                    int lockHandle = clientConnectionControl.LockConnection(endpointBrowseNode.EndpointDescriptor);
                    System.Action action2 = () =>
                    {
                        // Takes the dictionary lock itself because the host may run it as a
                        // deletion callback. When it runs from the unlock branch above on the same
                        // thread, the lock is simply re-entered.
                        lock (this._unlockConnectionActionDictionary)
                        {
                            clientConnectionControl.UnlockConnection(lockHandle);
                            this._unlockConnectionActionDictionary.RemoveExisting(endpointBrowseNode);
                        }
                    };
                    this._unlockConnectionActionDictionary.AddNew(endpointBrowseNode, action2);
                    browsePresentationHost.RegisterNodeDeletionCallback(nodePath, action2);
                }
            }
        }

        /// <summary>
        /// Empty; the attribute marks it as used without a visible caller.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Switches how the node's children are browsed and refreshes the levels below, since the
        /// children depend on the browse type. Choosing the current type does nothing.
        /// </summary>
        private static void OnBrowseAsClick([NotNull] UAEndpointBrowseNode endpointBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            UAEndpointBrowseType endpointBrowseType)
        {
            if (endpointBrowseType == endpointBrowseNode.EndpointBrowseType)
            {
                return;
            }

            endpointBrowseNode.EndpointBrowseType = endpointBrowseType;
            browsePresentationHost.RefreshNode(nodePath, BrowseNodeInformationTypes.LevelsBelow);
        }

        /// <summary>
        /// Duplicates the node and adds the copy as a manual node under the same parent, by
        /// replacing the last path element with the copy.
        /// </summary>
        private static void OnDuplicateEndpointNodeClick([NotNull] IUAEndpointBrowseNode endpointBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            IUAEndpointBrowseNode duplicateBrowseNode = endpointBrowseNode.Duplicate();
            IEnumerable<object> duplicateNodePath = nodePath.TakeAllButLast().AppendOne<object>(duplicateBrowseNode);
            browsePresentationHost.AddManualNode(duplicateNodePath, true);
        }

        /// <summary>
        /// Toggles the connection lock with Sign.Zero and then refreshes the node's icon. Without a
        /// connection-control service, an error box is shown, owned by the host's window when there
        /// is one, and nothing changes.
        /// </summary>
        private void OnLockConnectionClick([NotNull] IUAEndpointBrowseNode endpointBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            IEnumerable<object> nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();

            IEasyUAClientConnectionControl connectionControl = this.GetClientFunction().GetService<IEasyUAClientConnectionControl>();
            if (connectionControl == null)
            {
                ErrorBox.ShowText(browsePresentationHost.ServiceProvider.GetService<IWin32Window>(),
                    "The OPC UA client connection control service is not available.");
                return;
            }
            LockOrUnlockConnection(endpointBrowseNode, browsePresentationHost, nodePathList, connectionControl, Sign.Zero);

            // Refresh the node display
            browsePresentationHost.RefreshNode(nodePathList, BrowseNodeInformationTypes.Icon);
        }

        /// <summary>
        /// Stores the new display through the caller's setter and refreshes the levels below;
        /// picking the current display again does nothing.
        /// </summary>
        private static void OnSessionEndpointsDisplayClick(
            [NotNull] System.Func<UAEndpointDisplay> getSessionEndpointsDisplayFunction,
            [NotNull] System.Action<UAEndpointDisplay> setSessionEndpointsDisplayAction,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            UAEndpointDisplay sessionEndpointDisplay)
        {
            if (sessionEndpointDisplay == getSessionEndpointsDisplayFunction())
            {
                return;
            }

            setSessionEndpointsDisplayAction(sessionEndpointDisplay);
            browsePresentationHost.RefreshNode(nodePath, BrowseNodeInformationTypes.LevelsBelow);
        }

        /// <summary>
        /// First runs the settings dialog, and a null result stops here. It then stores a copy of
        /// the node's descriptor as the GDS endpoint in the shared engine parameters rather than on
        /// one client, and informs the user. Finally it refreshes around every default-GDS node in
        /// the tree so those nodes show the new information.
        /// </summary>
        private void OnSetAsDefaultGdsClick([NotNull] UAEndpointBrowseNode endpointBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            System.IServiceProvider serviceProvider = browsePresentationHost.ServiceProvider;
            
            // Try getting settings from a dialog box
            if (UANodePresentationUtilities.UIGetSettings(this.GetClientFunction, serviceProvider) == null)
            {
                return;
            }

            // Set the (shared) engine parameters
            ((UAClientServerEngineParameters)EasyUAClientCore.SharedParameters.EngineParameters).GdsEndpointDescriptor =
                new UAEndpointDescriptor(endpointBrowseNode.EndpointDescriptor);

            // Display a message box
            RtlAwareMessageBox.Show(serviceProvider.GetService<IWin32Window>(),
                "The client's default Global Discovery Server (GDS) endpoint has been set to "
                + $"\"{endpointBrowseNode.EndpointDescriptor}\". You may need to refresh the display in order to view the "
                + "updated information.", "Default GDS Set For OPC UA Client",
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Find all nodes that may have the GDS information displayed
            browsePresentationHost.GetTreeTraversable()
                .ToEnumerable(TreeTraversalType.BreadthFirst).ForEach(np =>
                {
                    // Every node path in the tree is visited breadth-first. Only paths ending in a
                    // default GDS endpoint are refreshed, and at the parent level, so the node
                    // itself and its subtree are rebuilt.
                    var eNode = np.Last() as UAEndpointBrowseNode;
                    if (eNode != null)
                    {
                        if (eNode.IsDefaultGdsEndpoint)
                        {
                            browsePresentationHost.RefreshNode(np.TakeAllButLast(), BrowseNodeInformationTypes.LevelsBelow);
                        }
                    }
                });
        }

        /// <summary>
        /// Sets the treat-as choice and resets the browse type to match: Applications for GDS,
        /// AddressSpace for any other choice. Name, icon and children are refreshed because all
        /// three depend on the choice. Picking the current choice again does nothing.
        /// </summary>
        private static void OnTreatAsClick([NotNull] IUAEndpointBrowseNode endpointBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            System.Guid treatAsChoice)
        {
            if (treatAsChoice == endpointBrowseNode.TreatAsChoice)
            {
                return;
            }

            endpointBrowseNode.TreatAsChoice = treatAsChoice;
            endpointBrowseNode.EndpointBrowseType = (treatAsChoice == UAEndpointBrowseNode.TreatAsGdsChoice)
                ? UAEndpointBrowseType.Applications
                : UAEndpointBrowseType.AddressSpace;
            browsePresentationHost.RefreshNode(nodePath,
                BrowseNodeInformationTypes.DisplayName | BrowseNodeInformationTypes.Icon | BrowseNodeInformationTypes.LevelsBelow);
        }

        /// <summary>
        /// Shows the server certificate in the standard Windows certificate dialog. Nothing happens
        /// when there is no certificate or it is not an X509Certificate2. Without a host window,
        /// the dialog gets a zero owner handle.
        /// </summary>
        private void OnViewServerCertificateClick([NotNull] UAEndpointBrowseNode endpointBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath)
        {
            IWin32Window win32Window = browsePresentationHost.ServiceProvider.GetService<IWin32Window>();

            IPkiCertificate serverCertificate = endpointBrowseNode.DiscoveryElement?.ServerCertificate;
            if (serverCertificate == null) return;

            var x509Certificate2 = serverCertificate as System.Security.Cryptography.X509Certificates.X509Certificate2;
            if (x509Certificate2 != null)
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2UI.DisplayCertificate(x509Certificate2,
                    (win32Window != null) ? win32Window.Handle : System.IntPtr.Zero);
            }
        }
    }
}
