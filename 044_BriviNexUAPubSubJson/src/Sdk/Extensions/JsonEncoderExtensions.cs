using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

using JetBrains.Annotations;

using Opc.Ua;

namespace BriviNex.UAPubSubJson.Sdk.Extensions
{
    /// <summary>
    /// Extension methods on the <see cref="JsonEncoder"/> class.
    /// </summary>
    internal static class JsonEncoderExtensions
    {
        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.Close()"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="indentation">The indentation.</param>
        public static int Close([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string indentation)
        {
            // With a non-null indentation, the closing brace written by Close starts on a new line
            // at the given indentation; with null, the output is the same as plain Close.
            jsonEncoder.NewLineAsNeeded(indentation);
            return jsonEncoder.Close();
        }

        /// <summary>
        /// Escapes special characters in given string, to be used to represent the string as JSON.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="value">The string to escape.</param>
        /// <returns>The resulting escaped string.</returns>
        [NotNull]
        public static string Escape([NotNull] this JsonEncoder jsonEncoder, [NotNull] string value)
        {
            // Both arrays come from the encoder's private fields, so escaping here follows the
            // same table as the encoder's own string output; entry jj of specialChars pairs with
            // entry jj of substitution.
            char[] specialChars = jsonEncoder.GetSpecialChars();
            char[] substitution = jsonEncoder.GetSubstitution();

            var result = new StringBuilder();

            string input = value;
            for (int index = 0; index < input.Length; index++)
            {
                char ch = input[index];

                bool found = false;

                // The first match wins and is written as a backslash plus its substitution
                // character, for example a tab becomes backslash and 't' if the table pairs them.
                for (int jj = 0; jj < specialChars.Length; jj++)
                {
                    if (specialChars[jj] == ch)
                    {
                        result.Append('\\');
                        result.Append(substitution[jj]);
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    if (ch < 32)
                    {
                        result.Append("\\u");
                        result.AppendFormat(CultureInfo.InvariantCulture, "{0:X4}", (int)ch);
                    }
                    else
                    {
                        result.Append(ch);
                    }
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.WriteDataValue(string,DataValue)"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <param name="indentation">The indentation.</param>
        public static void WriteDataValue([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, [CanBeNull] DataValue value, [CanBeNull] string indentation)
        {
            // The separator and any new line must be written before the base call, because the
            // base call writes the field name right away.
            jsonEncoder.SeparateAsNeeded(indentation);
            jsonEncoder.WriteDataValue(fieldName, value);
        }

        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.WriteDateTime(string,DateTime)"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <param name="indentation">The indentation.</param>
        public static void WriteDateTime([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, DateTime value, [CanBeNull] string indentation)
        {
            jsonEncoder.SeparateAsNeeded(indentation);
            jsonEncoder.WriteDateTime(fieldName, value);
        }

        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.WriteEncodeable(string,IEncodeable,Type)"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <param name="systemType">The system type.</param>
        /// <param name="indentation">The indentation.</param>
        public static void WriteEncodeable([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, [CanBeNull] IEncodeable value,
            [CanBeNull] Type systemType, [CanBeNull] string indentation)
        {
            jsonEncoder.SeparateAsNeeded(indentation);
            jsonEncoder.WriteEncodeable(fieldName, value, systemType);
        }

        /// <summary>
        /// Writes field prefix, with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="indentation">The indentation.</param>
        /// <remarks>
        /// Uses an unpublished trick of writing the field name and colon directly to the underlying writer.
        /// </remarks>
        public static void WriteFieldPrefix([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, [CanBeNull] string indentation)
        {
            // The comma and the indentation go out first so that the hand-written field name lands
            // after them.
            jsonEncoder.SeparateAsNeeded(indentation);

            var writer = jsonEncoder.GetWriter();
            // The encoder writes through the same StreamWriter, so it is flushed before and after
            // raw writes to keep the output in order.
            writer.Flush();
            writer.Write("\"");
            writer.Write(fieldName);
            // No value is written here; the caller must write exactly one value next. The field
            // name is written as given, without escaping.
            writer.Write("\":");
        }

        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.WriteGuid(string,Guid)"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <param name="indentation">The indentation.</param>
        public static void WriteGuid([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, Guid value, [CanBeNull] string indentation)
        {
            jsonEncoder.SeparateAsNeeded(indentation);
            jsonEncoder.WriteGuid(fieldName, value);
        }

        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.WriteStatusCode(string,StatusCode)"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <param name="indentation">The indentation.</param>
        public static void WriteStatusCode([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, StatusCode value,
            [CanBeNull] string indentation)
        {
            jsonEncoder.SeparateAsNeeded(indentation);
            jsonEncoder.WriteStatusCode(fieldName, value);
        }

        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.WriteString(string,string)"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <param name="indentation">The indentation.</param>
        public static void WriteString([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, [CanBeNull] string value,
            [CanBeNull] string indentation)
        {
            jsonEncoder.SeparateAsNeeded(indentation);
            jsonEncoder.WriteString(fieldName, value);
        }

        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.WriteUInt16(string,ushort)"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <param name="indentation">The indentation.</param>
        public static void WriteUInt16([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, ushort value, [CanBeNull] string indentation)
        {
            jsonEncoder.SeparateAsNeeded(indentation);
            jsonEncoder.WriteUInt16(fieldName, value);
        }

        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.WriteUInt32(string,uint)"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <param name="indentation">The indentation.</param>
        public static void WriteUInt32([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, uint value, [CanBeNull] string indentation)
        {
            jsonEncoder.SeparateAsNeeded(indentation);
            jsonEncoder.WriteUInt32(fieldName, value);
        }

        /// <summary>
        /// Equivalent of <see cref="JsonEncoder.WriteVariant(string,Variant)"/> with indentation.
        /// </summary>
        /// <param name="jsonEncoder">The <see cref="JsonEncoder"/> to operate on.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <param name="indentation">The indentation.</param>
        public static void WriteVariant([NotNull] this JsonEncoder jsonEncoder, [NotNull] string fieldName, Variant value,
            [CanBeNull] string indentation)
        {
            jsonEncoder.SeparateAsNeeded(indentation);
            jsonEncoder.WriteVariant(fieldName, value);
        }

        /// <summary>
        /// This reads the encoder's private comma flag through reflection; if the field is not
        /// found, the cached FieldInfo is null and this call throws.
        /// </summary>
        static bool GetCommaRequired([NotNull] this JsonEncoder jsonEncoder)
        {
            return (bool)CommaRequiredFieldInfo.GetValue(jsonEncoder);
        }

        [NotNull]
        static char[] GetSpecialChars([NotNull] this JsonEncoder jsonEncoder)
        {
            return (char[])SpecialCharsFieldInfo.GetValue(jsonEncoder);
        }


        [NotNull]
        static char[] GetSubstitution([NotNull] this JsonEncoder jsonEncoder)
        {
            return (char[])SubstitutionFieldInfo.GetValue(jsonEncoder);
        }

        [NotNull]
        static StreamWriter GetWriter([NotNull] this JsonEncoder jsonEncoder)
        {
            return (StreamWriter)WriterFieldInfo.GetValue(jsonEncoder);
        }

        /// <summary>
        /// A null indentation means compact output, so nothing is written at all; an empty string
        /// still starts a new line.
        /// </summary>
        static void NewLineAsNeeded([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string indentation)
        {
            if (indentation is not null)
            {
                var writer = jsonEncoder.GetWriter();
                writer.Flush();
                writer.WriteLine();
                writer.Write(indentation);
                writer.Flush();
            }
        }

        static void SeparateAsNeeded([NotNull] this JsonEncoder jsonEncoder, [CanBeNull] string indentation)
        {
            // The comma is written here, ahead of the new line, and the flag is then cleared so
            // the base Write call does not add a second comma before the field name.
            if (jsonEncoder.GetCommaRequired())
            {
                var writer = jsonEncoder.GetWriter();
                writer.Flush();
                writer.Write(",");
                writer.Flush();
                // The base Write call sets the flag again once it has written its field, so the
                // next field still gets its comma.
                jsonEncoder.SetCommaRequired(false);
            }
            jsonEncoder.NewLineAsNeeded(indentation);
        }

        static void SetCommaRequired([NotNull] this JsonEncoder jsonEncoder, bool value)
        {
            CommaRequiredFieldInfo.SetValue(jsonEncoder, value);
        }

        /// <summary>
        /// Cached <see cref="FieldInfo"/> for retrieving internal field <c>JsonEncoder.m_commaRequired</c>.
        /// </summary>
        [CanBeNull]
        static readonly FieldInfo CommaRequiredFieldInfo = typeof(JsonEncoder).GetField("m_commaRequired", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Cached <see cref="FieldInfo"/> for retrieving internal field <c>JsonEncoder.m_specialChars</c>.
        /// </summary>
        [CanBeNull]
        static readonly FieldInfo SpecialCharsFieldInfo = typeof(JsonEncoder).GetField("m_specialChars", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Cached <see cref="FieldInfo"/> for retrieving internal field <c>JsonEncoder.m_substitution</c>.
        /// </summary>
        [CanBeNull]
        static readonly FieldInfo SubstitutionFieldInfo = typeof(JsonEncoder).GetField("m_substitution", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Cached <see cref="FieldInfo"/> for retrieving internal field <c>JsonEncoder.m_writer</c>.
        /// </summary>
        [CanBeNull]
        static readonly FieldInfo WriterFieldInfo = typeof(JsonEncoder).GetField("m_writer", BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
