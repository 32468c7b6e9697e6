using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc
{
/// <summary>
/// Provides extension methods for the <see cref="OpcTechnologies"/>.
/// </summary>
/// <remarks>
/// <para><b>Version Information</b></para>
/// <para>This API is supported and has the same behavior in (namely) all versions of BriviNex EasyOPC Classic Edition.</para>
/// </remarks>
/// <platform>BriviNex EasyOPC Classic Edition</platform>
[ComVisible(false)]
public static class OpcTechnologiesExtension
{
    /// <summary>
    /// Converts the specified OPC technologies to the "display" <see cref="T:System.String"/> form.
    /// </summary>
    /// <param name="technologies">The technologies.</param>
    /// <returns>
    /// A <see cref="T:System.String"/> value that is a human-readable "display" string representation
    /// of the specified OPC technologies.
    /// </returns>
    [NotNull]
    public static string GetDisplayText(this OpcTechnologies technologies)
    {
        // Checked first because zero sets no flag, and the join below would otherwise return an
        // empty string.
        if (technologies == OpcTechnologies.None)
        {
            return "None";
        }
        var elements = new List<string>();
        // Flags are tested one by one, so a combination reads, for example, "OPC-COM, OPC-XML".
        // Bits other than these three are not listed, and a value holding only such bits gives an
        // empty string.
        if ((technologies & OpcTechnologies.Unknown) != 0)
        {
            elements.Add("Unknown");
        }
        if ((technologies & OpcTechnologies.Com) != 0)
        {
            elements.Add("OPC-COM");
        }
        if ((technologies & OpcTechnologies.Xml) != 0)
        {
            elements.Add("OPC-XML");
        }
        return string.Join(", ", elements);
    }
}
}
