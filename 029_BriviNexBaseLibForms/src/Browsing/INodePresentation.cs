using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Must be implemented by the class that controls the presentation style of nodes.
    /// </summary>
    /// <remarks>
    /// Individual methods of this interface must be called on the thread that created the Generalized.Control object.
    /// </remarks>
    [ContractClass(typeof(INodePresentationContract))]
    [ComVisible(false)]
    public interface INodePresentation
    {
        /// <summary>
        /// Creates a new node above the given node.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        bool CreateNode([NotNull] object parentNode, [NotNull] Type type, [CanBeNull] out object nodeCreated);

        /// <summary>
        /// Provides a new node, indicating that the old node should be replaced with the new node to effect the given modification.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        bool EditNode([NotNull] object oldNode, [CanBeNull] out object newNode);

        /// <summary>
        /// When implemented in a derived class, gets the browse icon state collection determined by the specified
        /// identifier.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid);

        /// <summary>
        /// When implemented in a derived class, gets the column info for the given column ID.
        /// </summary>
        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        BrowseColumnParameters GetColumnParameters(Guid columnGuid);

        /// <summary>
        /// Gets an enumerable, which iterates over guid parameters of columns associated
        /// with <paramref name="parentNode"/>.
        /// </summary>
        /// <returns>
        /// An object that can iterate over columns of a given node.
        /// </returns>
        [NotNull]
        IEnumerable<Guid> GetColumnsForParent([NotNull] object parentNode);

        /// <summary>
        /// Gets a text representation for the specified node.
        /// </summary>
        [LocalizationRequired(true)]
        [CanBeNull, SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        string GetContent([NotNull] object node, Guid columnGuid);

        /// <summary>
        /// Gets a list of context menu items that allow node presentation modification.
        /// </summary>
        [NotNull]
        IEnumerable<ToolStripItem>  GetContextMenuItems([NotNull] IEnumerable<object> nodePath, [NotNull] IBrowsePresentationHost browsePresentationHost);

        /// <summary>
        /// When implemented in a derived class, gets the default suggested name for a new node.
        /// </summary>
        [CanBeNull]
        string GetCreateNodeNameHint([NotNull] object parentNode, [NotNull] Type type);

        /// <summary>
        /// Gets the default value of the branch filter for the service.
        /// </summary>
        /// <returns>
        /// Session branch filter with default values.
        /// </returns>
        [CanBeNull]
        object GetDefaultBranchFilter([NotNull] object parentNode);

        /// <summary>
        /// Gets the default value of the leaf filter for the service.
        /// </summary>
        /// <returns>
        /// Session leaf filter with default values.
        /// </returns>
        [CanBeNull]
        object GetDefaultLeafFilter([NotNull] object parentNode);

        /// <summary>
        /// Gets a textual representation of the display name of an node, based on currently used view.
        /// </summary>
        [LocalizationRequired(true)]
        [CanBeNull]
        string GetDisplayName([NotNull] object node, BrowseNodesFormViews view);

        /// <summary>
        /// Gets a textual representation of the description of an node type.
        /// </summary>
        [LocalizationRequired(true)]
        [CanBeNull]
        string GetTypeName([NotNull] Type type);

        /// <summary>
        /// Gets the text to be displayed in the information view of the control.
        /// </summary>
        [LocalizationRequired(true)]
        [CanBeNull]
        string GetInfoText([NotNull] object node);

        /// <summary>
        /// Gets the list of image GUIDs for the specified node.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        IEnumerable<Guid?> GetNodeIconGuids([NotNull] object node);

        /// <summary>
        /// Gets the list of available columns for particular node type.
        /// </summary>
        [NotNull]
        IEnumerable<Guid> GetTypeColumns([NotNull] Type type);

        /// <summary>
        /// Gets the image GUIDs for the specified node type.
        /// </summary>
        [NotNull]
        IEnumerable<Guid> GetTypeIconGuids([NotNull] Type type);

        /// <summary>
        /// Changes the node styles based on browse state and node type.
        /// </summary>
        bool ModifyNodeStyle([NotNull] object node, BrowseIconStates nodeStates, [NotNull] BrowseNodeStyle nodeStyle);

        /// <summary>
        /// This function is called after new node is successfully added to the browser.
        /// </summary>
        void NodeCreated([NotNull] object node);

        /// <summary>
        /// This calls is called after the specified branch is modified.
        /// </summary>
        void NodeEdited([NotNull] object node);
    }
}
