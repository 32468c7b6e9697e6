/*
 * Tells a browse-nodes form how to show alarms-and-events category nodes: a label taken from the
 * category element's description or built from the category id, a localized type name, one icon
 * and rich-text info. The GUID that GetTypeIconGuids hands out is the only key GetBrowseStateIcons
 * accepts. PresentationScheme, created in the constructor, is the only instance state, and
 * GetInfoText passes it to the rich-text builder. No columns, cell content, menus, filters,
 * creation, editing or style changes are provided.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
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
    // BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.AECategoryNodePresentation
    //-----------------------------------------------------------------------------------------------
    #region AECategoryNodePresentation class
    /// <summary>
    ///   Provides support for presentation of information about alarms and events category nodes.
    /// </summary>
    /// <remarks>
    ///   This class provides implementation of methods in the
    ///   <see cref="INodePresentation">INodePresentation</see> interface
    ///   that are independent of the AlarmsAndEventsClient class.
    /// </remarks>
    internal class AECategoryNodePresentation : INodePresentation
    {
        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.Constructors
        //-------------------------------------------------------------------------------------------
        #region Constructors

        /// <summary>
        ///   Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryNodePresentation()
        {
            // Gives every instance a scheme before any interface method runs, so GetInfoText
            // always has one to pass on and the invariant in ObjectInvariant holds from
            // construction. Callers may replace the scheme through the setter.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Key shared by GetTypeIconGuids, which hands it out for category node types, and
        /// GetBrowseStateIcons, which maps it back to the category icon. Because it is static
        /// readonly, every instance uses the same value.
        /// </summary>
        private static readonly Guid CategoryIconGuid = new Guid("{093650B0-75E8-4EB9-86E1-6A493C9BFE4F}");

        #endregion

        #region Implementation of the INodePresentation interface
        
        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.PresentationScheme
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
        // AECategoryNodePresentation.CreateNode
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
        // AECategoryNodePresentation.EditNode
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
        // AECategoryNodePresentation.GetBrowseStateIcons
        //-------------------------------------------------------------------------------------------
        #region GetBrowseStateIcons() method
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the GUID issued by GetTypeIconGuids is recognized, compared by value.
            if (iconGuid == CategoryIconGuid)
            {
                // A new one-element array holding the icon from the File_Types_Default_Document
                // resource.
                return new BrowseStateIcon[] {
                    Resources.File_Types_Default_Document
                    };
            }

            // Any other GUID, Guid.Empty included, raises ArgumentException naming the iconGuid
            // parameter instead of returning an empty sequence.
            throw new ArgumentException(Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetColumnParameters
        //-------------------------------------------------------------------------------------------
        #region GetColumnParameters() method
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Category nodes define no columns of their own, so every column GUID yields null
            // parameters.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetColumnsForParent
        //-------------------------------------------------------------------------------------------
        #region GetColumnsForParent() method
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // Children get no columns from here, whatever the parent. The DataType column shown
            // under a category parent comes from GetColumnsForParent in the attribute
            // presentation.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetContent
        //-------------------------------------------------------------------------------------------
        #region GetContent() method
        public string GetContent(object node, Guid columnGuid)
        {
            // No cell text for any node or column, which matches the empty column lists.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetContextMenuItems
        //-------------------------------------------------------------------------------------------
        #region GetContextMenuItems() method
        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            // Category nodes offer no context-menu items. The empty sequence lets callers
            // enumerate the result without a null check.
            return Enumerable.Empty<ToolStripItem>();
        }
        #endregion
                                                   
        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetCreateNodeNameHint
        //-------------------------------------------------------------------------------------------
        #region GetCreateNodeNameHint() method
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // No name hint, which is consistent with CreateNode declining every creation.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetDefaultBranchFilter
        //-------------------------------------------------------------------------------------------
        #region GetDefaultBranchFilter() method
        public object GetDefaultBranchFilter(object parentNode)
        {
            // No default branch filter is supplied; the parent node is not inspected.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetDefaultLeafFilter
        //-------------------------------------------------------------------------------------------
        #region GetDefaultLeafFilter() method
        public object GetDefaultLeafFilter(object parentNode)
        {
            // No default leaf filter is supplied, for any parent.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetDisplayName
        //-------------------------------------------------------------------------------------------
        #region GetDisplayName() method
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // The as cast yields null for a null node and for any other node type, so one check
            // covers both. The view argument is never read.
            var nativeNode = node as AECategoryBrowseNode;
            if (nativeNode != null)
            {
                // A node may carry no category element; the branches below choose the label
                // depending on whether one is present.
                var categoryElement = nativeNode.CategoryElement;
                if (categoryElement != null)
                {
                    // When the node has an element, its Description is the label shown.
                    return categoryElement.Description;
                }
                else
                {
                    // Without an element, the resource format string is filled with CategoryId
                    // under the current culture, so the label still carries the id.
                    return string.Format(CultureInfo.CurrentCulture, Resource1.AECategoryNodePresentation_GetDisplayName_CategoryIdFormat, nativeNode.CategoryId);
                }
            }
            // Null for a null node or for any node that is not a category node.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetTypeName
        //-------------------------------------------------------------------------------------------
        #region GetTypeName() method
        public string GetTypeName(Type type)
        {
            // The types must match exactly, so a subclass of AECategoryBrowseNode gets null here.
            // GetTypeIconGuids, by contrast, accepts subclasses.
            if (type == typeof(AECategoryBrowseNode))
            {
                return Resource1.AECategoryNodePresentation_GetTypeName_AECategoryBrowseNode;
            }

            // Null for every other type.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetInfoText
        //-------------------------------------------------------------------------------------------
        #region GetInfoText() method
        public string GetInfoText(object node)
        {
            // Casts to the IAECategoryBrowseNode interface rather than the AECategoryBrowseNode
            // class that GetDisplayName and GetTypeName test for, so any implementer of that
            // interface gets info text here.
            var nativeNode = node as IAECategoryBrowseNode;
            if (nativeNode != null)
            {
                // Formatting is handed to the rich-text builder together with this instance's
                // PresentationScheme, so assigning a new scheme changes later output.
                return IAECategoryBrowseNodeContent.GetRichText(nativeNode, PresentationScheme);
            }
            // Any node that does not implement the interface, null included, gets no info text.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetNodeIconGuids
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
        // AECategoryNodePresentation.GetTypeColumns
        //-------------------------------------------------------------------------------------------
        #region GetTypeColumns() method
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // Empty for every type, AECategoryBrowseNode included, which matches
            // GetColumnParameters returning null for all columns.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.GetTypeIconGuids
        //-------------------------------------------------------------------------------------------
        #region GetTypeIconGuids() method
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // IsSameOrSubclassOf accepts AECategoryBrowseNode and derived types. A derived node
            // type therefore still gets the category icon, even though GetTypeName returns null
            // for it.
            if (type.IsSameOrSubclassOf(typeof(AECategoryBrowseNode)))
            {
                // Builds a new single-element array holding the one key that GetBrowseStateIcons
                // accepts.
                return new[] { CategoryIconGuid };
            }
            // Unrelated types get no icon GUIDs from this presentation.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.ModifyNodeStyle
        //-------------------------------------------------------------------------------------------
        #region ModifyNodeStyle() method
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Leaves nodeStyle untouched and returns false for every node and every state.
            return false;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.NodeCreated
        //-------------------------------------------------------------------------------------------
        #region NodeCreated() method
        public void NodeCreated(object node)
        {
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.NodeEdited
        //-------------------------------------------------------------------------------------------
        #region NodeEdited() method
        public void NodeEdited(object node)
        {
        }
        #endregion
        
        #endregion

        //-------------------------------------------------------------------------------------------
        // AECategoryNodePresentation.ObjectInvariant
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
