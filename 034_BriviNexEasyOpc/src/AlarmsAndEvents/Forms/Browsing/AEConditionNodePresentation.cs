/*
 * Tells a browse-nodes form how to show alarms-and-events condition nodes: their Name as the
 * label, a localized type name, one icon and rich-text info. The GUID that GetTypeIconGuids hands
 * out for condition node types is the only key GetBrowseStateIcons accepts. PresentationScheme,
 * created in the constructor, is the only instance state, and GetInfoText passes it to the
 * rich-text builder. No columns, cell content, menus, filters, creation, editing or style changes
 * are provided.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing;
using BriviNex.EasyOpc.Forms.Browsing;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    //-----------------------------------------------------------------------------------------------
    // BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.AEConditionNodePresentation
    //-----------------------------------------------------------------------------------------------
    #region AEConditionNodePresentation class
    /// <summary>
    ///   Provides support for presentation of information about alarms and events condition nodes.
    /// </summary>
    /// <remarks>
    ///   This class provides implementation of methods in the
    ///   <see cref="INodePresentation">INodePresentation</see> interface
    ///   that are independent of the AlarmsAndEventsClient class.
    /// </remarks>
    internal class AEConditionNodePresentation : INodePresentation
    {
        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.Constructors
        //-------------------------------------------------------------------------------------------
        #region Constructors

        /// <summary>
        ///   Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEConditionNodePresentation()
        {
            // Gives every instance a scheme before any interface method runs, so GetInfoText
            // always has one to pass on and the invariant in ObjectInvariant holds from
            // construction. Callers may replace the scheme through the setter.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Key shared by GetTypeIconGuids, which hands it out for condition node types, and
        /// GetBrowseStateIcons, which maps it back to the condition icon. Because it is static
        /// readonly, every instance uses the same value.
        /// </summary>
        private static readonly Guid ConditionIconGuid = new Guid("{109DF29B-0E58-4950-B225-80F1BB8B0788}");

        #endregion

        #region Implementation of the INodePresentation interface
        
        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.PresentationScheme
        //-------------------------------------------------------------------------------------------
        #region PresentationScheme property

        /// <summary>
        ///   Specifies presentation scheme used by methods of the
        ///   <see cref="INodePresentation">INodePresentation</see> interface.
        /// </summary>
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.CreateNode
        //-------------------------------------------------------------------------------------------
        #region CreateNode() method
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // C# requires the out parameter to be assigned on every path. A null node with false
            // reports that nothing was created, for any parent or type.
            nodeCreated = null;
            return false;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.EditNode
        //-------------------------------------------------------------------------------------------
        #region EditNode() method
        public bool EditNode(object oldNode, out object newNode)
        {
            // Edits are declined in the same way: the out value is null and the method returns
            // false for every node.
            newNode = null;
            return false;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetBrowseStateIcons
        //-------------------------------------------------------------------------------------------
        #region GetBrowseStateIcons() method
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the GUID issued by GetTypeIconGuids is recognized, compared by value.
            if (iconGuid == ConditionIconGuid)
            {
                // A new one-element array holding the icon from the flag_orange resource.
                return new BrowseStateIcon[] {
                    Resources.flag_orange
                    };
            }

            // Any other GUID, Guid.Empty included, raises ArgumentException naming the iconGuid
            // parameter instead of returning an empty sequence.
            throw new ArgumentException(Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetColumnParameters
        //-------------------------------------------------------------------------------------------
        #region GetColumnParameters() method
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Condition nodes define no columns, so every column GUID yields null parameters.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetColumnsForParent
        //-------------------------------------------------------------------------------------------
        #region GetColumnsForParent() method
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // Children of any parent get no columns from here.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetContent
        //-------------------------------------------------------------------------------------------
        #region GetContent() method
        public string GetContent(object node, Guid columnGuid)
        {
            // No cell text for any node or column, which matches the empty column lists.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetContextMenuItems
        //-------------------------------------------------------------------------------------------
        #region GetContextMenuItems() method
        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            // Condition nodes offer no context-menu items. The empty sequence lets callers
            // enumerate the result without a null check.
            return Enumerable.Empty<ToolStripItem>();
        }
        #endregion
                                                   
        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetCreateNodeNameHint
        //-------------------------------------------------------------------------------------------
        #region GetCreateNodeNameHint() method
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // No name hint, which is consistent with CreateNode declining every creation.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetDefaultBranchFilter
        //-------------------------------------------------------------------------------------------
        #region GetDefaultBranchFilter() method
        public object GetDefaultBranchFilter(object parentNode)
        {
            // No default branch filter is supplied; the parent node is not inspected.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetDefaultLeafFilter
        //-------------------------------------------------------------------------------------------
        #region GetDefaultLeafFilter() method
        public object GetDefaultLeafFilter(object parentNode)
        {
            // No default leaf filter is supplied, for any parent.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetDisplayName
        //-------------------------------------------------------------------------------------------
        #region GetDisplayName() method
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // The as cast yields null for a null node and for any other node type, so one check
            // covers both. The view argument is never read.
            var nativeNode = node as AEConditionBrowseNode;
            if (nativeNode != null)
            {
                // The label is the node's own Name. Unlike the category and attribute
                // presentations, there is no element lookup and no fallback to an id.
                return nativeNode.Name; // Same for full and tree views
            }
            // Null for a null node or for any node that is not a condition node.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetTypeName
        //-------------------------------------------------------------------------------------------
        #region GetTypeName() method
        public string GetTypeName(Type type)
        {
            // The types must match exactly, so a subclass of AEConditionBrowseNode gets null here.
            // GetTypeIconGuids, by contrast, accepts subclasses.
            if (type == typeof(AEConditionBrowseNode))
            {
                return Resource1.AEConditionNodePresentation_GetTypeName_AEConditionBrowseNode;
            }

            // Null for every other type.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetInfoText
        //-------------------------------------------------------------------------------------------
        #region GetInfoText() method
        public string GetInfoText(object node)
        {
            // Only AEConditionBrowseNode and its subclasses get info text; null and any other node
            // get null.
            var nativeNode = node as AEConditionBrowseNode;
            if (nativeNode != null)
            {
                // Formatting is handed to the rich-text builder together with this instance's
                // PresentationScheme, so assigning a new scheme changes later output.
                return AEConditionBrowseNodeContent.GetRichText(nativeNode, PresentationScheme);
            }
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetNodeIconGuids
        //-------------------------------------------------------------------------------------------
        #region GetNodeIconGuids() method
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // This class supplies no per-node icon GUIDs for any node; its icon key comes from
            // GetTypeIconGuids.
            return Enumerable.Empty<Guid?>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetTypeColumns
        //-------------------------------------------------------------------------------------------
        #region GetTypeColumns() method
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // Empty for every type, AEConditionBrowseNode included, which matches
            // GetColumnParameters returning null for all columns.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.GetTypeIconGuids
        //-------------------------------------------------------------------------------------------
        #region GetTypeIconGuids() method
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // IsSameOrSubclassOf accepts AEConditionBrowseNode and derived types. A derived node
            // type therefore still gets the condition icon, even though GetTypeName returns null
            // for it.
            if (type.IsSameOrSubclassOf(typeof(AEConditionBrowseNode)))
            {
                // Builds a new single-element array holding the one key that GetBrowseStateIcons
                // accepts.
                return new[] { ConditionIconGuid };
            }
            // Unrelated types get no icon GUIDs from this presentation.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.ModifyNodeStyle
        //-------------------------------------------------------------------------------------------
        #region ModifyNodeStyle() method
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Leaves nodeStyle untouched and returns false for every node and every state.
            return false;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.NodeCreated
        //-------------------------------------------------------------------------------------------
        #region NodeCreated() method
        public void NodeCreated(object node)
        {
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.NodeEdited
        //-------------------------------------------------------------------------------------------
        #region NodeEdited() method
        public void NodeEdited(object node)
        {
        }
        #endregion
        
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEConditionNodePresentation.ObjectInvariant
        //-------------------------------------------------------------------------------------------
        #region ObjectInvariant() method

        /// <summary>
        ///   Defines object invariants (conditions that must be true when exiting a constructor
        ///   and will be assumed to be true when entering any public method).
        /// </summary>
        [ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // States that the scheme is non-null between public calls. The constructor establishes
            // this, and GetInfoText relies on it when it calls the rich-text builder.
            Contract.Invariant(PresentationScheme != null, null, "PresentationScheme != null");
        }

        #endregion

    }
    #endregion
}
