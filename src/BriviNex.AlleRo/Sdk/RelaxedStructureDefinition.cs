/*
 * Decodes an OPC UA StructureDefinition, using the relaxed node id reader for the default encoding
 * id and the base data type id. RelaxedStructureDescription requests this type when it decodes its
 * nested definition. Clone is a shallow MemberwiseClone.
 */
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk;

[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal class RelaxedStructureDefinition : Opc.Ua.StructureDefinition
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
        this.DefaultEncodingId = decoder.ReadRelaxedNodeId("DefaultEncodingId");
        this.BaseDataType = decoder.ReadRelaxedNodeId("BaseDataType");
        this.StructureType = (Opc.Ua.StructureType)decoder.ReadEnumerated("StructureType", typeof(Opc.Ua.StructureType));
        // The fields are decoded as the stock StructureField type, not as a Relaxed subclass.
        this.Fields = (Opc.Ua.StructureFieldCollection)decoder.ReadEncodeableArray("Fields", typeof(Opc.Ua.StructureField));
        decoder.PopNamespace();
    }
}
