/*
 * Decodes an OPC UA StructureDescription, used for each element of RelaxedDataSetMetaDataType's
 * StructureDataTypes. The data type id and name are read with the relaxed readers. Clone is a
 * shallow MemberwiseClone.
 */
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk;

[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal class RelaxedStructureDescription : Opc.Ua.StructureDescription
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
        // Requesting RelaxedStructureDefinition makes the nested definition decode leniently as
        // well. The result is then cast to the base type.
        this.StructureDefinition = (Opc.Ua.StructureDefinition)decoder.ReadEncodeable("StructureDefinition", typeof(RelaxedStructureDefinition));
        decoder.PopNamespace();
    }
}
