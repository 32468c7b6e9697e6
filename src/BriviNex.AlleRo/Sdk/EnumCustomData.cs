/*
 * Holds an OPC UA enumeration value as an integer, along with the type metadata kept by
 * CustomData. Clone calls the copy constructor: the base copies the type id and namespace table,
 * and the int is copied directly because it is a value type.
 */
namespace BriviNex.EasyOpc.UA.Sdk;

[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
internal sealed class EnumCustomData : CustomData
{
    /// <summary>
    /// typeId and namespaceTable go through Check.PassThroughNonNull before the base stores them.
    /// The schema header may be null.
    /// </summary>
    public EnumCustomData(
        [JetBrains.Annotations.NotNull] Opc.Ua.ExpandedNodeId typeId,
        [JetBrains.Annotations.CanBeNull] Opc.Ua.DataTypeSchemaHeader dataTypeSchemaHeader,
        [JetBrains.Annotations.NotNull] Opc.Ua.NamespaceTable namespaceTable,
        int value
        )
        : base(
            BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(typeId, nameof(typeId)),
            dataTypeSchemaHeader,
            BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(namespaceTable, nameof(namespaceTable))
            )
    {
        this.Value = value;
    }

    public EnumCustomData(
        [JetBrains.Annotations.NotNull] EnumCustomData enumCustomData
        )
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(enumCustomData, nameof(enumCustomData)))
    {
        this.Value = enumCustomData.Value;
    }

    public int Value { get; }

    public override object Clone()
    {
        return new EnumCustomData(this);
    }
}
