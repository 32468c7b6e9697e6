using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk;

/// <summary>
/// BriviNex.EasyOpc.UA.Sdk.StructureCustomData.
/// </summary>
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
internal sealed class StructureCustomData : CustomData, Opc.Ua.IEncodeable, System.IFormattable
{
    public StructureCustomData(
        [JetBrains.Annotations.NotNull] Opc.Ua.ExpandedNodeId typeId,
        [JetBrains.Annotations.CanBeNull] Opc.Ua.DataTypeSchemaHeader dataTypeSchemaHeader,
        [JetBrains.Annotations.NotNull] Opc.Ua.NamespaceTable namespaceTable,
        [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemCanBeNull] System.Collections.Generic.Dictionary<string, CustomData> fieldDictionary
        )
        : base(
            BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(typeId, nameof(typeId)),
            dataTypeSchemaHeader,
            BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(namespaceTable, nameof(namespaceTable))
            )
    {
        this.FieldDictionary = fieldDictionary;
    }

    public StructureCustomData(
        [JetBrains.Annotations.NotNull] StructureCustomData structureCustomData
        )
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(structureCustomData, nameof(structureCustomData)))
    {
        // Each field value is cloned in turn and null field values stay null, so the copy shares
        // no CustomData with the source.
        this.FieldDictionary = structureCustomData.FieldDictionary.Select(pair => new System.Collections.Generic.KeyValuePair<string, CustomData>(pair.Key, pair.Value?.TypedClone())).ToDictionary(pair => pair.Key, pair => pair.Value);
    }

    [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemCanBeNull]
    public System.Collections.Generic.Dictionary<string, CustomData> FieldDictionary { get; }

    [JetBrains.Annotations.MustUseReturnValue]
    public override string ToString()
    {
        // Both ToString overloads lead to the format-provider version, so output is defined in one
        // place.
        return this.ToString(format: null, formatProvider: null);
    }

    [JetBrains.Annotations.NotNull]
    public string ToString([JetBrains.Annotations.CanBeNull] string format)
    {
        return this.ToString(format, formatProvider: null);
    }

    #region Implementation of Opc.Ua.IEncodeable

    //
    // Note: Implementation of Opc.Ua.IEncodeable is a bit of a pain, but we have decided that we want
    // the StructureCustomData class to fit the style in terms of expected nice behavior of other custom data
    // classes (ArrayCustomData, SimpleCustomData, etc.), with the exception of (de)serialization, which is by
    // definition not supported (is impossible) for structures.
    //
    // Implementing the IEncodable is also on the road toward behaving more like a real extension object,
    // with support of ValueToString() in the library, etc., which would not be possible if not
    // for the interface implementation.

    /// <inheritdoc/>
    [JetBrains.Annotations.CanBeNull]
    public Opc.Ua.ExpandedNodeId BinaryEncodingId => null;

    /// <inheritdoc/>
    [JetBrains.Annotations.CanBeNull]
    public Opc.Ua.ExpandedNodeId XmlEncodingId => null;

    #endregion // Implementation of Opc.Ua.IEncodeable

    #region Implementation of System.ICloneable

    /// <inheritdoc/>
    public override object Clone()
    {
        return new StructureCustomData(this);
    }

    #endregion // Implementation of System.ICloneable

    #region Implementation of Opc.Ua.IEncodeable

    /// <inheritdoc/>
    public void Encode([JetBrains.Annotations.NotNull] Opc.Ua.IEncoder encoder)
    {
        // Structures built here carry no encoding ids, so both binary encoding and decoding always
        // throw NotSupportedException.
        throw new System.NotSupportedException().SetErrorId("BriviNex.{7A4B7D8F}");
    }

    /// <inheritdoc/>
    public void Decode([JetBrains.Annotations.NotNull] Opc.Ua.IDecoder decoder)
    {
        throw new System.NotSupportedException().SetErrorId("BriviNex.{033FB3BC}");
    }

    /// <inheritdoc/>
    public bool IsEqual([JetBrains.Annotations.NotNull] Opc.Ua.IEncodeable encodeable)
    {
        // Equality needs the same type id and equal field contents; the schema header and
        // namespace table are ignored.
        if (encodeable is not StructureCustomData other)
            return false;

        if (!object.Equals(this.TypeId, other.TypeId))
            return false;

        // The field dictionaries are compared by content, which relies on CustomData equality for
        // the field values.
        if (!this.FieldDictionary.ContentEquals(other.FieldDictionary))
            return false;

        return true;
    }

    #endregion // Implementation of Opc.Ua.IEncodeable

    [JetBrains.Annotations.NotNull]
    #pragma warning disable CA1062 // In method 'ToString', validate parameter 'formatProvider' is non-null before using it
    public string ToString([JetBrains.Annotations.CanBeNull] string format, [JetBrains.Annotations.CanBeNull] System.IFormatProvider formatProvider)
    #pragma warning restore CA1062
    {
        // Fields are written in dense array form.
        var contentString = this.FieldDictionary.ToString(formatProvider, BriviNex.BaseLib.Internal.ArrayFormattingParameters.Dense);
        var typeId = this.TypeId;
        // A type id given only by namespace index is shown with its URI so the text stays
        // meaningful without the table.
        if (string.IsNullOrEmpty(typeId.NamespaceUri))
        {
            var namespaceUri = this.NamespaceTable.GetString(typeId.NamespaceIndex);
            // The standard OPC UA namespace, and an index that the table does not resolve, leave
            // the id unchanged.
            if (!string.IsNullOrEmpty(namespaceUri) && namespaceUri != Opc.Ua.Namespaces.OpcUa)
            {
                typeId = new Opc.Ua.ExpandedNodeId(this.TypeId.Identifier, this.TypeId.NamespaceIndex, namespaceUri, this.TypeId.ServerIndex);
            }
        }
        // A null type id prints only the field contents; otherwise the output is the type id, a
        // space and the contents.
        return typeId.IsNull ? contentString : $"{typeId} {contentString}";
    }
}
