using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for ListView.ListViewSubItem class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>This whole class is a subject of experimentation.</b>
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SubItem")]
    public static class ListViewSubItemExtension
    {
        /// <summary>
        /// Sets the text of the list view subitem.
        /// </summary>
        /// <param name="subItem">ListViewSubItem instance.</param>
        /// <param name="text">The text to be set in the subitem.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "subItem")]
        public static void ModifyText([NotNull] this ListViewItem.ListViewSubItem subItem, [CanBeNull] string text)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(subItem, nameof (subItem));

            // Text is assigned only when it changes, which avoids a needless write.
            if (subItem.Text != text)
            {
                subItem.Text = text;
            }
        }
    }
}
