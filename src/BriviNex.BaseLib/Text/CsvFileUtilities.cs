using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Provides methods related to CSV files.
/// </summary>
[ComVisible(false)]
public static class CsvFileUtilities
{
    /// <summary>
    /// Formats a CSV record from an enumerable of fields.
    /// </summary>
    [NotNull]
    public static string FormatRecord([ItemNotNull] [NotNull] IEnumerable<string> fields)
    {
        // Validate arguments
        Always.RequiresNotNull(fields, nameof(fields));

        var stringBuilder = new System.Text.StringBuilder();
        var isFirstField = true;
        foreach (var field in fields)
        {
            // Add comma before each field after the first one
            if (isFirstField)
            {
                isFirstField = false;
            }
            else
            {
                stringBuilder.Append(',');
            }

            // Determine whether we will introduce double quotes around the field's value
            var isQuoted = field.ContainsAny(['\n', '\r', '"', ',']);

            // Double any quotes inside the field value
            var fieldValue = field;
            // A field is quoted only when it holds a line break, a double quote or a comma. For
            // example, a"b is written as "a""b" and abc stays abc. An empty field is written as
            // nothing, so the fields "" and "" give ",".
            if (isQuoted)
            {
                stringBuilder.Append('"');
                // Quotes are doubled only inside a quoted field. The parser rejects a quote in a
                // field that does not begin with one.
                fieldValue = fieldValue.Replace("\"", "\"\"");
            }

            // Append the field value
            stringBuilder.Append(fieldValue);

            // Close the quote
            if (isQuoted)
            {
                stringBuilder.Append('"');
            }
        }

        // Done
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Tries to parse a CSV record into an enumerable of fields.
    /// If there are not at least the guaranteed number of fields, the returned fields enumerable is filled with an appropriate number of empty string fields.
    /// </summary>
    [CanBeNull]
    public static Exception TryParseRecord([NotNull] string input, int guaranteedFieldCount,
        [ItemNotNull] [CanBeNull] out List<string> fieldList)
    {
        // Validate arguments
        Always.RequiresNotNull(input, nameof(input));
        // Zero means no padding. Fields beyond the guaranteed count are kept, never trimmed.
        Always.Requires<ArgumentOutOfRangeException>(guaranteedFieldCount >= 0, nameof(guaranteedFieldCount));

        // Try to parse as CSV record
        var exception = TryParseRecord(input, out fieldList);
        if (exception != null)
        {
            return exception;
        }

        // Ensure at least the guaranteed number of fields
        while (fieldList.Count < guaranteedFieldCount)
        {
            // Padding uses empty strings. For example, "a" with a count of 3 gives "a", "", "".
            fieldList.Add("");
        }

        // Success
        return null;
    }

    /// <summary>
    /// Tries to parse a CSV record into an enumerable of fields.
    /// </summary>
    [CanBeNull]
    public static Exception TryParseRecord([NotNull] string input,
        [ItemNotNull] [CanBeNull] out List<string> fieldList)
    {
        // Validate arguments
        Always.RequiresNotNull(input, nameof(input));

        // Set to null first, so every early error return leaves the out list null. Only success
        // assigns a list.
        fieldList = null;

        var fieldListLocal = new List<string>();

        // Special case: empty string (no fields)
        if (string.IsNullOrEmpty(input))
        {
            // An empty input gives zero fields rather than one empty field. A record made of a
            // single empty field, written as "", therefore reads back with no fields.
            fieldList = fieldListLocal;
            return null;
        }

        // Parse until the input is exhausted ("input" variable will be destroyed inside this loop)
        var originalInput = input; // Used only in exception messages
        while (true)
        {
            // Add a field
            string fieldValue;
            // The input can already be empty here after a trailing comma. That pass then adds one
            // final empty field.
            if (!string.IsNullOrEmpty(input) && input[0] == '"')
            {
                // The record begins with a double quote
                // ... so skip the first double quote and find the next double quote NOT followed by another double quote
                int index;
                for (index = 1; index < input.Length; ++index)
                {
                    if ((input[index] == '"') && ((index + 1 >= input.Length) || (input[index + 1] != '"')))
                    {
                        break;
                    }
                    if (input[index] == '"')
                    {
                        ++index;
                    }
                }
                // Reaching the end without finding a closing quote is a format error, as in "abc.
                if (index == input.Length)
                {
                    return new FormatException(
                            "CSV record field begins with double quote, but does not end with double quote: " + originalInput + ".").SetErrorId(
                            "BriviNex.{CED463CE}");
                }
                // The substring inside of the quotes is the value of the field 
                var innerString = input.Mid(1, index - 1);
                // Set the input to the remaining substring, after the quote
                input = input.Mid(index + 1);
                // Un-double the double quotes (that is, replace two double quotes with one)
                fieldValue = innerString.Replace("\"\"", "\"");
            }
            else
            {
                // The record does not begin with a double quote
                // ... so we can find a comma without worrying about quotes
                int index;
                for (index = 0; index < input.Length; ++index)
                {
                    // A quote anywhere in an unquoted field is an error, for example a"b.
                    if (input[index] == '"')
                    {
                        return new FormatException(
                                "CSV record field does not begin with double quote, but contains a double quote: " + originalInput + ".").SetErrorId(
                                "BriviNex.{5ECF6296}");
                    }
                    if (input[index] == ',')
                    {
                        break;
                    }
                }
                // Everything up to the comma is the field value
                fieldValue = input.Left(index);
                // Set the input to the remaining substring, starting at the comma
                input = input.Mid(index);
            }
            fieldListLocal.Add(fieldValue);

            // Input exhausted?
            if (string.IsNullOrEmpty(input))
            {
                break;
            }
            // Check the character
            if (input[0] != ',')
            {
                // The unquoted branch always stops at a comma or at the end of the input, so this
                // only triggers after a quoted field. For example, "a"b is rejected here.
                return new FormatException(
                        "CSV record field (enclosed in double quotes) is not followed by a comma: " + originalInput + ".").SetErrorId(
                        "BriviNex.{1AEA8C7C}");
            }
            // This skips the comma. If it was the last character, the next pass adds an empty
            // field, so "a," gives "a" and "".
            input = input.Mid(1);
        }

        // Success
        fieldList = fieldListLocal;
        return null;
    }
}
