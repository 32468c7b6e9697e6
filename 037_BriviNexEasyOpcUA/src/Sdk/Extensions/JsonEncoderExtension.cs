/*
 * Extends the OPC UA JsonEncoder with writes that take an optional indentation string, and with a
 * raw top-level form for variants and data values. Each public write first calls SeparateAsNeeded,
 * which emits a pending comma, clears the encoder's comma flag and, for a non-null indentation,
 * starts a new indented line; only then does it hand the field to the encoder or to the raw
 * writers. The raw writers work on the encoder's private state (its writer, comma flag, nesting
 * level, escape tables and simple-field methods) through reflection handles resolved once in
 * static fields.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using TypeInfo = Opc.Ua.TypeInfo;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Extension of <see cref="JsonEncoder"/> class.
/// </summary>
[PublicAPI]
internal static class JsonEncoderExtension
{
    /// <summary>
    /// Closes the encoder and frees any resources associated with it.
    /// </summary>
    public static int Close([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string indentation)
    {
        // With a non-null indentation, a newline plus the indentation is written before closing,
        // so the closing text starts on its own indented line; with a null indentation the encoder
        // closes unchanged.
        NewLineAsNeeded(jsonEncoder, indentation);
        // The value returned is whatever the encoder's own Close returns.
        return jsonEncoder.Close();
    }

    /// <summary>
    /// Returns the 'value' with all of the characters requiring escapes converted.
    /// </summary>
    [NotNull]
    public static string Escape([NotNull] this JsonEncoder jsonEncoder, [NotNull] string value)
    {
        // replace any special characters with their escape codes
        var specialChars = GetSpecialChars(jsonEncoder);
        // Both tables are static on JsonEncoder and are matched by index: the character at
        // specialChars[i] is written as a backslash followed by substitution[i].
        var substitution = GetSubstitution(jsonEncoder);
        var builder = new StringBuilder();
        foreach (var ch in value)
        {
            var found = false;
            // This is a linear search of the special table; the first match wins and ends the
            // search.
            for (var ii = 0; ii < specialChars.Length; ii++)
            {
                if (specialChars[ii] == ch)
                {
                    builder.Append('\\');
                    builder.Append(substitution[ii]);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                if (ch < ' ')
                {
                    builder.Append("\\u");
                    builder.AppendFormat(CultureInfo.InvariantCulture, "{0:X4}", (int)ch);
                }
                else
                {
                    // Every other character, including non-ASCII ones, passes through unchanged.
                    builder.Append(ch);
                }
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Writes a <see cref="DataValue"/> to the stream
    /// </summary>
    public static void WriteDataValue([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, [CanBeNull] DataValue dataValue, bool rawTopLevel, [CanBeNull] string indentation)
    {
        // The separator and optional newline come before either branch, so the raw and standard
        // forms sit in the same position relative to earlier fields.
        SeparateAsNeeded(jsonEncoder, indentation);
        // The raw form writes only the parts of the DataValue that carry information, through
        // WriteDataValueRawTopLevel, instead of the encoder's own DataValue handling.
        if (rawTopLevel)
        {
            WriteDataValueRawTopLevel(jsonEncoder, fieldName, dataValue);
            return;
        }

        jsonEncoder.WriteDataValue(fieldName, dataValue);
    }

    /// <summary>
    /// Writes a DateTime to the dataReader.
    /// </summary>
    public static void WriteDateTime([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, DateTime value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteDateTime(fieldName, value);
    }

    /// <summary>
    /// Writes an IEncodeable to the dataReader.
    /// </summary>
    public static void WriteEncodeable([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, [CanBeNull] IEncodeable value, [CanBeNull] Type systemType, [CanBeNull] string indentation)
    {
        // Like the other forwarding writes here, this adds only the separator and indentation; the
        // encoding itself is left to the encoder.
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteEncodeable(fieldName, value, systemType);
    }

    /// <summary>
    /// Writes the field prefix to the stream.
    /// </summary>
    public static void WriteFieldPrefix([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        var writer = GetWriter(jsonEncoder);
        // The encoder's writer is flushed before text is written to it directly here.
        writer.Flush();
        writer.Write("\"");
        // The name is written verbatim between quotes and followed by a colon, so a field named
        // Temp produces "Temp": and a value written by other means can follow.
        writer.Write(fieldName);
        writer.Write("\":");
    }

    /// <summary>
    /// Writes a Guid to the dataReader.
    /// </summary>
    public static void WriteGuid([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, Guid value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteGuid(fieldName, value);
    }

    /// <summary>
    /// Writes a variant containing a built-in array to the stream.
    /// </summary>
    public static void WriteRawData([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, Variant value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        var typeInfo = value.TypeInfo;
        // When TypeInfo is null, the lifted comparison yields false, so variants without type
        // information take the scalar path.
        if (typeInfo?.ValueRank >= ValueRanks.OneDimension)
        {
            // Ranks of one dimension or more go to WriteArray with the variant's rank and built-in
            // type.
            jsonEncoder.WriteArray(fieldName, value.Value, typeInfo.ValueRank, typeInfo.BuiltInType);
            return;
        }

        // Scalars go to the raw top-level writer.
        WriteVariantRawTopLevel(jsonEncoder, fieldName, value);
    }

    /// <summary>
    /// Writes a StatusCode to the dataReader.
    /// </summary>
    public static void WriteStatusCode([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, StatusCode value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteStatusCode(fieldName, value);
    }

    /// <summary>
    /// Writes a string to the stream.
    /// </summary>
    public static void WriteString([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, [CanBeNull] string value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteString(fieldName, value);
    }

    /// <summary>
    /// Writes a UInt16 to the stream.
    /// </summary>
    public static void WriteUInt16([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, ushort value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteUInt16(fieldName, value);
    }

    /// <summary>
    /// Writes a UInt32 to the stream.
    /// </summary>
    public static void WriteUInt32([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, uint value, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        jsonEncoder.WriteUInt32(fieldName, value);
    }

    /// <summary>
    /// Writes a variant to the dataReader.
    /// </summary>
    public static void WriteVariant([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, Variant value, bool rawTopLevel, [CanBeNull] string indentation)
    {
        SeparateAsNeeded(jsonEncoder, indentation);
        // With rawTopLevel set, the variant is written by WriteVariantRawTopLevel instead of the
        // encoder's WriteVariant.
        if (rawTopLevel)
        {
            WriteVariantRawTopLevel(jsonEncoder, fieldName, value);
            return;
        }

        jsonEncoder.WriteVariant(fieldName, value);
    }

    private static void CheckAndIncrementNestingLevel([NotNull] this JsonEncoder jsonEncoder)
    {
        // This must be balanced by a decrement of the nesting level; WriteVariantRawTopLevel does
        // that in its finally block.
        CheckAndIncrementNestingLevelMethodInfo.FoldedInvoke(jsonEncoder, null);
    }

    private static void EscapeString([NotNull] this JsonEncoder jsonEncoder, [NotNull] string value)
    {
        // Calls the encoder's private escaping routine, which is used here for field names written
        // directly to the writer.
        EscapeStringMethodInfo.FoldedInvoke(jsonEncoder, new object[] { value });
    }

    private static bool GetCommaRequired([NotNull] this JsonEncoder jsonEncoder)
    {
        // Reads the encoder's private comma flag; the code in this class treats true as meaning
        // that a comma must come before the next field.
        return (bool) CommaRequiredFieldInfo.GetValue(jsonEncoder);
    }

    private static uint GetNestingLevel([NotNull] this JsonEncoder jsonEncoder)
    {
        return (uint) NestingLevelFieldInfo.GetValue(jsonEncoder);
    }

    [NotNull]
    private static char[] GetSpecialChars([NotNull] this JsonEncoder jsonEncoder)
    {
        // For a static field, FieldInfo.GetValue ignores the instance argument, so passing the
        // encoder is harmless.
        return (char[]) SpecialCharsFieldInfo.GetValue(jsonEncoder);
    }

    [NotNull]
    private static char[] GetSubstitution([NotNull] this JsonEncoder jsonEncoder)
    {
        return (char[]) SubstitutionFieldInfo.GetValue(jsonEncoder);
    }

    [NotNull]
    private static StreamWriter GetWriter([NotNull] this JsonEncoder jsonEncoder)
    {
        // This is the writer the encoder itself writes to, so direct writes here fall in line with
        // the encoder's own output.
        return (StreamWriter) WriterFieldInfo.GetValue(jsonEncoder);
    }

    private static void NewLineAsNeeded([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string indentation)
    {
        // A null indentation means compact output with no line breaks; an empty string still
        // starts a new line, but with no indent.
        if (indentation != null)
        {
            var writer = GetWriter(jsonEncoder);
            // The writer is flushed before and after, so everything written so far, including the
            // newline and indent, has reached the stream when control returns.
            writer.Flush();
            writer.WriteLine();
            writer.Write(indentation);
            writer.Flush();
        }
    }

    private static void SeparateAsNeeded([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string indentation)
    {
        // The flag is cleared after the comma is written, so the encoder does not add a second
        // comma before the field it is about to write.
        if (GetCommaRequired(jsonEncoder))
        {
            var writer = GetWriter(jsonEncoder);
            writer.Flush();
            writer.Write(",");
            writer.Flush();
            SetCommaRequired(jsonEncoder, false);
        }

        // The newline comes after the comma, so each field line begins with its indentation: a
        // comma, a newline, the indentation, then "Name":value.
        NewLineAsNeeded(jsonEncoder, indentation);
    }

    private static void SetCommaRequired([NotNull] this JsonEncoder jsonEncoder, bool value)
    {
        // Writes the encoder's private comma flag through reflection.
        CommaRequiredFieldInfo.SetValue(jsonEncoder, value);
    }

    private static void SetNestingLevel([NotNull] this JsonEncoder jsonEncoder, uint value)
    {
        NestingLevelFieldInfo.SetValue(jsonEncoder, value);
    }

    /// <summary>
    /// A null DataValue is written as a null field, not as an empty object.
    /// </summary>
    private static void WriteDataValueRawTopLevel([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string fieldName, [CanBeNull] DataValue value)
    {
        if (value == null)
        {
            WriteSimpleFieldNull(jsonEncoder, fieldName);
            return;
        }

        // Opens an object named fieldName; each member below is added only when it differs from
        // its default.
        jsonEncoder.PushStructure(fieldName);
        // The value is omitted when the wrapped variant has no type information or is of the Null
        // built-in type.
        if (value.WrappedValue.TypeInfo != null)
        {
            if (value.WrappedValue.TypeInfo.BuiltInType != BuiltInType.Null)
            {
                WriteVariantRawTopLevel(jsonEncoder, "Value", value.WrappedValue);
            }
        }
        // A Good status is omitted; for example, a Good value with only a source timestamp becomes
        // an object with just Value and SourceTimestamp.
        if (value.StatusCode != StatusCodes.Good)
        {
            jsonEncoder.WriteStatusCode("StatusCode", value.StatusCode);
        }
        // DateTime.MinValue counts as absent; picoseconds are written only together with their
        // timestamp and only when they are non-zero.
        if (value.SourceTimestamp != DateTime.MinValue)
        {
            jsonEncoder.WriteDateTime("SourceTimestamp", value.SourceTimestamp);
            if (value.SourcePicoseconds != 0)
            {
                jsonEncoder.WriteUInt16("SourcePicoseconds", value.SourcePicoseconds);
            }
        }
        if (value.ServerTimestamp != DateTime.MinValue)
        {
            jsonEncoder.WriteDateTime("ServerTimestamp", value.ServerTimestamp);
            if (value.ServerPicoseconds != 0)
            {
                jsonEncoder.WriteUInt16("ServerPicoseconds", value.ServerPicoseconds);
            }
        }
        // Closes the object opened by PushStructure above.
        jsonEncoder.PopStructure();
    }

    private static void WriteExtensionObjectRawTopLevel([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string fieldName, [CanBeNull] ExtensionObject value)
    {
        // A null extension object, or one with Encoding None, is written as a null field.
        if (value == null || value.Encoding == ExtensionObjectEncoding.None)
        {
            WriteSimpleFieldNull(jsonEncoder, fieldName);
            return;
        }

        // A decoded IEncodeable body takes priority over the Encoding value and is written with no
        // field name.
        if (value.Body is IEncodeable encodeable)
        {
            jsonEncoder.WriteEncodeable(null, encodeable, null);
            return;
        }

        // Otherwise the Encoding selects how the body is written; each body is cast with as, so a
        // body of another type reaches the writer as null.
        if (value.Body != null)
        {
            if (value.Encoding == ExtensionObjectEncoding.Json)
            {
                // A JSON body is written as a quoted value through the encoder's private
                // simple-field writer, with the combined escape options below.
                WriteSimpleField(jsonEncoder, null, value.Body as string, EscapeOptionsType_QuotesValue_NoFieldNameEscapeValue);
                return;
            }

            if (value.Encoding == ExtensionObjectEncoding.Binary)
            {
                jsonEncoder.WriteByteString(null, value.Body as byte[]);
                return;
            }

            if (value.Encoding == ExtensionObjectEncoding.Xml)
            {
                jsonEncoder.WriteXmlElement(null, value.Body as XmlElement);
            }
        }
    }

    private static void WriteSimpleField([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string fieldName, [CanBeNull] string value, [NotNull] object options)
    {
        // The options argument must be a value of the encoder's nested EscapeOptions enum, or the
        // reflected call will not match its signature.
        WriteSimpleFieldMethodInfo.FoldedInvoke(jsonEncoder, new object[] { fieldName, value, options });
    }

    private static void WriteSimpleFieldNull([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string fieldName)
    {
        WriteSimpleFieldNullMethodInfo.FoldedInvoke(jsonEncoder, new object[] { fieldName });
    }

    private static void WriteVariantContentsRawTopLevel([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] object value, [CanBeNull] TypeInfo typeInfo)
    {
        // Special handling applies only to non-null scalars, meaning a ValueRank below zero.
        if (value != null && typeInfo.ValueRank < 0)
        {
            switch (typeInfo.BuiltInType)
            {
                case BuiltInType.StatusCode:
                    // A Good status code is written as an empty object {}, with neither a Code nor
                    // a Symbol member.
                    if (StatusCode.IsGood((StatusCode)value))
                    {
                        // Write nothing, neither 'Code' nor 'Symbol' fields.
                        jsonEncoder.PushStructure(null);
                        jsonEncoder.PopStructure();
                        return;
                    }
                    // A status code that is not Good falls through to the encoder's standard
                    // contents writer.
                    break;
                case BuiltInType.ExtensionObject:
                    // Extension objects are written in the raw form, by body encoding.
                    WriteExtensionObjectRawTopLevel(jsonEncoder, null, (ExtensionObject)value);
                    return;
            }
        }

        // All other values, including arrays and nulls, use the encoder's own contents writer.
        jsonEncoder.WriteVariantContents(value, typeInfo);
    }

    private static void WriteVariantRawTopLevel([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, Variant variant)
    {
        var typeInfo = variant.TypeInfo;
        // A null variant is written as a null field through the encoder's private method.
        if (Variant.Null == variant)
        {
            WriteSimpleFieldNull(jsonEncoder, fieldName);
            return;
        }

        var value = variant.Value;

        // Not sure why OPC Foundation implementation skips value of type 'StatusCode', if its value is 'Good'.
        // Our interpretation is that the intended rule for skipping is that "If the whole status-code is missing or Good..."
        // but it is hard to tell.
        if (jsonEncoder.EncodingToUse == JsonEncodingType.Verbose && value != null 
                && typeInfo.ValueRank < 0 && typeInfo.BuiltInType == BuiltInType.StatusCode
                  && StatusCode.IsGood((StatusCode)value))
        {
            // In verbose encoding, a scalar Good status code is dropped entirely: neither the name
            // nor a value is written.
            return;
        }

        // The nesting level is raised before writing and restored in the finally block, so the
        // counter returns to its earlier value even if writing throws.
        jsonEncoder.CheckAndIncrementNestingLevel();
        try
        {
            if (jsonEncoder.GetCommaRequired())
            {
                jsonEncoder.GetWriter().Write(',');
            }

            // A null or empty field name writes only the value, as for an unnamed top-level value
            // or array element.
            if (!String.IsNullOrEmpty(fieldName))
            {
                jsonEncoder.GetWriter().Write('"');
                // Field names here are escaped by the encoder's own routine before the closing
                // quote and colon.
                jsonEncoder.EscapeString(fieldName);
                jsonEncoder.GetWriter().Write("\":");
            }

            WriteVariantContentsRawTopLevel(jsonEncoder, value, typeInfo);
        }
        finally
        {
            // The decrement is done by reading and writing the private field, because the
            // increment happens inside the private method.
            jsonEncoder.SetNestingLevel(jsonEncoder.GetNestingLevel() - 1);
        }
    }

    // UaJsonEncoder extensions
    [NotNull]
    private static readonly MethodInfo CheckAndIncrementNestingLevelMethodInfo =
        typeof(JsonEncoder).GetRequiredMethod("CheckAndIncrementNestingLevel",
            BindingFlags.Instance | BindingFlags.NonPublic, null, Array.Empty<Type>(), null);

    /// <summary>
    /// Per-encoder state is bound as Instance and NonPublic; the two escape tables below are
    /// Static.
    /// </summary>
    [NotNull]
    private static readonly FieldInfo CommaRequiredFieldInfo =
        typeof(JsonEncoder).GetRequiredField("m_commaRequired", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// This field must stay above the two fields that use it, because static initializers run in
    /// textual order and would otherwise see null.
    /// </summary>
    [NotNull]
    private static readonly Type EscapeOptionsType =
        typeof(JsonEncoder).GetRequiredNestedType("EscapeOptions", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// Enum.Parse with comma-separated names combines the Quotes and NoFieldNameEscape flags into
    /// one value.
    /// </summary>
    [NotNull]
    private static readonly object EscapeOptionsType_QuotesValue_NoFieldNameEscapeValue =
        Enum.Parse(EscapeOptionsType, "Quotes,NoFieldNameEscape");

    [NotNull]
    private static readonly MethodInfo EscapeStringMethodInfo =
        typeof(JsonEncoder).GetRequiredMethod("EscapeString", BindingFlags.Instance | BindingFlags.NonPublic,
            null, new[] { typeof(string) }, null);

    [NotNull]
    private static readonly FieldInfo NestingLevelFieldInfo =
        typeof(JsonEncoder).GetRequiredField("m_nestingLevel", BindingFlags.Instance | BindingFlags.NonPublic);

    [NotNull]
    private static readonly FieldInfo SpecialCharsFieldInfo =
        typeof(JsonEncoder).GetRequiredField("m_specialChars", BindingFlags.Static | BindingFlags.NonPublic);

    [NotNull]
    private static readonly FieldInfo SubstitutionFieldInfo =
        typeof(JsonEncoder).GetRequiredField("m_substitution", BindingFlags.Static | BindingFlags.NonPublic);

    [NotNull]
    private static readonly FieldInfo WriterFieldInfo =
        typeof(JsonEncoder).GetRequiredField("m_writer", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// The parameter list (string, string, EscapeOptions) selects the matching overload of the
    /// private WriteSimpleField.
    /// </summary>
    [NotNull]
    private static readonly MethodInfo WriteSimpleFieldMethodInfo =
        typeof(JsonEncoder).GetRequiredMethod("WriteSimpleField",
            BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string), typeof(string), EscapeOptionsType }, null);

    /// <summary>
    /// This handle is resolved by the single string parameter; it writes a named null field for the
    /// raw writers.
    /// </summary>
    [NotNull]
    private static readonly MethodInfo WriteSimpleFieldNullMethodInfo =
        typeof(JsonEncoder).GetRequiredMethod("WriteSimpleFieldNull",
            BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
}
