/*
 * Holds an OPC UA array value together with the type id, optional schema header and namespace
 * table kept by the CustomData base. Clone calls the copy constructor: the base copies the type id
 * and namespace table, and the array is passed through TypedClone instead of copying its
 * reference.
 */
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk;

/// <summary>
/// ArrayCustomData.
/// </summary>
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
internal sealed class ArrayCustomData : CustomData
{
    /// <summary>
    /// typeId and namespaceTable go through Check.PassThroughNonNull before reaching the base
    /// constructor. The schema header may be null, and the array is stored as given.
    /// </summary>
    public ArrayCustomData([JetBrains.Annotations.NotNull] Opc.Ua.ExpandedNodeId typeId, [JetBrains.Annotations.CanBeNull] Opc.Ua.DataTypeSchemaHeader dataTypeSchemaHeader, [JetBrains.Annotations.NotNull] Opc.Ua.NamespaceTable namespaceTable, [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemCanBeNull] System.Array array)
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(typeId, nameof(typeId)), dataTypeSchemaHeader, BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(namespaceTable, nameof(namespaceTable)))
    {
        this.Array = array;
    }

    public ArrayCustomData([JetBrains.Annotations.NotNull] ArrayCustomData arrayCustomData)
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(arrayCustomData, nameof(arrayCustomData)))
    {
        // By this point the base constructor has copied the type id and namespace table. The
        // TypedClone result is cast back to System.Array.
        this.Array = (System.Array)arrayCustomData.Array.TypedClone();
    }

    [JetBrains.Annotations.ItemCanBeNull]
    [JetBrains.Annotations.NotNull]
    public System.Array Array { get; }

    public override object Clone()
    {
        return new ArrayCustomData(this);
    }
}
