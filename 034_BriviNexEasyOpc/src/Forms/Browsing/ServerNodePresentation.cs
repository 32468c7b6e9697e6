/*
 * Tells the browse form how to show OPC server nodes. Server nodes get an icon, a type name, a
 * name hint when one is being entered, rich info text, and a style change when they lack a
 * description. Other node types get null or empty answers. Creating and editing nodes through this
 * presentation is always declined, so the form has to obtain server nodes from its browseable
 * source. The icon guid ties the answer of GetTypeIconGuids to the lookup in GetBrowseStateIcons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Browsing;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Node presentation for the OpcServerDialog class.
    /// </summary>
    internal class ServerNodePresentation : INodePresentation
    {
        #region Private Fields

        /// <summary>
        /// Icon key used in both directions: GetTypeIconGuids hands it out for server node types,
        /// and GetBrowseStateIcons accepts only this value back.
        /// </summary>
        private static readonly Guid ServerIconGuid = new Guid("{CA7900CE-FED4-4714-8CEE-E81DBBBFECA4}");

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ServerNodePresentation()
        {
            // A scheme is set at construction so GetInfoText always has one to pass on and the
            // invariant below holds from the start.
            this.PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region INodePresentation Members

        /// <summary>
        /// Passed to ServerBrowseNodeContent.GetRichText by GetInfoText; the attributes mark null
        /// as an invalid value that is expected to raise ArgumentNullException.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// Always declines: nodeCreated is null and false is returned for every parent and type.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            nodeCreated = null;
            return false;
        }

        /// <summary>
        /// Editing is declined in the same way, whatever node is given.
        /// </summary>
        public bool EditNode(object oldNode, out object newNode)
        {
            newNode = null;
            return false;
        }

        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the server icon guid is known here; any other guid throws ArgumentException
            // instead of returning an empty sequence.
            if (iconGuid == ServerIconGuid)
                return new BrowseStateIcon[] { (BrowseStateIcon) Properties.Resources.Wheel };
            else
            {
                throw new ArgumentException(Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
            }
        }

        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // There are no columns (GetColumnsForParent and GetTypeColumns are empty), so no
            // column parameters are ever needed.
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return Enumerable.Empty<Guid>();
        }

        public string GetContent(object node, Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            return Enumerable.Empty<ToolStripItem>();
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // Exact type match, so a subclass of ServerBrowseNode gets no hint and null is
            // returned.
            if (type == typeof(ServerBrowseNode))
            {
                return "Enter the server class, i.e. its ProgID or {CLSID}, or enter the server's URL.";
            }
            return null;
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            return null;
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            return null;
        }

        public string GetTypeName(Type type)
        {
            // Also an exact type match, unlike GetTypeIconGuids, which also accepts subclasses.
            if (type == typeof(ServerBrowseNode))
                return Resource1.ServerNodePresentation_GetTypeName_ServerBrowseNode;
            else
            {
                return null;
            }
        }

        public string GetInfoText(object node)
        {
            // Nodes that are not ServerBrowseNode instances, and null, fall through to null and
            // get no info text.
            var serverBrowseNode = node as ServerBrowseNode;
            if (serverBrowseNode != null)
            {
                return ServerBrowseNodeContent.GetRichText(serverBrowseNode, PresentationScheme);
            }
            return null;
        }

        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            return Enumerable.Empty<Guid?>();
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return Enumerable.Empty<Guid>();
        }

        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Subclasses of ServerBrowseNode also get the server icon.
            if (type.IsSameOrSubclassOf(typeof(ServerBrowseNode)))
                return new Guid[] { ServerIconGuid };
            else
            {
                return Enumerable.Empty<Guid>();
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Tests for the IServerBrowseNode interface, so any implementation is styled, not only
            // the ServerBrowseNode class checked elsewhere.
            var serverBrowseNode = node as IServerBrowseNode;
            if (serverBrowseNode != null)
            {
                // A server without a description is drawn in blue monospace, and true reports that
                // the style was changed; a described server or a non-server node leaves the style
                // as it is and returns false.
                if (!HasDescription(serverBrowseNode))
                {
                    nodeStyle.ForeColor = Color.Blue;
                    // Keeps the size of the font already set on the style and only swaps the
                    // family, so nodeStyle and its Font must be non-null here.
                    nodeStyle.Font = new Font(FontFamily.GenericMonospace, nodeStyle.Font.Size);
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Never called with a result from this presentation, because CreateNode and EditNode
        /// always decline.
        /// </summary>
        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node)
        {
        }

        #endregion

        #region Private Methods

        private static bool HasDescription([NotNull] IServerBrowseNode serverBrowseNode)
        {
            ContractUtils.RequiresNotNull(serverBrowseNode, nameof(serverBrowseNode));
            // The answer comes from the node's ServerElement, so the description test uses the
            // browsed server's data rather than the node itself.
            return serverBrowseNode.ServerElement.HasDescription;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.PresentationScheme != null);
        }

        #endregion
    }
}
