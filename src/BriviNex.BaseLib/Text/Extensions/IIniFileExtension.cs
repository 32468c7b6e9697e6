using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Text.Extensions;

/// <summary>
/// <see cref="IIniFile"/> extension property methods.
/// </summary>
[ComVisible(false)]
public static class IIniFileExtension
{
    /// <summary>
    /// Retrieves key names and values in the given section.
    /// </summary>
    /// <param name="iniFile">Reference to the interface.</param>
    /// <param name="sectionName"><para>Section name.</para></param>
    [NotNull]
    public static IEnumerable<KeyValuePair<string, string?>> GetKeyNamesAndValues([NotNull] this IIniFile iniFile, [NotNull] string sectionName)
    {
        // Arguments are checked here, straight away, because the iterator below would not run its
        // checks until the first item was read.
        Always.RequiresNotNull(iniFile);
        Always.RequiresNotNull(sectionName);

        return EnumerateKeyNamesAndValues(iniFile, sectionName);
    }

    [NotNull]
    private static IEnumerable<KeyValuePair<string, string?>> EnumerateKeyNamesAndValues([NotNull] IIniFile iniFile, [NotNull] string sectionName)
    {
        foreach (string keyName in iniFile.GetKeyNames(sectionName))
        {
            // Each value is looked up again by name, so a repeated key gives its first value each
            // time it is listed.
            string? keyValue = iniFile.FindString(sectionName, keyName);
            yield return new KeyValuePair<string, string?>(keyName, keyValue);
        }
    }
}
