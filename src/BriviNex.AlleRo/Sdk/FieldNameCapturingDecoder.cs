/*
 * Wraps an IDecoder and forwards its members to it, recording for most reads the field name passed
 * in and, when a stream was supplied, that stream's position. Each capturing Read method first
 * calls FieldNameAndPositionCapture and then delegates with the same arguments, so LastFieldName
 * and LastFieldPosition describe the read in progress or the latest one started. Because the
 * capture comes before the inner call, a read that throws leaves both properties pointing at the
 * field it was reading. ReadSwitchField, ReadEncodingMask, DecodeMessage and the namespace and
 * mapping-table members delegate without capturing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk;

/// <summary>
/// Holds no state beyond the two captured values and the two references it was built with; the
/// inner decoder does all the decoding, and subclasses change the capture step by overriding
/// FieldNameAndPositionCapture.
/// </summary>
internal class FieldNameCapturingDecoder : IDecoder
{
    /// <summary>
    /// Target of every forwarded call, and the only object Dispose passes on to, so disposing the
    /// wrapper disposes the inner decoder too.
    /// </summary>
    [NotNull]
    private readonly IDecoder _innerDecoder;

    /// <summary>
    /// Used only to sample a position before each capturing read; when null, every capture sets
    /// LastFieldPosition to -1.
    /// </summary>
    [CanBeNull]
    private readonly Stream _underlyingStream;

    /// <summary>
    /// Starts at -1 before any read, and any capture made without a stream sets it back to -1, so
    /// -1 means no position was taken.
    /// </summary>
    public long LastFieldPosition { get; private set; } = -1L;

    /// <summary>
    /// Stores both references without checks; the stream is only queried for its position here and
    /// is never read, closed or disposed by this class.
    /// </summary>
    public FieldNameCapturingDecoder([NotNull] IDecoder innerDecoder, [CanBeNull] Stream underlyingStream)
    {
        _innerDecoder = innerDecoder;
        _underlyingStream = underlyingStream;
    }

    /// <summary>
    /// Null until the first capturing read, and null again after any capturing read whose fieldName
    /// was null, because the capture assigns the argument unchanged.
    /// </summary>
    [CanBeNull]
    public string LastFieldName { get; private set; }

    /// <summary>
    /// Leaves _underlyingStream alone, and LastFieldName and LastFieldPosition keep their values,
    /// so they can still be inspected after disposal.
    /// </summary>
    public void Dispose()
    {
        _innerDecoder.Dispose();
    }

    [CanBeNull]
    [ItemCanBeNull]
    public Array ReadArray(
        [CanBeNull] string fieldName,
        int valueRank,
        BuiltInType builtInType,
        [CanBeNull] Type systemType = null,
        [CanBeNull] ExpandedNodeId encodeableTypeId = null)
    {
        // For an array, only the array field's own name is recorded; valueRank, builtInType and
        // the type arguments go straight to the inner decoder.
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadArray(fieldName, valueRank, builtInType, systemType, encodeableTypeId);
    }

    public uint ReadSwitchField(
        [CanBeNull] [ItemNotNull] IList<string> switches,
        [CanBeNull] out string fieldName)
    {
        // No capture happens here: the switch name comes back through the out parameter from the
        // inner decoder, and LastFieldName and LastFieldPosition keep the values from the previous
        // capturing read.
        return _innerDecoder.ReadSwitchField(Check.PassThroughNullOrAllNonNull(switches, nameof(switches)),
            out fieldName);
    }

    public uint ReadEncodingMask(
        [CanBeNull] [ItemNotNull] IList<string> masks)
    {
        // Like ReadSwitchField, this leaves the captured name and position unchanged; only the
        // masks list is passed through the Check helper before delegating.
        return _innerDecoder.ReadEncodingMask(Check.PassThroughNullOrAllNonNull(masks, nameof(masks)));
    }

    public EncodingType EncodingType => _innerDecoder.EncodingType;

    [NotNull]
    public IServiceMessageContext Context => _innerDecoder.Context;

    public void Close()
    {
        throw new NotImplementedException().SetErrorId("BriviNex.{8C4AB059}");
    }

    public void SetMappingTables(
        [CanBeNull] NamespaceTable namespaceUris,
        [CanBeNull] StringTable serverUris)
    {
        // The tables are handed to the inner decoder, which performs every read this wrapper
        // forwards, so they affect all later reads made through the wrapper.
        _innerDecoder.SetMappingTables(namespaceUris, serverUris);
    }

    [CanBeNull]
    public IEncodeable DecodeMessage(
        [CanBeNull] Type expectedType)
    {
        // Delegated without a capture, so this call itself does not change LastFieldName or
        // LastFieldPosition.
        return _innerDecoder.DecodeMessage(expectedType);
    }

    public void PushNamespace(
        [NotNull] string namespaceUri)
    {
        _innerDecoder.PushNamespace(namespaceUri);
    }

    public void PopNamespace()
    {
        // Forwarded directly; namespace pushes and pops are not recorded in the captured state.
        _innerDecoder.PopNamespace();
    }

    public bool ReadBoolean(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        // For example, ReadBoolean("Enabled") on a wrapper built with a stream sets LastFieldName
        // to "Enabled" and LastFieldPosition to the position sampled from that stream, both before
        // the inner decoder reads the value.
        return _innerDecoder.ReadBoolean(fieldName);
    }

    public sbyte ReadSByte(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadSByte(fieldName);
    }

    public byte ReadByte(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadByte(fieldName);
    }

    public short ReadInt16(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadInt16(fieldName);
    }

    public ushort ReadUInt16(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadUInt16(fieldName);
    }

    public int ReadInt32(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadInt32(fieldName);
    }

    public uint ReadUInt32(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadUInt32(fieldName);
    }

    public long ReadInt64(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadInt64(fieldName);
    }

    public ulong ReadUInt64(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadUInt64(fieldName);
    }

    public float ReadFloat(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadFloat(fieldName);
    }

    public double ReadDouble(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadDouble(fieldName);
    }

    public string ReadString(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        // A null fieldName is accepted: it is stored as LastFieldName and passed unchanged to the
        // inner decoder.
        return _innerDecoder.ReadString(fieldName);
    }

    public DateTime ReadDateTime(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadDateTime(fieldName);
    }

    public Uuid ReadGuid(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadGuid(fieldName);
    }

    public byte[] ReadByteString(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadByteString(fieldName);
    }

    public System.Xml.XmlElement ReadXmlElement(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadXmlElement(fieldName);
    }

    public NodeId ReadNodeId(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadNodeId(fieldName);
    }

    public ExpandedNodeId ReadExpandedNodeId(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadExpandedNodeId(fieldName);
    }

    public StatusCode ReadStatusCode(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadStatusCode(fieldName);
    }

    public DiagnosticInfo ReadDiagnosticInfo(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadDiagnosticInfo(fieldName);
    }

    public QualifiedName ReadQualifiedName(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadQualifiedName(fieldName);
    }

    public LocalizedText ReadLocalizedText(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadLocalizedText(fieldName);
    }

    public Variant ReadVariant(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadVariant(fieldName);
    }

    public DataValue ReadDataValue(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadDataValue(fieldName);
    }

    [CanBeNull]
    public ExtensionObject ReadExtensionObject(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadExtensionObject(fieldName);
    }

    [CanBeNull]
    public IEncodeable ReadEncodeable(
        [CanBeNull] string fieldName,
        [NotNull] Type systemType,
        [CanBeNull] ExpandedNodeId encodeableTypeId = null)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        // Only this call's field name is recorded; systemType and encodeableTypeId go directly to
        // the inner decoder.
        return _innerDecoder.ReadEncodeable(fieldName, systemType, encodeableTypeId);
    }

    public Enum ReadEnumerated(
        [CanBeNull] string fieldName,
        Type enumType)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadEnumerated(fieldName, enumType);
    }

    public BooleanCollection ReadBooleanArray(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadBooleanArray(fieldName);
    }

    public SByteCollection ReadSByteArray(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadSByteArray(fieldName);
    }

    public ByteCollection ReadByteArray(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadByteArray(fieldName);
    }

    public Int16Collection ReadInt16Array(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadInt16Array(fieldName);
    }

    public UInt16Collection ReadUInt16Array(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadUInt16Array(fieldName);
    }

    /// <summary>
    /// From here on the fieldName parameters carry no nullability attribute, but each is handled
    /// the same way: recorded by the capture and passed unchanged to the inner decoder.
    /// </summary>
    public Int32Collection ReadInt32Array(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadInt32Array(fieldName);
    }

    public UInt32Collection ReadUInt32Array(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadUInt32Array(fieldName);
    }

    public Int64Collection ReadInt64Array(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadInt64Array(fieldName);
    }

    public UInt64Collection ReadUInt64Array(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadUInt64Array(fieldName);
    }

    public FloatCollection ReadFloatArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadFloatArray(fieldName);
    }

    public DoubleCollection ReadDoubleArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadDoubleArray(fieldName);
    }

    public StringCollection ReadStringArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadStringArray(fieldName);
    }

    public DateTimeCollection ReadDateTimeArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadDateTimeArray(fieldName);
    }

    public UuidCollection ReadGuidArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadGuidArray(fieldName);
    }

    public ByteStringCollection ReadByteStringArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadByteStringArray(fieldName);
    }

    public XmlElementCollection ReadXmlElementArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadXmlElementArray(fieldName);
    }

    public NodeIdCollection ReadNodeIdArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadNodeIdArray(fieldName);
    }

    public ExpandedNodeIdCollection ReadExpandedNodeIdArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadExpandedNodeIdArray(fieldName);
    }

    public StatusCodeCollection ReadStatusCodeArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadStatusCodeArray(fieldName);
    }

    public DiagnosticInfoCollection ReadDiagnosticInfoArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadDiagnosticInfoArray(fieldName);
    }

    public QualifiedNameCollection ReadQualifiedNameArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadQualifiedNameArray(fieldName);
    }

    public LocalizedTextCollection ReadLocalizedTextArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadLocalizedTextArray(fieldName);
    }

    public VariantCollection ReadVariantArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadVariantArray(fieldName);
    }

    public DataValueCollection ReadDataValueArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadDataValueArray(fieldName);
    }

    [CanBeNull]
    public ExtensionObjectCollection ReadExtensionObjectArray(
        string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadExtensionObjectArray(fieldName);
    }

    [CanBeNull]
    [ItemCanBeNull]
    public Array ReadEncodeableArray(
        [CanBeNull] string fieldName,
        [NotNull] Type systemType,
        [CanBeNull] ExpandedNodeId encodeableTypeId = null)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        // As with ReadArray, the whole array is recorded under the one field name given here.
        return _innerDecoder.ReadEncodeableArray(fieldName, systemType, encodeableTypeId);
    }

    public Array ReadEnumeratedArray(
        string fieldName,
        Type enumType)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerDecoder.ReadEnumeratedArray(fieldName, enumType);
    }

    [CanBeNull]
    protected virtual IDisposable FieldNameAndPositionCapture([CanBeNull] string fieldName)
    {
        LastFieldName = fieldName;
        // The null-conditional access skips SafeGetPosition entirely when no stream was given, and
        // the null-coalescing operator turns that null into -1.
        LastFieldPosition = _underlyingStream?.SafeGetPosition() ?? -1L;
        // Returning null is allowed because a using declaration skips Dispose for a null resource.
        return null;
    }
}
