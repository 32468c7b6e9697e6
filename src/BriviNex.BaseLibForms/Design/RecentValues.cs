using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Design
{

/// <summary>
/// Static class that provides values that recently used in various dialogs.
/// </summary>
/// <remarks>
/// <para>
/// This class offers static class that maintains the recently used values, so that they can be stored or recalled for later use.
/// </para>
/// </remarks>
[ComVisible(false)]
public static class RecentValues
{
    /// <summary>
    /// The computer name that was most recently used in such dialogs as "OPC Item Manager Editor Form" or "UA Browser Editor Form".
    /// </summary>
    [CanBeNull]
    public static string ComputerName { get; set; }
}

}
