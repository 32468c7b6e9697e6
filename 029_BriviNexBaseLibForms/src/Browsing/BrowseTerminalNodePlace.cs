/*
 * Picks list or tree as the preferred place, with PreferList as value 0 and default.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [ComVisible(false)]
    public enum BrowseTerminalNodePlace
    {
        PreferList,
        PreferTree,
    }
}
