using System.Runtime.InteropServices;

using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <see cref="INamedValues"/> interface.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class INamedValuesExtension
{
    /// <summary>
    /// Returns a value that has a specified name.
    /// </summary>
    /// <param name="namedValues">Named Values.</param>
    /// <param name="name">Name to search for. The search is case-sensitive.</param>
    public static bool FindValue<T>([NotNull] this INamedValues namedValues, [NotNull] string name, [CanBeNull] out T value)
        where T : class
    {
        Always.RequiresNotNull(namedValues);
        Always.RequiresNotNull(name);
        object valueAsObject;
        if (!namedValues.FindValue(name, out valueAsObject))
        {
            value = default(T);
            return false;
        }
        // A value that exists but is not of type T also yields false with value null,
        // indistinguishable from a missing name.
        value = valueAsObject as T;
        return value is not null;
    }

    /// <summary>
    /// Formats values (as their names) of a list into a string that is suitable for a later use by the
    /// corresponding Parse method.
    /// </summary>
    /// <param name="list">List to format.</param>
    [Pure, NotNull]
    public static string FormatList([NotNull] this INamedValues namedValues, [NotNull] [ItemNotNull] IReadOnlyList<string> list)
    {
        Always.RequiresNotNull(namedValues);
        Always.RequiresAllNotNull(list);

        // Names are not checked against namedValues and a name containing a comma would split into
        // two on parsing.
        return string.Join(",", list);
    }

    /// <summary>
    /// Formats values (as their names) of a set into a string that is suitable for a later use by the
    /// corresponding Parse method.
    /// </summary>
    /// <param name="set">Set to format.</param>
    [Pure, NotNull]
    public static string FormatSet([NotNull] this INamedValues namedValues, [NotNull] [ItemNotNull] ISet<string> set)
    {
        Always.RequiresNotNull(namedValues);
        Always.RequiresAllNotNull(set);

        // An empty set and the full set use the keywords None and All, which ParseSet recognizes
        // before list parsing.
        if (set.Count == 0)
            return "None";
        // With no defined names every set passes this test, so an empty set was already handled
        // above to keep it as None.
        if (namedValues.GetNames().All(set.Contains))
            return "All";

        // Set order is not defined, so the list order in the output may vary between runs.
        return namedValues.FormatList(set.ToList());
    }

    /// <summary>
    /// Returns the name of a value.
    /// </summary>
    /// <param name="value">Value to look up.</param>
    /// <returns>Name.</returns>
    [NotNull]
    public static string GetName([NotNull] this INamedValues namedValues, [CanBeNull] object value)
    {
        Always.RequiresNotNull(namedValues);

        string name;
        if (!namedValues.FindName(value, out name))
        {
            // Thrown rather than returning null, because null may itself be a named value.
            throw new InvalidOperationException().SetErrorId("BriviNex.{CEFA8E22}");
        }
        return name;
    }

    /// <summary>
    /// Returns a value that has a specified name.
    /// </summary>
    /// <param name="name">Name to search for. The search is case-sensitive.</param>
    /// <returns>Value</returns>
    [CanBeNull]
    public static object GetValue([NotNull] this INamedValues namedValues, [NotNull] string name)
    {
        Always.RequiresNotNull(namedValues);
        Always.RequiresNotNull(name);

        object value;
        if (!namedValues.FindValue(name, out value))
        {
            throw new InvalidOperationException().SetErrorId("BriviNex.{25A7D023}");
        }
        return value;
    }

    /// <summary>
    /// Determines whether the searched value is present. The search is case-sensitive.
    /// </summary>
    /// <param name="value">Value to test for.</param>
    /// <returns>True if the value is present, otherwise false.</returns>
    [Pure]
    public static bool HasName([NotNull] this INamedValues namedValues, [CanBeNull] object value)
    {
        Always.RequiresNotNull(namedValues);

        string name;
        return namedValues.FindName(value, out name);
    }

    /// <summary>
    /// Determines whether the searched name is present. The search is case-sensitive.
    /// </summary>
    /// <param name="name">Name to test for.</param>
    /// <returns>True if the name is present, otherwise false.</returns>
    [Pure]
    public static bool HasValue([NotNull] this INamedValues namedValues, [NotNull] string name)
    {
        Always.RequiresNotNull(namedValues);
        Always.RequiresNotNull(name);

        object value;
        return namedValues.FindValue(name, out value);
    }

    /// <summary>
    /// Parses a string (as saved by the corresponding Format function).
    /// </summary>
    /// <param name="value">String to parse.</param>
    [Pure, NotNull] [ItemNotNull]
    public static IReadOnlyList<string> ParseList([NotNull] this INamedValues namedValues, [NotNull] string value, bool ignoreCase)
    {
        Always.RequiresNotNull(namedValues);
        Always.RequiresNotNull(value);
        List<string> list = new List<string>();
        while (true)
        {
            value = value.Trim();
            if (string.IsNullOrEmpty(value))
            {
                break;
            }

            // Splitting into at most two parts takes one name per pass; for "A, B,C" the passes
            // yield "A", "B", "C".
            string[] parts = value.Split(new[] { ',' }, 2);
            string toEncoderName = parts[0];
            // This check is always case-sensitive; ignoreCase is not applied to individual names.
            if (!namedValues.HasValue(toEncoderName))
            {
                throw new ArgumentException("Named value in the list is not defined: \"" + toEncoderName + "\".").SetErrorId("BriviNex.{AD8BEEBF}");
            }

            list.Add(toEncoderName);

            // A trailing comma leaves an empty remainder, which ends the loop on the next pass;
            // "A,,B" fails on the empty middle name.
            value = (parts.Length >= 2) ?  parts[1] : "";
        }

        return list;
    }
    
    /// <summary>
    /// Parses a string (as saved by the corresponding Format function).
    /// </summary>
    /// <param name="value">String to parse.</param>
    [Pure, NotNull, ItemNotNull]
    public static HashSet<string> ParseSet([NotNull] this INamedValues namedValues, [NotNull] string value, bool ignoreCase)
    {
        Always.RequiresNotNull(namedValues);
        Always.RequiresNotNull(value);
        value = value.Trim();
        if (string.IsNullOrEmpty(value))
        {
            // An empty set must be written as None, so blank input is rejected instead of meaning
            // the empty set.
            throw new ArgumentException("Named value set string cannot be empty or consist only of white-space characters.").SetErrorId("BriviNex.{4EDFB34D}");
        }

        StringComparison stringComparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        // ignoreCase applies only to the None and All keywords.
        if (value.Equals("None", stringComparison))
        {
            return [];
        }
        if (value.Equals("All", stringComparison))
        {
            HashSet<string> full = [];
            foreach (string toEncoderName in namedValues.GetNames())
            {
                full.Add(toEncoderName);
            }
            return full;
        }
        HashSet<string> set = [];
        foreach (string toEncoderName in namedValues.ParseList(value, ignoreCase))
        {
            set.Add(toEncoderName);
        }
        return set;
    }

    /// <summary>
    /// Returns an enumerable sequence of pairs of all name-value assignments in the set.
    /// </summary>
    /// <returns>IEnumerable.</returns>
    [Pure, NotNull]
    public static IEnumerable<KeyValuePair<string, object>> ToNameValuePairs([NotNull] this INamedValues namedValues)
    {
        Always.RequiresNotNull(namedValues);
        // Each pair does a second lookup by name, so enumeration costs one FindValue per name and
        // runs lazily on each enumeration.
        return namedValues.GetNames().Select(name => new KeyValuePair<string, object>(name, namedValues.GetValue(name)));
    }

    /// <summary>
    /// Returns an enumerable sequence of pairs of all value-name assignments in the set.
    /// </summary>
    [Pure, NotNull]
    public static IEnumerable<KeyValuePair<object, string>> ToValueNamePairs([NotNull] this INamedValues namedValues)
    {
        Always.RequiresNotNull(namedValues);
        // GetName throws if a value has no name, which surfaces only when the sequence is
        // enumerated.
        return namedValues.GetValues().Select(value => new KeyValuePair<object, string>(value, namedValues.GetName(value)));
    }
}
