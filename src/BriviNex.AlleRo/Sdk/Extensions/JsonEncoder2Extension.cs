/*
 * Extends the OPC UA JsonEncoder2 with field writes that add separators and optional line breaks,
 * and with a flat top-level form for DataValue, Variant and ExtensionObject values. The encoder's
 * writer, comma flag, nesting level, escape tables and some helper methods are non-public, so the
 * class reaches them through reflection handles resolved once in static fields. Each public write
 * first calls SeparateAsNeeded, which emits a pending comma and then a newline plus indentation
 * when indentation is not null, and then hands off to the encoder or to a flat helper. The flat
 * helpers branch on EncodingToUse: Compact and Verbose go through
 * WriteVariantIntoObjectFlatTopLevel, while Reversible and NonReversible write the field name and
 * contents themselves. SuppressArtifacts is switched for single calls and restored in finally
 * blocks.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;

using Opc.Ua;
using Opc.Ua2;

using TypeInfo = Opc.Ua.TypeInfo;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

internal static class JsonEncoder2Extension
{
    /// <summary>
    /// Starts a new indented line before the encoder closes, so whatever the encoder writes on
    /// closing begins on a fresh line when indentation is given; with null indentation this is just
    /// the encoder's Close, and its return value is passed through unchanged.
    /// </summary>
    public static int Close([NotNull] this JsonEncoder2 jsonEncoder, [CanBeNull] string indentation)
    {
        NewLineAsNeeded(jsonEncoder, indentation);
        return jsonEncoder.Close();
    }

    [NotNull]
    public static string Escape([NotNull] this JsonEncoder2 jsonEncoder, [NotNull] string value)
    {
        // The two tables are parallel arrays: entry ii of one pairs with entry ii of the other.
        char[] specialChars = GetSpecialChars(jsonEncoder);
        char[] substitution = GetSubstitution(jsonEncoder);

        var stringBuilder = new StringBuilder();

        foreach (char ch in value)
        {
            // Set once a table match has been written, so the control-character fallback below is
            // skipped and no character is escaped twice.
            bool doBreak = false;
            for (int ii = 0; ii < specialChars.Length; ii++)
            {
                if (specialChars[ii] == ch)
                {
                    stringBuilder.Append('\\');
                    stringBuilder.Append(substitution[ii]);
                    doBreak = true;
                    break;
                }
            }

            if (!doBreak)
            {
                if (ch < 32)
                {
                    stringBuilder.Append("\\u");
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0:X4}", (int)ch);
                }
                else
                {
                    stringBuilder.Append(ch);
                }
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Writes a DataValue field after any pending comma and indentation. With flatTopLevel set, the
    /// value goes out as a plain object through WriteDataValueFlatTopLevel. Otherwise the encoder's
    /// own WriteDataValue runs with SuppressArtifacts set to rawMode for that one call.
    /// </summary>
    public static void WriteDataValue([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, [CanBeNull] DataValue dataValue, bool flatTopLevel, bool rawMode,
        [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        if (flatTopLevel)
        {
            WriteDataValueFlatTopLevel(jsonEncoder, fieldName, dataValue, rawMode);
        }
        else

        {
            // The encoder's flag is saved and restored in finally, so an exception during the
            // write does not leave rawMode in effect for later writes on the same encoder.
            bool saveRawModeArguments = jsonEncoder.SuppressArtifacts;
            try
            {
                jsonEncoder.SuppressArtifacts = rawMode;
                jsonEncoder.WriteDataValue(fieldName, dataValue);
            }

            finally
            {
                jsonEncoder.SuppressArtifacts = saveRawModeArguments;
            }
        }
    }

    /// <summary>
    /// This and the other thin wrappers only add separator and indentation handling before calling
    /// the encoder method of the same name.
    /// </summary>
    public static void WriteDateTime([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, System.DateTime value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteDateTime(fieldName, value);
    }

    public static void WriteEncodeable([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, [CanBeNull] IEncodeable value, [CanBeNull] System.Type systemType,
        [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteEncodeable(fieldName, value, systemType);
    }

    /// <summary>
    /// Writes "fieldName": straight to the encoder's writer after separator handling, and leaves
    /// the value to a later write. The name is emitted as given, without the escaping that
    /// EscapeString applies.
    /// </summary>
    public static void WriteFieldPrefix([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);

        StreamWriter streamWriter = GetWriter(jsonEncoder);
        streamWriter.Flush();
        streamWriter.Write("\"");
        streamWriter.Write(fieldName);
        streamWriter.Write("\":");
    }

    public static void WriteGuid([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, System.Guid value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteGuid(fieldName, value);
    }

    /// <summary>
    /// Arrays, meaning a ValueRank of OneDimension or higher, go to WriteArray with their rank and
    /// element type. Everything else is written by the flat variant path with rawMode forced on.
    /// </summary>
    public static void WriteRawData([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, Variant value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        TypeInfo typeInfo = value.TypeInfo;
        // When TypeInfo is null, the ?. yields null, the comparison is false and control takes the
        // else branch.
        if (typeInfo?.ValueRank >= Opc.Ua.ValueRanks.OneDimension)
        {
            jsonEncoder.WriteArray(fieldName, value.Value, typeInfo.ValueRank, typeInfo.BuiltInType);
        }
        else

        {
            WriteVariantFlatTopLevel(jsonEncoder, fieldName, value, true);
        }
    }

    public static void WriteStatusCode([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, StatusCode value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteStatusCode(fieldName, value);
    }

    public static void WriteString([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, [CanBeNull] string value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteString(fieldName, value);
    }

    public static void WriteUInt16([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, ushort value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteUInt16(fieldName, value);
    }

    public static void WriteUInt32([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, uint value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteUInt32(fieldName, value);
    }

    /// <summary>
    /// Works like WriteDataValue: the flat form goes through WriteVariantFlatTopLevel; otherwise
    /// the encoder's WriteVariant runs with SuppressArtifacts set to rawMode only for this call.
    /// </summary>
    public static void WriteVariant([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, Variant value, bool flatTopLevel, bool rawMode, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        if (flatTopLevel)
        {
            WriteVariantFlatTopLevel(jsonEncoder, fieldName, value, rawMode);
        }
        else

        {
            bool saveRawModeArguments = jsonEncoder.SuppressArtifacts;
            try
            {
                jsonEncoder.SuppressArtifacts = rawMode;
                jsonEncoder.WriteVariant(fieldName, value);
            }

            finally
            {
                jsonEncoder.SuppressArtifacts = saveRawModeArguments;
            }
        }
    }

    /// <summary>
    /// Calls the encoder's non-public CheckAndIncrementNestingLevel. Callers here pair it with a
    /// finally that lowers the level by one through SetNestingLevel.
    /// </summary>
    private static void CheckAndIncrementNestingLevel([NotNull] this JsonEncoder2 jsonEncoder)
    {
        CheckAndIncrementNestingLevelMethodInfo.FoldedInvoke(jsonEncoder, null);
    }

    /// <summary>
    /// Writes the opening quote and the escaped characters of value, but not the closing quote.
    /// Callers finish with "\":", so a name such as Temp comes out as "Temp":. The escaping rules
    /// are the same as in Escape.
    /// </summary>
    private static void EscapeString([NotNull] this JsonEncoder2 jsonEncoder, System.ReadOnlySpan<char> value)
    {
        GetWriter(jsonEncoder).Write("\"");
        foreach (char ch in value)
        {
            bool doBreak = false;
            for (int ii = 0; ii < GetSpecialChars(jsonEncoder).Length; ii++)
            {
                if (GetSpecialChars(jsonEncoder)[ii] == ch)
                {
                    GetWriter(jsonEncoder).Write("\\");
                    GetWriter(jsonEncoder).Write(GetSubstitution(jsonEncoder)[ii]);
                    doBreak = true;
                    break;
                }
            }

            if (!doBreak)
            {
                if (ch < 32)
                {
                    GetWriter(jsonEncoder).Write("\\");
                    GetWriter(jsonEncoder).Write('u');
                    GetWriter(jsonEncoder).Write(((int)ch).ToString("X4", CultureInfo.InvariantCulture));
                }
                else

                {
                    GetWriter(jsonEncoder).Write(ch);
                }
            }
        }
    }

    /// <summary>
    /// Reads the encoder's instance flag that records whether the next item needs a leading comma.
    /// </summary>
    private static bool GetCommaRequired([NotNull] this JsonEncoder2 jsonEncoder)
    {
        return (bool)CommaRequiredFieldInfo.GetValue(jsonEncoder);
    }

    private static uint GetNestingLevel([NotNull] this JsonEncoder2 jsonEncoder)
    {
        return (uint)NestingLevelFieldInfo.GetValue(jsonEncoder);
    }

    /// <summary>
    /// The escape tables come from static fields, so every encoder instance shares them.
    /// </summary>
    [NotNull]
    private static char[] GetSpecialChars([NotNull] this JsonEncoder2 jsonEncoder)
    {
        return (char[])SpecialCharsFieldInfo.GetValue(jsonEncoder);
    }

    [NotNull]
    private static char[] GetSubstitution([NotNull] this JsonEncoder2 jsonEncoder)
    {
        return (char[])SubstitutionFieldInfo.GetValue(jsonEncoder);
    }

    [NotNull]
    private static StreamWriter GetWriter([NotNull] this JsonEncoder2 jsonEncoder)
    {
        return (StreamWriter)WriterFieldInfo.GetValue(jsonEncoder);
    }

    /// <summary>
    /// With null indentation nothing is written. Otherwise a line break and then the indentation
    /// text are written, so an empty string gives a newline with no indentation. The writer is
    /// flushed on both sides of these writes.
    /// </summary>
    private static void NewLineAsNeeded([NotNull] this JsonEncoder2 jsonEncoder, [CanBeNull] string indentation)
    {
        if (indentation != null)
        {
            StreamWriter streamWriter = GetWriter(jsonEncoder);
            streamWriter.Flush();
            streamWriter.WriteLine();
            streamWriter.Write(indentation);
            streamWriter.Flush();
        }
    }

    /// <summary>
    /// Emits the comma that the encoder has marked as pending and clears the flag, so a second call
    /// does not write a second comma. It then adds the optional newline and indentation, which
    /// means the comma always comes before the line break.
    /// </summary>
    private static void SeparateAsNeeded([NotNull] this JsonEncoder2 jsonEncoder, [CanBeNull] string indentation)
    {
        if (GetCommaRequired(jsonEncoder))
        {
            StreamWriter streamWriter = GetWriter(jsonEncoder);
            streamWriter.Flush();
            streamWriter.Write(",");
            streamWriter.Flush();
            SetCommaRequired(jsonEncoder, false);
        }

        NewLineAsNeeded(jsonEncoder, indentation);
    }

    private static void SetCommaRequired([NotNull] this JsonEncoder2 jsonEncoder, bool value)
    {
        CommaRequiredFieldInfo.SetValue(jsonEncoder, value);
    }

    private static void SetNestingLevel([NotNull] this JsonEncoder2 jsonEncoder, uint value)
    {
        NestingLevelFieldInfo.SetValue(jsonEncoder, value);
    }

    /// <summary>
    /// Writes a DataValue as a plain object that holds only the parts carrying information. Value
    /// is written unless its TypeInfo is null or BuiltInType.Null, and StatusCode unless it is
    /// Good. Each timestamp is written unless it is DateTime.MinValue, and each picoseconds value
    /// only when its timestamp was written and it is non-zero. For example, a Good value with only
    /// a source timestamp becomes an object with Value and SourceTimestamp. A null DataValue
    /// becomes a null field.
    /// </summary>
    private static void WriteDataValueFlatTopLevel([NotNull] this JsonEncoder2 jsonEncoder,
        [CanBeNull] string fieldName, [CanBeNull] DataValue value, bool rawMode)
    {
        if (value == null)
        {
            WriteSimpleFieldNull(jsonEncoder, fieldName);
            return;
        }

        jsonEncoder.PushStructure(fieldName);
        if (value.WrappedValue.TypeInfo != null)
        {
            if (value.WrappedValue.TypeInfo.BuiltInType != BuiltInType.Null)
            {
                WriteVariantFlatTopLevel(jsonEncoder, nameof(DataValue.Value), value.WrappedValue, rawMode);
            }
        }

        if (value.StatusCode != StatusCodes.Good)
        {
            jsonEncoder.WriteStatusCode(nameof(DataValue.StatusCode), value.StatusCode);
        }

        if (value.SourceTimestamp != System.DateTime.MinValue)
        {
            jsonEncoder.WriteDateTime(nameof(DataValue.SourceTimestamp), value.SourceTimestamp);
            // Picoseconds sit inside the timestamp check, so they are dropped whenever the
            // timestamp is MinValue, even when they are non-zero.
            if (value.SourcePicoseconds != 0)
            {
                jsonEncoder.WriteUInt16(nameof(DataValue.SourcePicoseconds), value.SourcePicoseconds);
            }
        }

        if (value.ServerTimestamp != System.DateTime.MinValue)
        {
            jsonEncoder.WriteDateTime(nameof(DataValue.ServerTimestamp), value.ServerTimestamp);
            if (value.ServerPicoseconds != 0)
            {
                jsonEncoder.WriteUInt16(nameof(DataValue.ServerPicoseconds), value.ServerPicoseconds);
            }
        }

        jsonEncoder.PopStructure();
    }

    /// <summary>
    /// A null ExtensionObject, or one with no encoding, becomes a null field. Compact and Verbose
    /// call the encoder's WriteExtensionObject with SuppressArtifacts forced on. Reversible and
    /// NonReversible write only the body, with no field name: an IEncodeable body goes through
    /// WriteEncodeable, and other bodies are written by encoding as a JSON string field, a byte
    /// string or an XML element. A null body, or any other encoding, writes nothing. Both callers
    /// in this class pass a null fieldName.
    /// </summary>
    private static void WriteExtensionObjectFlatTopLevel([NotNull] this JsonEncoder2 jsonEncoder,
        [CanBeNull] string fieldName, [CanBeNull] ExtensionObject value)
    {
        if (value == null || value.Encoding == ExtensionObjectEncoding.None)
        {
            WriteSimpleFieldNull(jsonEncoder, fieldName);
            return;
        }

        switch (jsonEncoder.EncodingToUse)
        {
            case JsonEncodingType.Compact:
            case JsonEncodingType.Verbose:
                bool saveSuppressArtifacts = jsonEncoder.SuppressArtifacts;
                try
                {
                    jsonEncoder.SuppressArtifacts = true;
                    jsonEncoder.WriteExtensionObject(fieldName, value);
                }

                finally
                {
                    jsonEncoder.SuppressArtifacts = saveSuppressArtifacts;
                }

                break;

            case JsonEncodingType.Reversible:
            case JsonEncodingType.NonReversible:
                // A body that is already an IEncodeable is written directly, whatever its Encoding
                // says.
                if (value.Body is IEncodeable encodeable)
                {
                    jsonEncoder.WriteEncodeable(fieldName: null, encodeable, systemType: null);
                    return;
                }

                if (value.Body != null)
                {
                    switch (value.Encoding)
                    {
                        case ExtensionObjectEncoding.Json:
                            // The Json body is passed as text together with the combined
                            // EscapeOptions value built in the static field below.
                            WriteSimpleField(
                                jsonEncoder, fieldName: null, value.Body as string,
                                EscapeOptionsType_QuotesValue_NoFieldNameEscapeValue);
                            return;

                        case ExtensionObjectEncoding.Binary:
                            jsonEncoder.WriteByteString(fieldName: null, value.Body as byte[]);
                            return;

                        case ExtensionObjectEncoding.Xml:
                            jsonEncoder.WriteXmlElement(fieldName: null, value.Body as XmlElement);
                            return;
                    }
                }

                break;
        }
    }

    private static void WriteSimpleField([NotNull] this JsonEncoder2 jsonEncoder,
        [CanBeNull] string fieldName, [CanBeNull] string value, [NotNull] object options)
    {
        WriteSimpleFieldMethodInfo.FoldedInvoke(jsonEncoder, new object[] { fieldName, value, options });
    }

    private static void WriteSimpleFieldNull([NotNull] this JsonEncoder2 jsonEncoder, [CanBeNull] string fieldName)
    {
        WriteSimpleFieldNullMethodInfo.FoldedInvoke(jsonEncoder, new object[] { fieldName });
    }

    /// <summary>
    /// Writes the content part of a variant. In Compact and Verbose, scalar ExtensionObjects
    /// (ValueRank below OneOrMoreDimensions) take the flat extension-object path, and everything
    /// else goes to WriteVariantContents with SuppressArtifacts set to rawMode. Reversible and
    /// NonReversible ignore rawMode: a scalar Good StatusCode becomes an empty pushed-and-popped
    /// structure, a scalar ExtensionObject takes the flat path, and anything else goes straight to
    /// WriteVariantContents.
    /// </summary>
    private static void WriteVariantContentsFlatTopLevel([NotNull] this JsonEncoder2 jsonEncoder,
        [CanBeNull] object value, [CanBeNull] TypeInfo typeInfo, bool rawMode)
    {
        switch (jsonEncoder.EncodingToUse)
        {
            case JsonEncodingType.Compact:
            case JsonEncodingType.Verbose:
                if (value != null && typeInfo != null
                    && typeInfo.ValueRank < ValueRanks.OneOrMoreDimensions
                    && typeInfo.BuiltInType == BuiltInType.ExtensionObject)
                {
                    WriteExtensionObjectFlatTopLevel(jsonEncoder, fieldName: null, (ExtensionObject)value);
                    return;
                }

                bool saveSuppressArtifacts = jsonEncoder.SuppressArtifacts;
                try
                {
                    jsonEncoder.SuppressArtifacts = rawMode;
                    jsonEncoder.WriteVariantContents(value, typeInfo);
                }

                finally
                {
                    jsonEncoder.SuppressArtifacts = saveSuppressArtifacts;
                }

                break;

            case JsonEncodingType.Reversible:
            case JsonEncodingType.NonReversible:
                if (value != null && typeInfo.ValueRank < ValueRanks.OneOrMoreDimensions)
                {
                    switch (typeInfo.BuiltInType)
                    {
                        case BuiltInType.StatusCode:
                            // Codes that are not Good leave the switch and reach the general
                            // WriteVariantContents call below.
                            if (StatusCode.IsGood((StatusCode)value))
                            {
                                jsonEncoder.PushStructure(fieldName: null);
                                jsonEncoder.PopStructure();
                                return;
                            }

                            break;

                        case BuiltInType.ExtensionObject:
                            WriteExtensionObjectFlatTopLevel(jsonEncoder, fieldName: null, (ExtensionObject)value);
                            return;
                    }
                }

                jsonEncoder.WriteVariantContents(value, typeInfo);
                break;
        }
    }

    /// <summary>
    /// A null variant becomes a null field. Compact and Verbose go through
    /// WriteVariantIntoObjectFlatTopLevel. Reversible and NonReversible write the comma and field
    /// name themselves, then the flat contents, all inside a nesting-level increment that the
    /// finally undoes.
    /// </summary>
    private static void WriteVariantFlatTopLevel([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, Variant variant, bool rawMode)
    {
        if (Variant.Null == variant)
        {
            WriteSimpleFieldNull(jsonEncoder, fieldName);
            return;
        }

        switch (jsonEncoder.EncodingToUse)
        {
            case JsonEncodingType.Compact:
            case JsonEncodingType.Verbose:
                WriteVariantIntoObjectFlatTopLevel(jsonEncoder, fieldName, variant, rawMode);
                break;

            case JsonEncodingType.Reversible:
            case JsonEncodingType.NonReversible:
                object value = variant.Value;

                // From JsonEncoder2::WriteVariant.
                if (jsonEncoder.EncodingToUse == JsonEncodingType.NonReversible
                    && value != null
                    && variant.TypeInfo.ValueRank < ValueRanks.OneOrMoreDimensions
                    && variant.TypeInfo.BuiltInType == BuiltInType.StatusCode
                    && StatusCode.IsGood((StatusCode)value))
                {
                    // In NonReversible mode a scalar Good StatusCode is left out entirely: neither
                    // the field name nor a value is written.
                    return;
                }

                CheckAndIncrementNestingLevel(jsonEncoder);
                try
                {
                    if (GetCommaRequired(jsonEncoder))
                    {
                        GetWriter(jsonEncoder).Write(',');
                    }

                    // A null or empty fieldName skips the name, so only the contents are written.
                    if (!string.IsNullOrEmpty(fieldName))
                    {
                        jsonEncoder.EscapeString(fieldName);
                        GetWriter(jsonEncoder).Write("\":");
                    }

                    jsonEncoder.WriteVariantContentsFlatTopLevel(value, variant.TypeInfo, rawMode);
                }

                finally
                {
                    // Lowers the level again on every exit, including when the contents write
                    // throws.
                    SetNestingLevel(jsonEncoder, GetNestingLevel(jsonEncoder) - 1);
                }

                break;
        }
    }

    /// <summary>
    /// Handles Compact and Verbose variants. A null Variant writes nothing here. Otherwise it
    /// writes the pending comma and the name, clearing the comma flag once a name has been written,
    /// and then writes either the matrix contents followed by a Dimensions Int32 array or the flat
    /// contents.
    /// </summary>
    private static void WriteVariantIntoObjectFlatTopLevel([NotNull] this JsonEncoder2 jsonEncoder,
        [NotNull] string fieldName, Variant value, bool rawMode)
    {
        if (Variant.Null == value)
        {
            return;
        }

        try
        {
            CheckAndIncrementNestingLevel(jsonEncoder);

            if (GetCommaRequired(jsonEncoder))
            {
                GetWriter(jsonEncoder).Write(',');
            }

            if (!string.IsNullOrEmpty(fieldName))
            {
                jsonEncoder.EscapeString(fieldName);
                GetWriter(jsonEncoder).Write("\":");
                SetCommaRequired(jsonEncoder, false);
            }

            // A Matrix goes through the encoder's WriteVariantContents rather than the flat path,
            // and its dimensions follow as a separate Dimensions field; for example, a 2-by-3
            // matrix adds Dimensions holding 2 and 3.
            if (value.Value is Matrix matrix)
            {
                jsonEncoder.WriteVariantContents(value.Value, value.TypeInfo);
                jsonEncoder.WriteInt32Array(nameof(Matrix.Dimensions), matrix.Dimensions);
            }

            else
            {
                jsonEncoder.WriteVariantContentsFlatTopLevel(value.Value, value.TypeInfo, rawMode);
            }
        }

        finally
        {
            SetNestingLevel(jsonEncoder, GetNestingLevel(jsonEncoder) - 1);
        }
    }

    /// <summary>
    /// The reflection handles below are resolved once, when the class is first used, and every call
    /// shares them. Each one names a non-public member of JsonEncoder2 by a string, so these
    /// strings have to match the encoder's member names.
    /// </summary>
    [NotNull]
    private static readonly MethodInfo CheckAndIncrementNestingLevelMethodInfo = typeof(JsonEncoder2)
        .GetRequiredMethod("CheckAndIncrementNestingLevel", BindingFlags.Instance | BindingFlags.NonPublic,
            null, System.Array.Empty<System.Type>(), null);

    [NotNull]
    private static readonly FieldInfo CommaRequiredFieldInfo = typeof(JsonEncoder2).GetRequiredField("m_commaRequired",
        BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// EscapeOptions is a nested enum. Its System.Type is needed both to parse the flag value below
    /// and to pick the WriteSimpleField overload by its parameter types.
    /// </summary>
    [NotNull]
    private static readonly System.Type EscapeOptionsType = typeof(JsonEncoder2).GetRequiredNestedType("EscapeOptions",
        BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// Enum.Parse with a comma-separated list combines the named flags into one boxed enum value,
    /// which is passed as the options argument of WriteSimpleField.
    /// </summary>
    [NotNull]
    private static readonly object EscapeOptionsType_QuotesValue_NoFieldNameEscapeValue =
        System.Enum.Parse(EscapeOptionsType, "Quotes,NoFieldNameEscape");

    [NotNull]
    private static readonly FieldInfo NestingLevelFieldInfo = typeof(JsonEncoder2).GetRequiredField("m_nestingLevel",
        BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// This handle and the next one point at static fields, so GetValue ignores the encoder
    /// instance it is given.
    /// </summary>
    [NotNull]
    private static readonly FieldInfo SpecialCharsFieldInfo = typeof(JsonEncoder2).GetRequiredField("m_specialChars",
        BindingFlags.Static | BindingFlags.NonPublic);

    [NotNull]
    private static readonly FieldInfo SubstitutionFieldInfo = typeof(JsonEncoder2).GetRequiredField("m_substitution",
        BindingFlags.Static | BindingFlags.NonPublic);

    [NotNull]
    private static readonly FieldInfo WriterFieldInfo = typeof(JsonEncoder2).GetRequiredField("m_writer",
        BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// Bound by the exact parameter list string, string, EscapeOptions, so the overload that takes
    /// the options enum is the one invoked.
    /// </summary>
    [NotNull]
    private static readonly MethodInfo WriteSimpleFieldMethodInfo = typeof(JsonEncoder2).GetRequiredMethod("WriteSimpleField",
        BindingFlags.Instance | BindingFlags.NonPublic, null,
        new[] { typeof(string), typeof(string), EscapeOptionsType }, null);

    [NotNull]
    private static readonly MethodInfo WriteSimpleFieldNullMethodInfo = typeof(JsonEncoder2).GetRequiredMethod("WriteSimpleFieldNull",
        BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
}
