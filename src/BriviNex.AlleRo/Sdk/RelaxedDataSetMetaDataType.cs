/*
 * Decodes an OPC UA DataSetMetaDataType in the standard field order. For the nested structure,
 * enum, simple type and field descriptions it substitutes the Relaxed subclasses, so their lenient
 * Decode overrides run. Clone is a shallow MemberwiseClone, so a copy shares its nested
 * collections with the source.
 */
namespace BriviNex.EasyOpc.UA.Sdk;

[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal class RelaxedDataSetMetaDataType : Opc.Ua.DataSetMetaDataType
{
    /// <inheritdoc/>
    public override object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <inheritdoc/>
    public override void Decode([JetBrains.Annotations.NotNull] Opc.Ua.IDecoder decoder)
    {
        // The fields are read under the pushed OPC UA XSD namespace and in this exact sequence,
        // which a sequential binary stream needs. PopNamespace at the end restores the decoder's
        // previous namespace.
        decoder.PushNamespace(Opc.Ua.Namespaces.OpcUaXsd);
        this.Namespaces = decoder.ReadStringArray("Namespaces");
        // Passing typeof(RelaxedStructureDescription) makes the decoder build that subclass for
        // each element. The result is then converted to the standard collection type.
        this.StructureDataTypes = (Opc.Ua.StructureDescriptionCollection)decoder.ReadEncodeableArray("StructureDataTypes", typeof(RelaxedStructureDescription));
        this.EnumDataTypes = (Opc.Ua.EnumDescriptionCollection)decoder.ReadEncodeableArray("EnumDataTypes", typeof(RelaxedEnumDescription));
        this.SimpleDataTypes = (Opc.Ua.SimpleTypeDescriptionCollection)decoder.ReadEncodeableArray("SimpleDataTypes", typeof(RelaxedSimpleTypeDescription));
        this.Name = decoder.ReadString("Name");
        this.Description = decoder.ReadLocalizedText("Description");
        this.Fields = (Opc.Ua.FieldMetaDataCollection)decoder.ReadEncodeableArray("Fields", typeof(RelaxedFieldMetaData));
        this.DataSetClassId = decoder.ReadGuid("DataSetClassId");
        this.ConfigurationVersion = (Opc.Ua.ConfigurationVersionDataType)decoder.ReadEncodeable("ConfigurationVersion", typeof(Opc.Ua.ConfigurationVersionDataType));
        decoder.PopNamespace();
    }
}
