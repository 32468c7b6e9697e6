using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Extension methods for the <see cref="ListView"/> class.
    /// </summary>
    internal static class ListView2Extension
    {
        /// <summary>
        /// Set <see cref="ListView.View"/> property and use our own auto-resize routine.
        /// </summary>
        /// <param name="listView">The list view where to set the view.</param>
        /// <param name="view">The desired view.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public static void SetView(
            [NotNull]
            this ListView listView,
            View view)
        {
            // Let the standard operation happen
            listView.View = view;
            // But now also ask our own listener
            if (view == View.Details)
            {
                // Plain ListView instances only get the view change; the refit applies only to
                // ListView2.
                var listView2 = listView as ListView2;
                if (listView2 != null)
                {
                    // The refit runs only when the control asks for it and only in Details mode,
                    // because the other views have no columns to fill the width.
                    if (listView2.LastColumnAutoResized)
                        listView2.AutoResizeLastColumn();
                }
            }
        }
    }
}
