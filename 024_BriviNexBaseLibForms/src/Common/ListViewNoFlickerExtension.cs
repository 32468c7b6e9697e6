using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A class to act as an extender of the <b>ListView</b> class.
    /// </summary>
    internal static class ListViewNoFlickerExtension
    {
        /// <summary>
        /// Sets the view on any ListView; the last-column resize runs only for ListViewNoFlicker in
        /// Details view with LastColumnAutoResized set.
        /// </summary>
        public static void SetView([NotNull] this ListView listView, View view)
        {
            // The view is assigned first so the resize measures columns in the new mode.
            listView.View = view;

            if (view == View.Details)
            {
                // The view being set, we must check whether the list view is of the right class.
                var listViewNoFlicker = listView as ListViewNoFlicker;
                if (listViewNoFlicker != null) // we need the LastColumnAutoResized
                {
                    if (listViewNoFlicker.LastColumnAutoResized)
                        listViewNoFlicker.AutoResizeLastColumn();
                }
            }
        }
    }
}
