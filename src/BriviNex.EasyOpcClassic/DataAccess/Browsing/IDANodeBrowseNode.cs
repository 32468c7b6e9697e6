using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.Browsing;

/// <summary>
/// Contract for node browse results. NodeElement may be null; the node and server descriptors may
/// not.
/// </summary>
[ContractClass(typeof(IDANodeBrowseNodeContract))]
[ComVisible(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
public interface IDANodeBrowseNode
{
    /// <summary>
    /// Gets the OPC-DA node descriptor.
    /// </summary>
    [Description("Gets the OPC-DA node descriptor.")]
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    DANodeDescriptor NodeDescriptor { get; }

    /// <summary>
    /// Gets information about the OPC-DA node.
    /// </summary>
    [Description("Gets the information about the OPC-DA node.")]
    DANodeElement? NodeElement { get; }

    /// <summary>
    /// Gets the OPC server descriptor.
    /// </summary>
    [Description("Gets the OPC server descriptor.")]
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    ServerDescriptor ServerDescriptor { get; }
}
