using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// This class provides a number of static extension methods that extend the functionality of
    /// <see cref="ListViewItem.ListViewSubItem"/>-derived types.
    /// </summary>
    [ComVisible(false)]
    public static class ListViewSubItemExtension
    {
        /// <summary>
        /// Resolved once when the class is initialized; GetOwner reads it to find the item holding
        /// the subitem, which may be null.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo OwnerFieldInfo =
            typeof(ListViewItem.ListViewSubItem).GetField67("owner");

        [CanBeNull]
        private static ListViewItem GetOwner([NotNull] this ListViewItem.ListViewSubItem listViewSubItem)
        {
            return (ListViewItem) OwnerFieldInfo.GetValue(listViewSubItem);
        }

        /// <summary>
        /// Set the text value of the <see cref="ListViewItem.ListViewSubItem"/> only if the new value
        /// differs from the current value.
        /// </summary>
        /// <param name="listViewSubItem">The list view sub item this method operates on.</param>
        /// <param name="text">The new text value.</param>
        public static void ModifyText([NotNull] this ListViewItem.ListViewSubItem listViewSubItem, [CanBeNull] string text)
        {
            Always.RequiresNotNull(listViewSubItem, "listViewSubItem");

            string currentText = listViewSubItem.Text;
            // String equality is ordinal and null differs from empty, so replacing null with an
            // empty string still assigns. Equal text skips the setter.
            if (text != currentText)
            {
                listViewSubItem.Text = text;
            }
        }

        /// <summary>
        /// Returns a managed version of the <see cref="ListViewItem.ListViewSubItem.Bounds"/> property which
        /// does not throw managed exception
        /// </summary>
        public static Rectangle SafeGetBounds([NotNull] this ListViewItem.ListViewSubItem listViewSubItem)
        {
            Always.RequiresNotNull(listViewSubItem, "listViewSubItem");

            ListViewItem owner = GetOwner(listViewSubItem);
            // A subitem whose owner is in a list view with a created handle, but which that owner
            // no longer lists in SubItems, gets Rectangle.Empty instead of reading Bounds.
            if ((owner?.ListView != null) && owner.ListView.IsHandleCreated &&
                owner.SubItems.IndexOf(listViewSubItem) == -1)
            {
                return Rectangle.Empty;
            }

            return listViewSubItem.Bounds;
        }
    }
}
