/*
 * Adds a separator item to a list of tool strip items, such as a menu's item collection.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Extensions
{

[ComVisible(false)]
public static class IListOfToolStripItemExtension
{
    public static void AddSeparator([NotNull, ItemNotNull] this IList<ToolStripItem> list)
    {
        // This checks the list and every item in it for null, not only the list itself.
        Always.RequiresAllNotNull(list, nameof(list));
        list.Add(new ToolStripSeparator());
    }
}

}
