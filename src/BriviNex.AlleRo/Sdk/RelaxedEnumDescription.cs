/*
 * Decodes an OPC UA EnumDescription, using the relaxed node id and qualified name readers from the
 * Extensions namespace in place of the standard ones. The nested EnumDefinition is read as the
 * stock type, and Clone is a shallow MemberwiseClone.
 */
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk;

[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal class RelaxedEnumDescription : Opc.Ua.EnumDescription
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
        // Only these two fields use the relaxed extension readers. The field order still follows
        // the standard encoding.
        this.DataTypeId = decoder.ReadRelaxedNodeId("DataTypeId");
        this.Name = decoder.ReadRelaxedQualifiedName("Name");
        this.EnumDefinition = (Opc.Ua.EnumDefinition)decoder.ReadEncodeable("EnumDefinition", typeof(Opc.Ua.EnumDefinition));
        this.BuiltInType = decoder.ReadByte("BuiltInType");
        decoder.PopNamespace();
    }
}
