/*
 * Compares two CommandID values, either possibly null, by their numeric ID and menu group Guid.
 */
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Design.Utilities
{
    [ComVisible(false)]
    public static class CommandIDUtilities
    {
        public static bool AreEqual([CanBeNull] CommandID first, [CanBeNull] CommandID second)
        {
            // Covers both arguments being null and both being the same instance.
            if (first == second) return true;
            if ((first == null) || (second == null)) return false;
            return (first.ID == second.ID) && (first.Guid == second.Guid);
        }
    }
}
