/*
 * Decodes an OPC UA SimpleTypeDescription in standard field order. Both node ids are read through
 * the relaxed node id reader and the name through the relaxed qualified name reader. Clone is a
 * shallow MemberwiseClone.
 */
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk;

[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal class RelaxedSimpleTypeDescription : Opc.Ua.SimpleTypeDescription
{
    /// <inheritdoc/>
    public override object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <inheritdoc/>
    public override void Decode([JetBrains.Annotations.NotNull] Opc.Ua.IDecoder decoder)
    {
        decoder.PushNamespace(Opc.Ua.Namespaces.OpcUaXsd);
        this.DataTypeId = decoder.ReadRelaxedNodeId("DataTypeId");
        this.Name = decoder.ReadRelaxedQualifiedName("Name");
        this.BaseDataType = decoder.ReadRelaxedNodeId("BaseDataType");
        // BuiltInType is a plain byte read with the standard decoder.
        this.BuiltInType = decoder.ReadByte("BuiltInType");
        decoder.PopNamespace();
    }
}
