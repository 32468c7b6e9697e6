/*
 * Decodes one OPC UA FieldMetaData entry of a data set, reading the standard fields in order. It
 * uses the relaxed node id reader for DataType and decodes each property as a RelaxedKeyValuePair.
 * Clone is a shallow MemberwiseClone.
 */
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk;

[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal class RelaxedFieldMetaData : Opc.Ua.FieldMetaData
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
        this.Name = decoder.ReadString("Name");
        this.Description = decoder.ReadLocalizedText("Description");
        this.FieldFlags = decoder.ReadUInt16("FieldFlags");
        this.BuiltInType = decoder.ReadByte("BuiltInType");
        // DataType is the only field here read through the relaxed node id reader. The names,
        // flags, ranks and dimensions use the standard decoder methods.
        this.DataType = decoder.ReadRelaxedNodeId("DataType");
        this.ValueRank = decoder.ReadInt32("ValueRank");
        this.ArrayDimensions = decoder.ReadUInt32Array("ArrayDimensions");
        this.MaxStringLength = decoder.ReadUInt32("MaxStringLength");
        this.DataSetFieldId = decoder.ReadGuid("DataSetFieldId");
        // Each property is decoded as a RelaxedKeyValuePair, so its key and variant also go
        // through the relaxed readers.
        this.Properties = (Opc.Ua.KeyValuePairCollection)decoder.ReadEncodeableArray("Properties", typeof(RelaxedKeyValuePair));
        decoder.PopNamespace();
    }
}
