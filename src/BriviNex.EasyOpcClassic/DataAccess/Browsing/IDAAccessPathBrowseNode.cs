using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess.Browsing;

/// <summary>
/// Contract for access-path browse results. The contract class below requires all three getters to
/// return non-null values.
/// </summary>
[ContractClass(typeof(IDAAccessPathBrowseNodeContract))]
[ComVisible(false)]
public interface IDAAccessPathBrowseNode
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
    /// Gets the access path.
    /// </summary>
    [Description("Gets the access path.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    string AccessPath { get; }
}
