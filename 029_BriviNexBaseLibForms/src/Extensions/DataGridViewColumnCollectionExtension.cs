using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Extensions
{
    [ComVisible(false)]
    public static class DataGridViewColumnCollectionExtension
    {
        /// <summary>
        /// Generic extension method for all collections. Will return an array of all currently contained items, sorted using DisplayIndex property.
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static DataGridViewColumn[] GetSortedByDisplayIndex([NotNull]this DataGridViewColumnCollection collection)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(collection, nameof(collection));
            // Contract ensures
            ContractUtils.EnsuresNotNullResult<DataGridViewColumn[]>();

            // Copying into an array leaves the column collection unchanged by the sort.
            DataGridViewColumn[] items = new DataGridViewColumn[collection.Count];
            collection.CopyTo(items, 0);
            // Specify the selector function to sort by.
            Helper<DataGridViewColumn>.Sort(items, i => i.DisplayIndex);
            return items;
        }
    }
}
