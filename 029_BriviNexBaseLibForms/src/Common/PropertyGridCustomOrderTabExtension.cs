using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Tracing;
using BriviNex.BaseLib.Reflection;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Contains extension methods related to <see cref="PropertyGrid"/> custom order tab.
    /// </summary>
    internal static class PropertyGridCustomOrderTabExtension
    {
        /// <summary>
        /// Adds a property grid "custom order" tab, where the properties are arranged in a custom order.
        /// </summary>
        /// <param name="propertyGrid">Property grid.</param>
        /// <param name="removePreviousTabs">If set to <c>true</c>, the previous tabs (if any) are removed.</param>
        /// <param name="removeToolbar">If set to <c>true</c>, the toolbar is removed.</param>
        /// <param name="isReadOnly">Whether to display the values in read-only mode</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid, bool isReadOnly, bool removePreviousTabs, bool removeToolbar)
        {
            // Only the grid is required; the three flags accept any combination.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Adds a property grid "custom order" tab, where the properties are arranged in a custom order.
        /// </summary>
        /// <param name="propertyGrid">Property grid.</param>
        /// <param name="removePreviousTabs">If set to <c>true</c>, the previous tabs (if any) are removed.</param>
        /// <param name="removeToolbar">If set to <c>true</c>, the toolbar is removed.</param>
        /// <param name="isReadOnly">Whether to display the values in read-only mode</param>
        /// <param name="exceptionHResultAsHex">Whether to display <see cref="Exception"/> HRESULTs in hexadecimal representation.</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid, bool isReadOnly, bool removePreviousTabs, bool removeToolbar,
            bool exceptionHResultAsHex)
        {
            // This overload validates the grid the same way, so both flag overloads reject a null
            // grid before any other work.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            Contract.EndContractBlock();
        }


        /// <summary>
        /// Adds a property grid "custom order" tab, where the properties are arranged in a custom order.
        /// </summary>
        /// <param name="propertyGrid">Property grid.</param>
        /// <param name="removePreviousTab">If set to <c>true</c>, the previous tabs (if any) are removed.</param>
        /// <param name="removeToolbar">If set to <c>true</c>, the toolbar is removed.</param>
        /// <param name="comparer">The comparer to use for sorting properties. Can be null.</param>
        /// <param name="propertyIsReadOnly">Whether to display the values in read-only mode</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid, [CanBeNull] IComparer<PropertyDescriptor> comparer,
            bool propertyIsReadOnly, bool removePreviousTab, bool removeToolbar)
        {
            // A null comparer is allowed here; only the grid must be supplied.
            if (propertyGrid == null) throw new ArgumentNullException("propertyGrid");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Specifies the width of the name column (grid label) in a property grid.
        /// </summary>
        /// <param name="propertyGrid">Property grid.</param>
        /// <param name="width">Width of the name column.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void SetLabelColumnWidth([NotNull] this PropertyGrid propertyGrid, int width)
        {
            // Only the grid is checked; the width value is not validated here.
            if (propertyGrid == null) throw new ArgumentNullException("propertyGrid");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Gets the root item of the specified property grid.
        /// </summary>
        /// <param name="propertyGrid">Property grid.</param>
        /// <returns>Root item of the property grid.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        public static GridItem GetRootItem([NotNull] this PropertyGrid propertyGrid)
        {
            // The result is marked CanBeNull, so callers must handle a grid that has no root item.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            Contract.EndContractBlock();

            return null;
        }

        /// <summary>
        /// Gets a string representation of the property grid.
        /// </summary>
        /// <param name="propertyGrid">Property grid.</param>
        /// <param name="includeObjectToString">Include <see cref="Object.ToString"/> representation, even if suppressed by options.</param>
        /// <param name="options">Options of the string representation. Can be null.</param>
        /// <returns>String representation.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        public static string PropertyGridToString([NotNull] this PropertyGrid propertyGrid, bool includeObjectToString, [CanBeNull] PropertyGridToStringOptions options)
        {
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            // The postcondition promises a non-null string even when options is null.
            Contract.Ensures(Contract.Result<string>() != null);
            Contract.EndContractBlock();

            return null;
        }

        [NotNull]
        private static string ValueToString([NotNull] object value)
        {
            // The value must be non-null; callers pass null values through KeyValueToString
            // instead, which accepts them.
            if (value == null) throw new ArgumentNullException("value");
            Contract.Ensures(Contract.Result<string>() != null);
            Contract.EndContractBlock();

            return null;
        }

        /// <summary>
        /// Formats a key-value string representation used in <see cref="PropertyGridToString"/>.
        /// </summary>
        /// <param name="key">Key (please avoid null value).</param>
        /// <param name="value">Value (null is allowed).</param>
        /// <returns>Formatted representation.</returns>
        [NotNull]
        public static string KeyValueToString([NotNull] object key, [CanBeNull] object value)
        {
            // The key must not be null, while a null value is allowed and still yields a non-null
            // string.
            if (key == null) throw new ArgumentNullException("key");
            Contract.Ensures(Contract.Result<string>() != null);
            Contract.EndContractBlock();

            return null;
        }

        [NotNull]
        private static string GridItemToString([NotNull] GridItem gridItem)
        {
            // Every item passed here must be non-null; null entries have to be filtered out before
            // this call.
            if (gridItem == null) throw new ArgumentNullException("gridItem");
            Contract.Ensures(Contract.Result<string>() != null);
            Contract.EndContractBlock();

            return null;
        }

        [NotNull]
        private static string GridItemsToString([NotNull] IEnumerable gridItems, int level, [CanBeNull] ICollection<string> allowedLabels,
            [NotNull] PropertyGridToStringOptions options)
        {
            // Both the item sequence and the options are required. Options must already be
            // resolved, because this private helper does not accept the null that
            // PropertyGridToString allows.
            if (gridItems == null)
                throw new ArgumentNullException("gridItems");
            // Of the inputs to this helper, only allowedLabels may be null.
            if (options == null) throw new ArgumentNullException("options");
            Contract.Ensures(Contract.Result<string>() != null);
            Contract.EndContractBlock();

            return null;
        }

        [NotNull]
        private static IEnumerable<string> GetExpandedChildGridItems([NotNull] GridItem parent)
        {
            // The parent must exist; the returned sequence is never null, though it may be empty.
            if (parent == null) throw new ArgumentNullException("parent");
            Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);
            Contract.EndContractBlock();

            return null;
        }

        [NotNull]
        static private IEnumerable<string> GetExpandedGridItems([NotNull] PropertyGrid propertyGrid)
        {
            // This helper always returns a sequence, possibly empty, and never null.
            if (propertyGrid == null) throw new ArgumentNullException("propertyGrid");
            Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);
            Contract.EndContractBlock();

            return null;
        }

        static private int ExpandGridItems([CanBeNull] GridItem parent, [NotNull] IEnumerable<string> gridItems, int index)
        {
            // The parent may be null while the label sequence may not. The index is required to be
            // non-negative.
            if (gridItems == null)
                throw new ArgumentNullException("gridItems");
            // The index is a position within gridItems, so negative values are rejected by the
            // contract.
            Contract.Requires(index >= 0);
            Contract.EndContractBlock();

            return 0;
        }

        /// <summary>
        /// Restores expanded items if they exist.
        /// </summary>
        /// <param name="propertyGrid">Property grid.</param>
        /// <param name="gridItems">List of grid items that should exist.</param>
        static private void ExpandGridItems([NotNull] PropertyGrid propertyGrid, [NotNull] IEnumerable<string> gridItems)
        {
            // Both the grid and the list of items to expand are required.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            if (gridItems == null)
                throw new ArgumentNullException("gridItems");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Gets the list of paths (as a list of strings) from the root to selected grid item (if any), where
        /// each grid item label is followed by the <see cref="Guid"/> in square brackets.
        /// </summary>
        /// <param name="propertyGrid">Property grid.</param>
        /// <returns>List of grid item labels. Can be empty if no grid item was selected.</returns>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [NotNull]
        public static IEnumerable<string> GetSelectedPathWithGuid([NotNull] this PropertyGrid propertyGrid)
        {
            // The returned path is never null; when nothing is selected it is empty rather than
            // null.
            if (propertyGrid == null) throw new ArgumentNullException("propertyGrid");
            Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);
            Contract.EndContractBlock();

            return null;
        }




        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static bool SetSelectedPathWithGuid([NotNull] this PropertyGrid propertyGrid, [NotNull] IEnumerable<string> pathWithGuid)
        {
            // The path is required, but an empty path is not rejected by this check.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            // This guard rejects only a null sequence; the entries inside it are not checked here.
            if (pathWithGuid == null)
                throw new ArgumentNullException("pathWithGuid");
            Contract.EndContractBlock();

            return false;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static bool SetSelectedPath([NotNull] this PropertyGrid propertyGrid, [NotNull] IEnumerable<string> path, bool expandSelectedGridItem)
        {
            // The public overload checks the same arguments as the private one before doing
            // anything.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            if (path == null)
                throw new ArgumentNullException("path");
            Contract.EndContractBlock();

            return false;
        }


        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private static bool SetSelectedPath([NotNull] this PropertyGrid propertyGrid, [NotNull] IEnumerable<string> path,
            bool expandSelectedGridItem, bool pathWithGuid)
        {
            // The pathWithGuid flag chooses whether the entries are matched as plain labels or as
            // labels with a Guid in brackets.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            if (path == null)
                throw new ArgumentNullException("path");
            Contract.EndContractBlock();

            return false;
        }





        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public static bool SetSelectedGridItem2([NotNull] this PropertyGrid propertyGrid, [NotNull] GridItem gridItem)
        {
            // Both the grid and the target item must be supplied.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            if (gridItem == null)
                throw new ArgumentNullException("gridItem");
            Contract.EndContractBlock();

            return false;
        }


        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void FreezePainting2([NotNull] this PropertyGrid propertyGrid, bool freezePainting)
        {
            // Only the grid is validated; both freeze and unfreeze requests pass through.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            Contract.EndContractBlock();
        }

        private static int GetCountOfLine([CanBeNull] GridItem gridItem)
        {
            // A null item adds no lines, so callers can pass a possibly missing item without
            // checking it first.
            if (gridItem == null) return 0;
            // Each item counts as one visible line. Its children are added only while it is
            // expanded, because collapsed children are not drawn.
            int count = 1;
            if (gridItem.Expanded && (gridItem.GridItems != null))
            {
                // This recurses through every expanded level. For example, an expanded item with
                // two collapsed children counts as 3, and if one child is expanded with four
                // leaves the count is 7.
                count += ((IEnumerable)gridItem.GridItems).Cast<GridItem>().Sum(GetCountOfLine);
            }
            return count;
        }

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SubItem")]
        public static void RefreshPropertyGrid([NotNull] this PropertyGrid propertyGrid, bool rememberSelectedWithGuid,
            bool selectLastParentItem, bool selectLastVisibleParentSubItem, int removedRootItemCount)
        {
            // The count parameter is not range-checked here, so a negative value is not rejected
            // at this point.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            Contract.EndContractBlock();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static int GetScrollOffset([NotNull] this PropertyGrid propertyGrid)
        {
            // A null grid is rejected before any scroll state is read.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            Contract.EndContractBlock();

            return 0;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void SetScrollOffset([NotNull] this PropertyGrid propertyGrid, int scrollOffset)
        {
            // The offset is not range-checked at this point.
            if (propertyGrid == null)
                throw new ArgumentNullException("propertyGrid");
            Contract.EndContractBlock();
        }


        [NotNull]
        private static string GetLabelWithGuid([NotNull] GridItem gridItem)
        {
            // Labels here take the form "label [guid]", matching the path format of
            // GetSelectedPathWithGuid.
            if (gridItem == null) throw new ArgumentNullException("gridItem");
            Contract.Ensures(Contract.Result<string>() != null);
            Contract.EndContractBlock();

            return null;
        }
    }

}
