#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion



namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Contract class for <see cref="INodePresentation"/> interface.
    /// </summary>
    [ContractClassFor(typeof(INodePresentation))]
    internal abstract partial class INodePresentationContract : INodePresentation
    {
        #region INodePresentation methods implementation

        /// <summary>
        /// The parent must not be null here, and the result must not be null, so the composite can
        /// Union the results without checks.
        /// </summary>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // The contract rejects a null parent, even though the composite's documentation speaks
            // of null as the root.
            ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));
            ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();
            // Void (or any other unimportant) return value
            return default(IEnumerable<Guid>);
        }

        /// <summary>
        /// Only the node is checked; the result may be null, meaning this provider has nothing for
        /// that column.
        /// </summary>
        public string GetContent(object node, Guid columnGuid)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
            // Void (or any other unimportant) return value
            return default(string);
        }

        /// <summary>
        /// Both the parent and the type are required. A null result means the provider has no hint.
        /// </summary>
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));
            ContractUtils.RequiresNotNull(type, nameof(type));
            // Void (or any other unimportant) return value
            return default(string);
        }

        /// <summary>
        /// A null result is allowed and means this provider offers no default branch filter.
        /// </summary>
        public object GetDefaultBranchFilter(object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));
            // Void (or any other unimportant) return value
            return default(object);
        }

        /// <summary>
        /// A null result is allowed and means no default leaf filter from this provider.
        /// </summary>
        public object GetDefaultLeafFilter(object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));
            // Void (or any other unimportant) return value
            return default(object);
        }

        /// <summary>
        /// The node must not be null. A null result lets the composite move on to the next
        /// provider.
        /// </summary>
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
            // Void (or any other unimportant) return value
            return default(string);
        }

        /// <summary>
        /// The type must not be null; a null result means the type is not handled here.
        /// </summary>
        public string GetTypeName(Type type)
        {
            ContractUtils.RequiresNotNull(type, nameof(type));
            // Void (or any other unimportant) return value
            return default(string);
        }

        /// <summary>
        /// The node must not be null; a null result means no info text.
        /// </summary>
        public string GetInfoText(object node)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
            // Void (or any other unimportant) return value
            return default(string);
        }

        /// <summary>
        /// The result must not be null. Individual GUIDs in it may be null, because the element
        /// type is Guid?.
        /// </summary>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
            ContractUtils.EnsuresNotNullResult<IEnumerable<Guid?>>();
            // Void (or any other unimportant) return value
            return default(IEnumerable<Guid?>);
        }

        /// <summary>
        /// A non-null sequence is required; an unknown type yields an empty sequence.
        /// </summary>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            ContractUtils.RequiresNotNull(type, nameof(type));
            ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();
            // Void (or any other unimportant) return value
            return default(IEnumerable<Guid>);
        }

        /// <summary>
        /// Both the node and the style are required, because implementations write to the style.
        /// </summary>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
            ContractUtils.RequiresNotNull(nodeStyle, nameof(nodeStyle));
            // Void (or any other unimportant) return value
            return default(bool);
        }

        /// <summary>
        /// The notification requires a non-null node.
        /// </summary>
        public void NodeCreated(object node)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
        }

        /// <summary>
        /// The notification requires a non-null node.
        /// </summary>
        public void NodeEdited(object node)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
        }

        #endregion
    }

}
