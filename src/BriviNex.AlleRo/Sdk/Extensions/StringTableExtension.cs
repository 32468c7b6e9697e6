using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="StringTable"/> type.
/// </summary>
internal static class StringTableExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Appends all strings in an enumeration to the table.
    /// </summary>
    /// <param name="stringTable">The string table to operate on.</param>
    /// <param name="strings">The strings to append.</param>
    public static void AppendRange([NotNull] this StringTable stringTable, [NotNull] IEnumerable<string> strings)
    {
        // Strings are appended in enumeration order through StringTable.Append.
        foreach (string s in strings)
        {
            stringTable.Append(s);
        }
    }

    #endregion
}
