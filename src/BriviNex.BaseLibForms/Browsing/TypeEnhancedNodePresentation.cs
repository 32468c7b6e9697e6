/*
 * Wraps another node presentation provider and passes every call through to it unchanged, except
 * GetInfoText, which builds rich text that puts a styled line with the node's type ahead of the
 * wrapped provider's own info text. The wrapped provider is given once to the constructor and
 * cannot be replaced afterwards, while PresentationScheme supplies the style of the type line and
 * may be reassigned at any time. The type line takes its name from GetTypeName, which is itself
 * forwarded, so the wrapped provider decides how each type is named in the info text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A wrapper that enriches the info text of a node presentation provider with information about the type.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class TypeEnhancedNodePresentation : INodePresentation
    {
        #region Construction and Destruction

        // Ctor #1 --- public ----------------------------------------------------

        /// <summary>
        /// Creates the instance wrapping the provided base image provider.
        /// </summary>
        /// <param name="baseNodePresentation">The base node presentation provider.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TypeEnhancedNodePresentation([NotNull] INodePresentation baseNodePresentation)
        {
            // The check runs before the assignment, so a null provider is rejected before
            // BaseNodePresentation is ever set.
            ContractUtils.RequiresNotNull(baseNodePresentation, nameof(baseNodePresentation));
            // Only this line assigns the property, because its setter is private, so every
            // forwarded call reaches the same wrapped provider for the life of the object.
            BaseNodePresentation = baseNodePresentation;
        }

        #endregion Construction and Destruction

        // Property BaseNodePresentation --- public
        /// <summary>
        /// Gets the base node presentation provider instance.
        /// </summary>
        /// <value>The base node presentation provider instance.
        /// </value>
        [NotNull]
        public INodePresentation BaseNodePresentation { get; private set; }

        // Property PresentationScheme --- public
        /// <summary>
        /// Gets or sets the presentation scheme used when generating the info text.
        /// </summary>
        /// <value>The presentation scheme.
        /// </value>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; } = new PresentationScheme();

        #region INodePresentation details

        /// <summary>
        /// Both out values are whatever the wrapped provider assigns; this wrapper neither inspects
        /// nor changes them.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost,
            out object nodeCreated, out bool shouldAutoExpand)
        {
            return BaseNodePresentation.CreateNode(parentNode, type, creationInfo, browsePresentationHost, out nodeCreated, out shouldAutoExpand);
        }

        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
        {
            return BaseNodePresentation.EditNode(oldNodePath, browsePresentationHost, out newNode);
        }

        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            return BaseNodePresentation.GetBrowseStateIcons(iconGuid);
        }

        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return BaseNodePresentation.GetColumnParameters(columnGuid);
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return BaseNodePresentation.GetColumnsForParent(parentNode);
        }

        public string GetContent(object node, Guid columnGuid)
        {
            return BaseNodePresentation.GetContent(node, columnGuid);
        }

        /// <summary>
        /// Every argument, including the manual flag and the view, is passed on as received, so any
        /// menu items come solely from the wrapped provider.
        /// </summary>
        public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(
            IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            return BaseNodePresentation.GetContextMenuItems(nodePath, isManual, view, browsePresentationHost);
        }

        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out System.Windows.Forms.IDataObject dataObject)
        {
            return BaseNodePresentation.GetDataObject(nodePaths, view, out dataObject);
        }

        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
        {
            return BaseNodePresentation.GetIconGuidLegend(iconGuid, out category, out displayName, out description);
        }

        /// <summary>
        /// The ref arguments go straight through, so edits the wrapped provider makes to the text,
        /// selection or font reach the caller unchanged.
        /// </summary>
        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view,
            ref string text, ref int selectionStart, ref int selectionLength, ref System.Drawing.Font font)
        {
            return BaseNodePresentation.GetTextForEditing(parentNodePath, node, type, view, ref text, ref selectionStart, ref selectionLength, ref font);
        }

        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            return BaseNodePresentation.ShouldAutoExpand(nodePath);
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return BaseNodePresentation.GetCreateNodeNameHint(parentNode, type);
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            return BaseNodePresentation.GetDefaultBranchFilter(parentNode);
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            return BaseNodePresentation.GetDefaultLeafFilter(parentNode);
        }

        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            return BaseNodePresentation.GetDisplayName(nodePath, view);
        }

        public string GetTypeName(Type type)
        {
            return BaseNodePresentation.GetTypeName(type);
        }

        /// <summary>
        /// The node must not be null, since its runtime type is read directly without a prior
        /// check.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public string GetInfoText(object node)
        {
            // Get the base info text.
            string baseInfoText = BaseNodePresentation.GetInfoText(node);

            // Steps run in a fixed order: the scheme's type style is set first so that it covers
            // the type line, then the type line is written, then the wrapped provider's text is
            // appended as RTF after it.
            using (RichTextBuilder builder = new RichTextBuilder())
            {
                // Add the type description, which is the same as type name, just with the style.
                builder.
                    SetStyle(PresentationScheme.TypeStyle).
                    AppendTextLine(GetTypeDescription(node.GetType())).
                    AppendRtf(baseInfoText);

                // The text is taken before the using block disposes the builder.
                return builder.ToString();
            }
        }

        /// <summary>
        /// Forwards the node and the manual flag unchanged; this wrapper adds no icon GUIDs of its
        /// own.
        /// </summary>
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            return BaseNodePresentation.GetNodeIconGuids(node, isManual);
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return BaseNodePresentation.GetTypeColumns(type);
        }

        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            return BaseNodePresentation.GetTypeIconGuids(type);
        }

        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            return BaseNodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle);
        }

        public void NodeCreated(object node)
        {
            BaseNodePresentation.NodeCreated(node);
        }

        /// <summary>
        /// The old node path and the host are handed on exactly as received.
        /// </summary>
        public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
        {
            BaseNodePresentation.NodeEdited(node, oldNodePath, browsePresentationHost);
        }

        #endregion INodePresentation details

        /// <summary>
        /// Builds the type line by inserting the forwarded type name into a resource format string;
        /// for example, if the wrapped provider returns null for the type, string.Format inserts an
        /// empty string in its place.
        /// </summary>
        [NotNull]
        private string GetTypeDescription([NotNull] Type type)
        {
            // The type comes from node.GetType() in GetInfoText, so it is not null whenever the
            // node is not null.
            ContractUtils.RequiresNotNull(type, nameof(type));
            // The result comes from string.Format, which returns a string rather than null.
            ContractUtils.EnsuresNotNullResult<string>();
            // Explicitly check in built version
            return string.Format(Resource1.TypeEnhancedNodePresentation_TypeDescriptionFormat,
                GetTypeName(type));
        }

        /// <summary>
        /// Checked after each public member under Code Contracts. The initializer assigns
        /// PresentationScheme, so the invariant holds from construction on.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            // This invariant holds because the constructor checks its argument before assigning it
            // and the setter is private.
            Contract.Invariant(BaseNodePresentation != null);
            // The property initializer gives PresentationScheme a value at construction.
            Contract.Invariant(PresentationScheme != null);
        }
    }

}
