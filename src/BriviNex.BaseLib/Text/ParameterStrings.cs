using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Provides methods related to parameter strings that contain parameters in form of semicolon-delimited NAME:VALUE pairs.
/// </summary>
[ComVisible(false)]
public static class ParameterStrings
{
    /// <summary>
    /// Parses a parameter string into a dictionary of the parameter name-value pairs with uppercase names.
    /// </summary>
    /// <returns>
    /// True if successful, false otherwise.
    /// </returns>
    public static bool ParseParameterString([NotNull] string parameterString, [Annotations.ElementsNotNull] [NotNull] out Dictionary<string, string> parameterDictionary)
    {
        Always.RequiresNotNull(parameterString, nameof(parameterString));

        parameterDictionary = [];
        // White space is trimmed around the whole string and after each ';'. Empty chunks such as
        // "; ;" are skipped.
        var workingString = parameterString.Trim();
        while (workingString.Length != 0)
        {
            // Grab the chunk ending at next ';'
            var index = workingString.IndexOf(";", StringComparison.Ordinal);
            string nameValuePair;
            if (index == -1)
            {
                nameValuePair = workingString;
                workingString = "";
            }
            else
            {
                nameValuePair = workingString.Substring(0, index);
                workingString = workingString.Substring(index + 1);
            }
            workingString = workingString.Trim();

            // Empty pair?
            if (nameValuePair.Length == 0)
            {
                continue;
            }

            // Get the boundary between name and value
            index = nameValuePair.IndexOf(":", StringComparison.Ordinal);
            if (index == -1)
            {
                // A chunk without a colon fails the whole parse. The out dictionary keeps the
                // pairs added before that point.
                return false;
            }
            // The split is on the first colon only, so "URL: a:b" gives the name URL and the value
            // "a:b".
            var name = nameValuePair.Substring(0, index).TrimEnd();
            // Names are upper-cased before the duplicate check, so "a:1;A:2" counts as a duplicate
            // and returns false.
            name = name.ToUpperInvariant();
            var value = nameValuePair.Substring(index + 1).TrimStart();

            // Check whether such a parameter is already present 
            if (parameterDictionary.ContainsKey(name))
            {
                return false;
            }

            // Add the pair to the dictionary
            parameterDictionary[name] = value;
        }

        // All parsed
        return true;
    }

    /// <summary>
    /// Forms a parameter string from the given name-value pairs.
    /// </summary>
    /// <returns>
    /// True if successful, false otherwise.
    /// </returns>
    public static bool MakeParameterString([NotNull] IEnumerable<KeyValuePair<string, string>> parameterKeyValuePairs, [NotNull] out string parameterString)
    {
        Always.RequiresNotNull(parameterKeyValuePairs, nameof(parameterKeyValuePairs));

        var result = new StringBuilder();
        foreach (var nameValuePair in parameterKeyValuePairs)
        {
            // The output has the form "A: 1; B: 2; ". The trailing "; " is accepted when parsing,
            // but the parser upper-cases the names. This method always returns true.
            result.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1}; ", nameValuePair.Key, nameValuePair.Value);
        }

        // Done
        parameterString = result.ToString();
        return true;
    }
}
