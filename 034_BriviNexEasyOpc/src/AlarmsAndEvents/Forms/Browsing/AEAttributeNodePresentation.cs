/*
 * Tells a browse-nodes form how to show alarms-and-events attribute nodes: a display name, a type
 * name, one icon, a single DataType column and rich-text info. GetTypeIconGuids hands out an icon
 * GUID, and that GUID is the only key GetBrowseStateIcons accepts. Columns work the same way:
 * GetTypeColumns or GetColumnsForParent names the DataType column, GetColumnParameters supplies
 * its header and GetContent fills each cell. The only instance state is PresentationScheme, which
 * the constructor sets and GetInfoText passes to the rich-text builder. Creating nodes, editing,
 * context menus, filters and style changes are all declined.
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
using BriviNex.BaseLib.Diagnostics.Contracts;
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
    // BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.AEAttributeNodePresentation
    //-----------------------------------------------------------------------------------------------
    #region AEAttributeNodePresentation class
    /// <summary>
    ///   Provides support for presentation of information about alarms and events attribute nodes.
    /// </summary>
    /// <remarks>
    ///   This class provides implementation of methods in the
    ///   <see cref="INodePresentation">INodePresentation</see> interface
    ///   that are independent of the AlarmsAndEventsClient class.
    /// </remarks>
    internal class AEAttributeNodePresentation : INodePresentation
    {
        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.Constructors
        //-------------------------------------------------------------------------------------------
        #region Constructors

        /// <summary>
        ///   Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAttributeNodePresentation()
        {
            // Gives every instance a scheme before any interface method runs. As a result
            // GetInfoText never forwards a missing scheme, and the invariant in ObjectInvariant
            // holds from construction on. Callers can replace the scheme later through the
            // property setter.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Key that links GetTypeIconGuids to GetBrowseStateIcons: the first hands it out for
        /// attribute node types, and the second turns it back into the icon set. Because it is
        /// static readonly, every instance uses the same value.
        /// </summary>
        private static readonly Guid AttributeIconGuid = new Guid("{BA870EB5-1F59-431E-9F6A-5E491D47234B}");

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetAttributeColumns
        //-------------------------------------------------------------------------------------------
        #region GetAttributeColumns() method

        [NotNull]
        private static IEnumerable<Guid> GetAttributeColumns()
        {
            // Declares that the returned sequence is never null. Because this is an iterator
            // method, the compiler defers the whole body, this call included, until the first
            // MoveNext on the returned sequence rather than when GetAttributeColumns is called.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();
            
            // Yields exactly one column GUID. GetColumnParameters and GetContent each have a
            // branch for exactly this GUID, so any column added here needs matching branches in
            // both.
            yield return ColumnGuids.DataType;
        }

        #endregion

        #endregion

        #region Implementation of the INodePresentation interface
        
        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.PresentationScheme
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
        // AEAttributeNodePresentation.CreateNode
        //-------------------------------------------------------------------------------------------
        #region CreateNode() method
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // C# requires an out parameter to be assigned on every path. A null node together with
            // false reports that nothing was created, whatever parent or type is passed.
            nodeCreated = null;
            return false;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.EditNode
        //-------------------------------------------------------------------------------------------
        #region EditNode() method
        public bool EditNode(object oldNode, out object newNode)
        {
            // Same pattern as CreateNode: the edit is declined, the out value is null and the
            // method returns false for every node, including null.
            newNode = null;
            return false;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetBrowseStateIcons
        //-------------------------------------------------------------------------------------------
        #region GetBrowseStateIcons() method
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the key issued by GetTypeIconGuids is recognized, and the GUIDs are compared by
            // value.
            if (iconGuid == AttributeIconGuid)
            {
                // A one-element array holding the icon from the attributes_display resource; each
                // call builds a new array.
                return new BrowseStateIcon[] {
                    Resources.attributes_display
                    };
            }

            // Any other GUID, Guid.Empty included, is treated as a caller error. It raises
            // ArgumentException naming the iconGuid parameter instead of returning an empty
            // sequence.
            throw new ArgumentException(Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetColumnParameters
        //-------------------------------------------------------------------------------------------
        #region GetColumnParameters() method
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Recognizes only the DataType column that GetAttributeColumns yields. It gives that
            // column a localized title from Resource1 and passes 83 as the second constructor
            // argument.
            if (columnGuid == ColumnGuids.DataType)
                return new BrowseColumnParameters(Resource1.DataTypeColumnTitle, 83);
            // Any other column GUID, Guid.Empty included, gets null parameters.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetColumnsForParent
        //-------------------------------------------------------------------------------------------
        #region GetColumnsForParent() method
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // The is test matches AECategoryBrowseNode and any subclass of it. A null parentNode
            // or any other node type falls through to the empty sequence.
            if (parentNode is AECategoryBrowseNode)
            {
                // Returns a new lazy iterator; none of the code in GetAttributeColumns runs until
                // the caller enumerates it.
                return GetAttributeColumns();
            }
            // Returns an empty sequence rather than null, so callers can enumerate the result
            // without a null check.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetContent
        //-------------------------------------------------------------------------------------------
        #region GetContent() method
        public string GetContent(object node, Guid columnGuid)
        {
            // The as cast yields null both for a null node and for any other node type, so the
            // single check below covers both cases.
            var nativeNode = node as AEAttributeBrowseNode;
            if (nativeNode != null)
            {
                // A node may carry no element. Each branch below returns null in that case instead
                // of dereferencing it.
                var attributeElement = nativeNode.AttributeElement;
                if (attributeElement != null)
                {
                    // Example: asked for the DataType column of an attribute node that has an
                    // element, the method returns that element's DataType as text. Asked for any
                    // other column GUID, it returns null.
                    if (columnGuid == ColumnGuids.DataType)
                    {
                        return attributeElement.DataType.ToString();
                    }
                    return null;
                }
                else
                {
                    // An attribute node without an element gets null for every column, DataType
                    // included.
                    return null;
                }
            }
            // Returned for a null node and for any node that is not an AEAttributeBrowseNode.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetContextMenuItems
        //-------------------------------------------------------------------------------------------
        #region GetContextMenuItems() method
        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            // Attribute nodes offer no context-menu items. The empty sequence lets callers
            // enumerate the result without a null check.
            return Enumerable.Empty<ToolStripItem>();
        }
        #endregion
                                                   
        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetCreateNodeNameHint
        //-------------------------------------------------------------------------------------------
        #region GetCreateNodeNameHint() method
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // No name hint is given for any parent or type, which is consistent with CreateNode
            // declining every creation.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetDefaultBranchFilter
        //-------------------------------------------------------------------------------------------
        #region GetDefaultBranchFilter() method
        public object GetDefaultBranchFilter(object parentNode)
        {
            // No default branch filter is supplied; the parent node is not inspected.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetDefaultLeafFilter
        //-------------------------------------------------------------------------------------------
        #region GetDefaultLeafFilter() method
        public object GetDefaultLeafFilter(object parentNode)
        {
            // No default leaf filter is supplied either, for any parent.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetDisplayName
        //-------------------------------------------------------------------------------------------
        #region GetDisplayName() method
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // The view argument is never read, so every view gets the same label.
            var nativeNode = node as AEAttributeBrowseNode;
            if (nativeNode != null)
            {
                var attributeElement = nativeNode.AttributeElement;
                if (attributeElement != null)
                {
                    // When the node has an element, that element's Description becomes the label.
                    return attributeElement.Description;
                }
                else
                {
                    // Without an element, the label falls back to AttributeId formatted with the
                    // current culture, so the node is still labelled by its id.
                    return nativeNode.AttributeId.ToString(CultureInfo.CurrentCulture);
                }
            }
            // Null for a null node or for any node that is not an attribute node.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetTypeName
        //-------------------------------------------------------------------------------------------
        #region GetTypeName() method
        public string GetTypeName(Type type)
        {
            // The types must match exactly, so a subclass of AEAttributeBrowseNode gets null here.
            // GetTypeIconGuids, by contrast, also accepts subclasses.
            if (type == typeof(AEAttributeBrowseNode))
            {
                return Resource1.AEAttributeNodePresentation_GetTypeName_AEAttributeBrowseNode;
            }

            // Null for every other type, which lets a caller tell that this presentation does not
            // name the type.
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetInfoText
        //-------------------------------------------------------------------------------------------
        #region GetInfoText() method
        public string GetInfoText(object node)
        {
            // Only attribute nodes get info text; any other node, null included, gets null.
            var nativeNode = node as AEAttributeBrowseNode;
            if (nativeNode != null)
            {
                // Formatting is handed to the rich-text builder together with this instance's
                // PresentationScheme, so assigning a new scheme changes every later result.
                return AEAttributeBrowseNodeContent.GetRichText(nativeNode, PresentationScheme);
            }
            return null;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetNodeIconGuids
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
        // AEAttributeNodePresentation.GetTypeColumns
        //-------------------------------------------------------------------------------------------
        #region GetTypeColumns() method
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // The types must match exactly, so only AEAttributeBrowseNode itself lists the
            // DataType column and its subclasses get an empty sequence.
            if (type == typeof(AEAttributeBrowseNode))
            {
                return GetAttributeColumns();
            }
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.GetTypeIconGuids
        //-------------------------------------------------------------------------------------------
        #region GetTypeIconGuids() method
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // IsSameOrSubclassOf accepts AEAttributeBrowseNode and derived types. A derived node
            // type therefore still gets the attribute icon, even though GetTypeName and
            // GetTypeColumns return nothing for it.
            if (type.IsSameOrSubclassOf(typeof(AEAttributeBrowseNode)))
            {
                // Builds a new single-element array on each call, holding the key that
                // GetBrowseStateIcons accepts.
                return new[] { AttributeIconGuid };
            }
            // Unrelated types get no icon GUIDs; if they were passed to GetBrowseStateIcons here,
            // it would throw.
            return Enumerable.Empty<Guid>();
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.ModifyNodeStyle
        //-------------------------------------------------------------------------------------------
        #region ModifyNodeStyle() method
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Leaves nodeStyle untouched and returns false for every node and every state.
            return false;
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.NodeCreated
        //-------------------------------------------------------------------------------------------
        #region NodeCreated() method
        public void NodeCreated(object node)
        {
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.NodeEdited
        //-------------------------------------------------------------------------------------------
        #region NodeEdited() method
        public void NodeEdited(object node)
        {
        }
        #endregion
        
        #endregion

        //-------------------------------------------------------------------------------------------
        // AEAttributeNodePresentation.ObjectInvariant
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
