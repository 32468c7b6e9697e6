/*
 * Supplies how OPC Data Access property nodes appear in the browse tree: their columns, column
 * titles, cell text, display names, info text and icon. Column and icon GUIDs handed out by
 * GetTypeColumns, GetColumnsForParent and GetTypeIconGuids come back into GetColumnParameters,
 * GetContent, GetBrowseStateIcons and GetIconGuidLegend. Cell and name text comes from a node's
 * property element when it has one, and otherwise from its property descriptor. Creating, editing,
 * context menus, filters, data objects and style changes are all declined with false, null or an
 * empty sequence. The only state is PresentationScheme, which GetInfoText passes on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.EasyOpc.Forms.Browsing;
using System.Drawing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using ColumnGuids = BriviNex.EasyOpc.Forms.Browsing.ColumnGuids;

using Resource = BriviNex.EasyOpc.DataAccess.Forms.Browsing.Resource1;


namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
// ReSharper disable once InconsistentNaming
internal class DAPropertyNodePresentation : INodePresentation
{
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyNodePresentation()
    {
        // PresentationScheme is set here so that the non-null invariant checked in ObjectInvariant
        // holds from construction onward.
        this.PresentationScheme = new PresentationScheme();
    }

    /// <summary>
    /// These fixed GUIDs tie this presentation's icon and its two own columns together across the
    /// methods below; the description and data type columns use the shared ColumnGuids instead.
    /// </summary>
    private static readonly Guid PropertyIconGuid = new Guid("{8987A333-F729-41F3-8DE2-80E8D6F93881}");
    private static readonly Guid PropertyIdColumnGuid = new Guid("{78358F04-D33B-4550-992B-51C453B19F15}");
    private static readonly Guid QualifiedNameColumnGuid = new Guid("{68B8B14A-6C36-4A64-888D-35DF841D65F5}");

    [NotNull]
    private static IEnumerable<Guid> GetPropertyColumns()
    {
        ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();
        // The order of this array is the order of the property columns: description, property id,
        // qualified name, data type. GetColumnsForParent and GetTypeColumns both return it.
        return new[]
        {
            ColumnGuids.Description,
            PropertyIdColumnGuid,
            QualifiedNameColumnGuid,
            ColumnGuids.DataType,
        };
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public PresentationScheme PresentationScheme { get; set; }

    // NodeCreate
    //

    public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
    {
        // Node creation is declined, so both outputs get neutral values and the method returns
        // false.
        shouldAutoExpand = false;
        nodeCreated = null;
        return false;
    }

    // EditNode
    //

    public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
    {
        var oldNode = oldNodePath.LastOrDefault();
        newNode = null;
        return false;
    }

    // GetBrowseStateIcons
    //

    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        // Only the property icon is known; any other GUID throws ArgumentException instead of
        // returning an empty sequence.
        if (iconGuid == PropertyIconGuid)
            return new BrowseStateIcon[] { Properties.Resources.Properties };

        throw new ArgumentException(Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
    }

    // GetColumnParameters
    //

    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        // Each known column gets a resource title and a fixed number (95, 120 or 160); any other
        // GUID, including ColumnGuids.Description, gets null.
        if (columnGuid == ColumnGuids.DataType)
            return new BrowseColumnParameters(Resource.DataTypeColumnTitle, 95);
        if (columnGuid == PropertyIdColumnGuid)
            return new BrowseColumnParameters(Resource.PropertyIdColumnTitle, 120);
        if (columnGuid == QualifiedNameColumnGuid)
            return new BrowseColumnParameters(Resource.QualifiedNameColumnTitle, 160);

        return null;
    }

    // GetColumnsForParent
    //

    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        // Property columns are offered only beneath a DA node browse node; every other parent,
        // null included, gets no columns.
        if (parentNode is IDANodeBrowseNode)
            return GetPropertyColumns();

        return Enumerable.Empty<Guid>();
    }

    // GetContent
    //

    public string GetContent(object node, Guid columnGuid)
    {
        // Any node that is not a property browse node yields null for every column.
        var browseNode = node as IDAPropertyBrowseNode;
        if (browseNode != null)
        {
            DAPropertyElement propertyElement = browseNode.PropertyElement;
            if (propertyElement != null)
            {
                // With a property element, the data type, id and qualified name columns all come
                // from that element.
                if (columnGuid == ColumnGuids.DataType)
                    return propertyElement.DataType.ToString();
                if (columnGuid == PropertyIdColumnGuid)
                    return GetPropertyIdColumnContent(propertyElement.PropertyId, propertyElement.Name);
                if (columnGuid == QualifiedNameColumnGuid)
                    return propertyElement.QualifiedName.ToString();
                return null;
            }
            else
            {
                // Without an element only the descriptor is at hand, so the name is looked up from
                // its property id through the DAPropertyIds cast, and the data type column yields
                // null.
                DAPropertyDescriptor descriptor = browseNode.PropertyDescriptor;
                if (columnGuid == PropertyIdColumnGuid)
                {
                    string name = DAPropertyId.GetName((DAPropertyIds)descriptor.PropertyId);
                    return GetPropertyIdColumnContent(descriptor.PropertyId, name);
                }
                if (columnGuid == QualifiedNameColumnGuid)
                    return descriptor.QualifiedName.ToString();
                return null;
            }
        }
        return null;
    }

    [NotNull]
    private static string GetPropertyIdColumnContent([NotNull] DAPropertyId propertyId, [NotNull] string name)
    {
        ContractUtils.RequiresNotNull(propertyId, "propertyId");
        ContractUtils.RequiresNotNull(name, "name");

        ContractUtils.EnsuresNotNullResult<string>();
        // The id and name are joined with a space unless the name already equals the id's text
        // form, which avoids a repeat; for example, if the id's ToString gives "X" and the name is
        // "Y" the result is "X Y", but a name of "X" gives just "X".
        return name.Equals(propertyId.ToString())
            ? name
            : String.Format("{0} {1}", propertyId, name);
    }

    // GetContextMenuItems
    //

    public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
    {
        var node = nodePath.LastOrDefault();
        return Enumerable.Empty<System.Windows.Forms.ToolStripItem>();
    }

    // GetCreateNodeNameHint
    //

    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        return null;
    }

    // GetDefaultBranchFilter
    //

    public object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    // GetDefaultLeafFilter
    //

    public object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    // GetDisplayName
    //

    public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
    {
        // The node shown is the last in the path; an empty path gives null, and the method then
        // returns null.
        var node = nodePath.LastOrDefault();
        var browseNode = node as IDAPropertyBrowseNode;
        if (browseNode != null)
        {
            // The element's Description is preferred as the display name; without an element the
            // descriptor's string form is used.
            DAPropertyElement propertyElement = browseNode.PropertyElement;
            if (propertyElement != null)
                return propertyElement.Description;
            return browseNode.PropertyDescriptor.ToString();
        }
        return null;
    }

    // GetTypeName
    //

    public string GetTypeName(Type type)
    {
        // This matches the exact type only, whereas GetTypeIconGuids also accepts subclasses.
        if (type == typeof(DAPropertyBrowseNode))
            return Resource.DAPropertyNodePresentation_GetTypeName_DAPropertyBrowseNode;
        return null;
    }

    // GetInfoText
    //

    public string GetInfoText(object node)
    {
        var browseNode = node as IDAPropertyBrowseNode;
        // The info text is built from the node and the current PresentationScheme, so changing the
        // scheme changes this text.
        if (browseNode != null)
            return IDAPropertyBrowseNodeContent.GetRichText(browseNode, this.PresentationScheme);
        return null;
    }

    // GetNodeIconGuids
    //

    public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
    {
        return Enumerable.Empty<Guid?>();
    }

    // GetTypeColumns
    //

    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        // As in GetTypeName, only the exact DAPropertyBrowseNode type gets the property columns.
        if (type == typeof(DAPropertyBrowseNode))
            return GetPropertyColumns();

        return Enumerable.Empty<Guid>();
    }

    // GetTypeIconGuids
    //

    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        // Subclasses of DAPropertyBrowseNode also receive the property icon.
        if (type.IsSameOrSubclassOf(typeof(DAPropertyBrowseNode)))
            return new[] { PropertyIconGuid };

        return Enumerable.Empty<Guid>();
    }

    // ModifyNodeStyle
    //

    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        return false;
    }

    // NodeCreated
    //


    /// <summary>
    /// No data object is produced for these nodes.
    /// </summary>
    public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out System.Windows.Forms.IDataObject dataObject)
    {
        dataObject = null;
        return false;
    }

    /// <summary>
    /// Gives the legend of the icons this presentation hands out; other GUIDs have none.
    /// </summary>
    public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
    {
        string displayNameArg = null;
        // Only PropertyIconGuid has a legend, with category "OPC Data Access", display name
        // "Property" and an empty description; for any other GUID all three outputs are null and
        // the result is false.
        if (iconGuid == PropertyIconGuid)
            displayNameArg = "Property";
        if (displayNameArg != null)
        {
            category = "OPC Data Access";
            displayName = displayNameArg;
            description = "";
            return true;
        }
        category = null;
        displayName = null;
        description = null;
        return false;
    }

    /// <summary>
    /// These nodes are not edited as text.
    /// </summary>
    public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
    {
        return false;
    }

    /// <summary>
    /// These nodes are not expanded automatically.
    /// </summary>
    public bool ShouldAutoExpand(IEnumerable<object> nodePath)
    {
        return false;
    }

    public void NodeCreated(object node)
    {
    }

    // NodeEdited
    //

    public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
    {
    }

    // Object invariant - the following is necessary for CodeContracts. Do not delete.
    //
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The invariant restates that PresentationScheme must never be null, which the property's
        // setter attributes also declare.
        Contract.Invariant(this.PresentationScheme != null);
    }
}
}
