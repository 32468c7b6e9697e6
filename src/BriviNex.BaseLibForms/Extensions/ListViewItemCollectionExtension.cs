/*
 * Extension methods that let a ListView's item collection be enumerated as typed items, copied to
 * an array, and have several items removed at once. Each RemoveRange overload converts its
 * argument to a sequence of ListViewItem and passes it to the IEnumerable overload, which removes
 * the items one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Extensions
{

	[ComVisible(false)]
	public static class ListViewItemCollectionExtension
	{
		[NotNull]
		public static IEnumerable<ListViewItem> AsEnumerable([ItemNotNull, NotNull] this ListView.ListViewItemCollection itemCollection)
		{
			Always.RequiresAllNotNull(itemCollection, nameof(itemCollection));

			// Cast is lazy, so the sequence reads the collection each time it is enumerated rather
			// than taking a snapshot.
			return itemCollection.Cast<ListViewItem>();
		}

		public static void RemoveRange(
			[ItemNotNull, NotNull] this ListView.ListViewItemCollection itemCollection,
			[NotNull] IEnumerable<ListViewItem> items)
		{
			Always.RequiresAllNotNull(itemCollection, nameof(itemCollection));
			Always.RequiresAllNotNull(items, nameof(items));

			// Items are removed in the order the sequence yields them, one Remove call each.
			foreach (var item in items)
			{
				itemCollection.Remove(item);
			}
		}

		public static void RemoveRange(
			[ItemNotNull, NotNull] this ListView.ListViewItemCollection itemCollection,
			[ItemNotNull, NotNull] ListView.ListViewItemCollection items)
		{
			Always.RequiresAllNotNull(itemCollection, nameof(itemCollection));
			Always.RequiresAllNotNull(items, nameof(items));

			// This goes to the IEnumerable overload, which checks the items again.
			itemCollection.RemoveRange(items.Cast<ListViewItem>());
		}

		public static void RemoveRange(
			[ItemNotNull, NotNull] this ListView.ListViewItemCollection itemCollection,
			[ItemNotNull, NotNull] ListView.SelectedListViewItemCollection items)
		{
			Always.RequiresAllNotNull(itemCollection, nameof(itemCollection));
			Always.RequiresAllNotNull(items, nameof(items));

			// The selected items are cast and passed to the same IEnumerable overload.
			itemCollection.RemoveRange(items.Cast<ListViewItem>());
		}

		[ItemNotNull, NotNull]
		public static ListViewItem[] ToArray([ItemNotNull, NotNull] this ListView.ListViewItemCollection itemCollection)
		{
			Always.RequiresAllNotNull(itemCollection, nameof(itemCollection));

			// ToArray copies the items into a new array, so later changes to the collection do not
			// affect it.
			return itemCollection.AsEnumerable().ToArray();
		}

	}

}
