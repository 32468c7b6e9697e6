/*
 * Switches a list view's view mode; when it becomes Details on a ListViewNoFlicker with
 * LastColumnAutoResized set, the last column is refitted at once. A plain ListView only gets its
 * View changed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;


namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Contains extension methods for the <see cref="ListView"/> control.
/// </summary>
[ComVisible(false)]
public static class ListViewNoFlickerExtension
{
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static void SetView([NotNull] this ListView listView, View view)
    {
        // A null listView throws ArgumentNullException.
        Contract.Requires<ArgumentNullException>(listView != null);

        listView.View = view;
        if (view == View.Details)
        {
            ListViewNoFlicker listViewNoFlicker = listView as ListViewNoFlicker;
            if (listViewNoFlicker != null)
            {
                if (listViewNoFlicker.LastColumnAutoResized)
                    listViewNoFlicker.AutoResizeLastColumn();
            }
        }
    }
}
}
