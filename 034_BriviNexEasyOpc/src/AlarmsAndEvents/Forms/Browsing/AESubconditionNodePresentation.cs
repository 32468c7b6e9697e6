/*
 * Tells a browse-nodes form how to show alarms-and-events subcondition nodes: their Name as the
 * label, a localized type name and one icon. The GUID that GetTypeIconGuids hands out for
 * subcondition node types is the only key GetBrowseStateIcons accepts, and GetBrowseStateIcons
 * builds that icon itself rather than taking it ready-made. The class holds no instance state,
 * only the static icon GUID, so there is no presentation scheme and no info text. Columns, cell
 * content, menus, filters, creation, editing and style changes are not provided.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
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
    // BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.AESubconditionNodePresentation
    //-----------------------------------------------------------------------------------------------
    #region AESubconditionNodePresentation class
    /// <summary>
    ///   Provides support for presentation of information about alarms and events subcondition nodes.
    /// </summary>
    /// <remarks>
    ///   This class provides implementation of methods in the
    ///   <see cref="INodePresentation">INodePresentation</see> interface
    ///   that are independent of the AlarmsAndEventsClient class.
    /// </remarks>
    internal class AESubconditionNodePresentation : INodePresentation
    {
        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.Constructors
        //-------------------------------------------------------------------------------------------
        #region Constructors

        /// <summary>
        ///   Constructor.
        /// </summary>
        public AESubconditionNodePresentation()
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Key shared by GetTypeIconGuids, which hands it out for subcondition node types, and
        /// GetBrowseStateIcons, which maps it back to the subcondition icon. It is static readonly,
        /// and it is the only field in the class.
        /// </summary>
        private static readonly Guid SubconditionIconGuid = new Guid("{82CFD214-E4BB-4FD0-B1A5-EBF6CE5A518A}");

        #endregion

        #region Implementation of the INodePresentation interface
        
        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.CreateNode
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
        // AESubconditionNodePresentation.EditNode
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
        // AESubconditionNodePresentation.GetBrowseStateIcons
        //-------------------------------------------------------------------------------------------
        #region GetBrowseStateIcons() method
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the GUID issued by GetTypeIconGuids is recognized, compared by value.
            if (iconGuid == SubconditionIconGuid)
            {
                // Builds a new BrowseStateIcon on each call from the flag_orange_icon resource,
                // with Color.White and BrowseIconStates.None as the other two constructor
                // arguments, and returns it as the only element.
                return new BrowseStateIcon[] {
                    new BrowseStateIcon(Resources.flag_orange_icon, Color.White, BrowseIconStates.None)
                    };
            }

            // Any other GUID, Guid.Empty included, raises ArgumentException naming the iconGuid
            // parameter instead of returning an empty sequence.
            throw new ArgumentException(Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetColumnParameters
        //-------------------------------------------------------------------------------------------
        #region GetColumnParameters() method
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Subcondition nodes define no columns, so every column GUID yields null parameters.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetColumnsForParent
        //-------------------------------------------------------------------------------------------
        #region GetColumnsForParent() method
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // Children of any parent get no columns from here.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetContent
        //-------------------------------------------------------------------------------------------
        #region GetContent() method
        public string GetContent(object node, Guid columnGuid)
        {
            // No cell text for any node or column, which matches the empty column lists.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetContextMenuItems
        //-------------------------------------------------------------------------------------------
        #region GetContextMenuItems() method
        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            // Subcondition nodes offer no context-menu items. The empty sequence lets callers
            // enumerate the result without a null check.
            return Enumerable.Empty<ToolStripItem>();
        }
        #endregion
                                                   
        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetCreateNodeNameHint
        //-------------------------------------------------------------------------------------------
        #region GetCreateNodeNameHint() method
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // No name hint, which is consistent with CreateNode declining every creation.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetDefaultBranchFilter
        //-------------------------------------------------------------------------------------------
        #region GetDefaultBranchFilter() method
        public object GetDefaultBranchFilter(object parentNode)
        {
            // No default branch filter is supplied; the parent node is not inspected.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetDefaultLeafFilter
        //-------------------------------------------------------------------------------------------
        #region GetDefaultLeafFilter() method
        public object GetDefaultLeafFilter(object parentNode)
        {
            // No default leaf filter is supplied, for any parent.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetDisplayName
        //-------------------------------------------------------------------------------------------
        #region GetDisplayName() method
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // The as cast yields null for a null node and for any other node type, so one check
            // covers both. The view argument is never read.
            var nativeNode = node as AESubconditionBrowseNode;
            if (nativeNode != null)
            {
                // The label is the node's own Name, with no element lookup and no fallback to an
                // id.
                return nativeNode.Name; // Same for full and tree views
            }
            // Null for a null node or for any node that is not a subcondition node.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetTypeName
        //-------------------------------------------------------------------------------------------
        #region GetTypeName() method
        public string GetTypeName(Type type)
        {
            // The types must match exactly, so a subclass of AESubconditionBrowseNode gets null
            // here. GetTypeIconGuids, by contrast, accepts subclasses.
            if (type == typeof(AESubconditionBrowseNode))
            {
                return Resource1.AESubconditionNodePresentation_GetTypeName_AESubconditionBrowseNode;
            }

            // Null for every other type.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetInfoText
        //-------------------------------------------------------------------------------------------
        #region GetInfoText() method
        public string GetInfoText(object node)
        {
            // No info text for any node, subcondition nodes included. The class holds no
            // PresentationScheme to hand to a rich-text builder.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetNodeIconGuids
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
        // AESubconditionNodePresentation.GetTypeColumns
        //-------------------------------------------------------------------------------------------
        #region GetTypeColumns() method
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // Empty for every type, AESubconditionBrowseNode included, which matches
            // GetColumnParameters returning null for all columns.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.GetTypeIconGuids
        //-------------------------------------------------------------------------------------------
        #region GetTypeIconGuids() method
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // IsSameOrSubclassOf accepts AESubconditionBrowseNode and derived types. A derived
            // node type therefore still gets the subcondition icon, even though GetTypeName
            // returns null for it.
            if (type.IsSameOrSubclassOf(typeof(AESubconditionBrowseNode)))
            {
                // Builds a new single-element array holding the one key that GetBrowseStateIcons
                // accepts.
                return new[] { SubconditionIconGuid };
            }
            // Unrelated types get no icon GUIDs from this presentation.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.ModifyNodeStyle
        //-------------------------------------------------------------------------------------------
        #region ModifyNodeStyle() method
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Leaves nodeStyle untouched and returns false for every node and every state.
            return false;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.NodeCreated
        //-------------------------------------------------------------------------------------------
        #region NodeCreated() method
        public void NodeCreated(object node)
        {
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AESubconditionNodePresentation.NodeEdited
        //-------------------------------------------------------------------------------------------
        #region NodeEdited() method
        public void NodeEdited(object node)
        {
        }
        #endregion
        
        #endregion

    }

    #endregion
}
