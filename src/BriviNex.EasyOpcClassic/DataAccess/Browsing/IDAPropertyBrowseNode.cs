using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.Browsing;

/// <summary>
/// Contract for property browse results. PropertyElement may be null; the three descriptors may
/// not.
/// </summary>
[ContractClass(typeof(IDAPropertyBrowseNodeContract))]
[ComVisible(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
public interface IDAPropertyBrowseNode
{
    /// <summary>
    /// Gets the OPC-DA node descriptor.
    /// </summary>
    [Description("Gets the OPC-DA node descriptor.")]
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    DANodeDescriptor NodeDescriptor { get; }

    /// <summary>
    /// Gets the OPC server descriptor.
    /// </summary>
    [Description("Gets the OPC server descriptor.")]
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    ServerDescriptor ServerDescriptor { get; }

    /// <summary>
    /// Gets the OPC-DA property descriptor.
    /// </summary>
    [Description("Gets the OPC-DA property descriptor.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    DAPropertyDescriptor PropertyDescriptor { get; }

    /// <summary>
    /// Gets information about the OPC-DA property.
    /// </summary>
    [Description("Gets the information about the OPC-DA property.")]
    DAPropertyElement? PropertyElement { get; }
}
