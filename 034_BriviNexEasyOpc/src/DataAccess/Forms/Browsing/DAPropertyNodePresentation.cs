using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.EasyOpc.Forms.Browsing;

using Resource = BriviNex.EasyOpc.DataAccess.Forms.Resource1;


namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
// ReSharper disable once InconsistentNaming
internal class DAPropertyNodePresentation : INodePresentation
{
    /// <summary>
    /// The constructor sets PresentationScheme, so the non-null invariant in ObjectInvariant holds
    /// from the start.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyNodePresentation()
    {
        this.PresentationScheme = new PresentationScheme();
    }

    /// <summary>
    /// Fixed GUIDs are the only keys that tie columns and icons to this presentation.
    /// GetBrowseStateIcons, GetColumnParameters and GetContent compare against these exact values.
    /// </summary>
    private static readonly Guid PropertyIconGuid = new Guid("{8987A333-F729-41F3-8DE2-80E8D6F93881}");
    private static readonly Guid PropertyIdColumnGuid = new Guid("{78358F04-D33B-4550-992B-51C453B19F15}");
    private static readonly Guid QualifiedNameColumnGuid = new Guid("{68B8B14A-6C36-4A64-888D-35DF841D65F5}");

    /// <summary>
    /// Column order for property rows is Description, property id, qualified name, data type.
    /// </summary>
    [NotNull]
    private static IEnumerable<Guid> GetPropertyColumns()
    {
        ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();
        // GetColumnParameters has no entry for ColumnGuids.Description, so this presentation
        // returns null parameters for that column.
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

    public bool CreateNode(object parentNode, Type type, out object nodeCreated)
    {
        // Creating nodes is not supported. The out value is always null and the result always
        // false.
        nodeCreated = null;
        return false;
    }

    // EditNode
    //

    public bool EditNode(object oldNode, out object newNode)
    {
        // Editing is not supported either, so the out value is always null.
        newNode = null;
        return false;
    }

    // GetBrowseStateIcons
    //

    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        // PropertyIconGuid is the only icon GUID known here.
        if (iconGuid == PropertyIconGuid)
            return new BrowseStateIcon[] { Properties.Resources.Properties };

        // Any other GUID throws instead of returning an empty set.
        throw new ArgumentException(Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
    }

    // GetColumnParameters
    //

    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        // Widths are 95, 120 and 160. Unknown columns, including Description, get null.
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
        // Property columns appear only under DA node browse nodes. Any other parent, including
        // null, gets no columns.
        if (parentNode is IDANodeBrowseNode)
            return GetPropertyColumns();

        return Enumerable.Empty<Guid>();
    }

    // GetContent
    //

    public string GetContent(object node, Guid columnGuid)
    {
        // Returns null for nodes that are not property browse nodes, and for columns not listed
        // below.
        var browseNode = node as IDAPropertyBrowseNode;
        if (browseNode != null)
        {
            // When a PropertyElement is present, its values take precedence over the descriptor's.
            DAPropertyElement propertyElement = browseNode.PropertyElement;
            if (propertyElement != null)
            {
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
                // Without an element, only the property id and qualified name columns come from
                // the descriptor. The data type column stays null.
                DAPropertyDescriptor descriptor = browseNode.PropertyDescriptor;
                if (columnGuid == PropertyIdColumnGuid)
                {
                    // The id is cast to DAPropertyIds only to look up its name.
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
        // Example: an id that prints as "7" with name "Abc" gives "7 Abc". If the name is also
        // "7", only "7" is shown, so the text is not doubled.
        return name.Equals(propertyId.ToString())
            ? name
            : String.Format("{0} {1}", propertyId, name);
    }

    // GetContextMenuItems
    //

    public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(object node)
    {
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

    public string GetDisplayName(object node, BrowseNodesFormViews view)
    {
        // The display name is the element's Description when an element exists, otherwise the
        // descriptor's string form. Any other node gives null.
        var browseNode = node as IDAPropertyBrowseNode;
        if (browseNode != null)
        {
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
        // This is an exact type match. Subclasses of DAPropertyBrowseNode get null here, although
        // GetTypeIconGuids accepts them.
        if (type == typeof(DAPropertyBrowseNode))
            return Resource.DAPropertyNodePresentation_GetTypeName_DAPropertyBrowseNode;
        return null;
    }

    // GetInfoText
    //

    public string GetInfoText(object node)
    {
        var browseNode = node as IDAPropertyBrowseNode;
        // The info text is rendered with the current PresentationScheme, so replacing the scheme
        // changes later info texts.
        if (browseNode != null)
            return IDAPropertyBrowseNodeContent.GetRichText(browseNode, this.PresentationScheme);
        return null;
    }

    // GetNodeIconGuids
    //

    public IEnumerable<Guid?> GetNodeIconGuids(object node)
    {
        return Enumerable.Empty<Guid?>();
    }

    // GetTypeColumns
    //

    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        // This is an exact type match, unlike the subclass check in GetTypeIconGuids.
        if (type == typeof(DAPropertyBrowseNode))
            return GetPropertyColumns();

        return Enumerable.Empty<Guid>();
    }

    // GetTypeIconGuids
    //

    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        // Subclasses of DAPropertyBrowseNode get the property icon as well.
        if (type.IsSameOrSubclassOf(typeof(DAPropertyBrowseNode)))
            return new[] { PropertyIconGuid };

        return Enumerable.Empty<Guid>();
    }

    // ModifyNodeStyle
    //

    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        // Returning false leaves the node style unchanged.
        return false;
    }

    // NodeCreated
    //

    public void NodeCreated(object node)
    {
    }

    // NodeEdited
    //

    public void NodeEdited(object node)
    {
    }

    // Object invariant - the following is necessary for CodeContracts. Do not delete.
    //
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Code Contracts checks this invariant on public members. The setter attribute lists null
        // as an invalid value that throws ArgumentNullException.
        Contract.Invariant(this.PresentationScheme != null);
    }
}
}
