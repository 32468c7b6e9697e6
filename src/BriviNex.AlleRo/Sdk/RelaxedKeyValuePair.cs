/*
 * Decodes an OPC UA KeyValuePair through the relaxed qualified name and variant readers. Clone is
 * a shallow MemberwiseClone.
 */
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk;

[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal class RelaxedKeyValuePair : Opc.Ua.KeyValuePair
{
    /// <inheritdoc/>
    public override object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <inheritdoc/>
    public override void Decode([JetBrains.Annotations.NotNull] Opc.Ua.IDecoder decoder)
    {
        // PushNamespace and PopNamespace must stay paired, so the caller's decoder namespace is
        // restored after this pair is read.
        decoder.PushNamespace(Opc.Ua.Namespaces.OpcUaXsd);
        this.Key = decoder.ReadRelaxedQualifiedName("Key");
        this.Value = decoder.ReadRelaxedVariant("Value", false);
        decoder.PopNamespace();
    }
}
