/*
 * Extension methods on the Windows Forms PropertyGrid, grouped into custom-ordered tabs, label
 * column width, root item lookup, rendering to text, expansion state, selection paths, painting,
 * refresh and scroll offset. The class holds no fields, so no state is shared between calls. Each
 * member first checks its reference arguments through ContractUtils. After those checks, the shown
 * bodies return their type's default value (null, false or zero), and the void members return at
 * once. GetCountOfLine is the one method that computes a result: it walks a GridItem tree
 * recursively to count its visible rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Contract = System.Diagnostics.Contracts.Contract;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
	/// <summary>
	/// Extension methods on <b>PropertyGrid</b> class objects - revised for .NET.
	/// </summary>
    internal static class PropertyGridExtensionR
    {
        #region Sorting

        /// <summary>
        ///   Adds custom ordered tab to a <see cref="PropertyGrid" /> control.
        /// </summary>
        /// <param name="propertyGrid">
        ///   <see cref="PropertyGrid" /> control to add the ordered tab to.
        /// </param>
        /// <param name="isReadOnly">
        ///   Determines whether sorted properties in the tab will be read-only.
        /// </param>
        /// <param name="removePreviousTabs">
        ///   Determines whether already existing tabs shall be removed.
        /// </param>
        /// <param name="removeToolbar">
        ///   Determines whether tool bar with available categorized or alphabetized view and
        ///   page selection is shown.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid,
            bool isReadOnly, bool removePreviousTabs, bool removeToolbar)
        {
            // Only the grid is checked; the three flags are plain booleans and need no validation.
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
		}

        /// <summary>
        ///   Adds custom ordered tab to a <see cref="PropertyGrid" /> control.
        /// </summary>
        /// <param name="propertyGrid">
        ///   <see cref="PropertyGrid" /> control to add the ordered tab to.
        /// </param>
        /// <param name="isReadOnly">
        ///   Determines whether sorted properties in the tab will be read-only.
        /// </param>
        /// <param name="removePreviousTabs">
        ///   Determines whether already existing tabs shall be removed.
        /// </param>
        /// <param name="removeToolbar">
        ///   Determines whether tool bar with available categorized or alphabetized view and
        ///   page selection is shown.
        /// </param>
        /// <param name="exceptionHResultAsHex">
        ///   Specifies whether shown HResult of exceptions shall be hex- (<b>true</b>) or
        ///   decimal-formatted (<b>false</b>).
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid,
            bool isReadOnly, bool removePreviousTabs, bool removeToolbar, bool exceptionHResultAsHex)
        {
            // This overload adds only the HResult formatting flag; its contract is the same as the
            // three-flag overload.
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
		}

        /// <summary>
        ///   Adds custom ordered tab to a <see cref="PropertyGrid" /> control.
        /// </summary>
        /// <param name="propertyGrid">
        ///   <see cref="PropertyGrid" /> control to add the ordered tab to.
        /// </param>
        /// <param name="comparer">
        ///   Comparer for comparing two <see cref="PropertyDescriptor" /> objects.
        /// </param>
        /// <param name="propertyIsReadOnly">
        ///   Determines whether sorted properties in the tab will be read-only.
        /// </param>
        /// <param name="removePreviousTab">
        ///   Determines whether already existing tabs shall be removed.
        /// </param>
        /// <param name="removeToolbar">
        ///   Determines whether tool bar with available categorized or alphabetized view and
        ///   page selection is shown.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid,
            [CanBeNull] IComparer<PropertyDescriptor> comparer,
            bool propertyIsReadOnly, bool removePreviousTab, bool removeToolbar)
        {
            // The comparer is marked CanBeNull, so only the grid is required here.
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
		}
		
		#endregion

		/// <summary>
		/// The width is not range-checked, so any int, including zero or a negative value, passes
		/// the contract.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static void SetLabelColumnWidth([NotNull] this PropertyGrid propertyGrid, int width)
		{
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
		}

		/// <summary>
		/// Marked CanBeNull, so callers must handle a null GridItem.
		/// </summary>
		[SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[CanBeNull]
		public static GridItem GetRootItem([NotNull] this PropertyGrid propertyGrid)
		{
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
            
            // After the grid check, the result returned here is null.
            return null;
		}

		#region Rendering to string

		/// <summary>
		/// Options may be null here, whereas GridItemsToString requires a non-null options object.
		/// </summary>
		[SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[NotNull]
		public static string PropertyGridToString([NotNull] this PropertyGrid propertyGrid,
			bool includeObjectToString, [CanBeNull] PropertyGridToStringOptions options)
		{
            // The grid is the only required argument; the flag and options are not checked.
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
            ContractUtils.EnsuresNotNullResult<string>();
            
			return default;
		}

		/// <summary>
		/// Unlike KeyValueToString, this helper does not accept a null value.
		/// </summary>
		[NotNull]
		private static string ValueToString([NotNull] object value)
		{
            ContractUtils.RequiresNotNull(value, nameof(value));
            ContractUtils.EnsuresNotNullResult<string>();
            
			return default;
		}

		[NotNull]
		public static string KeyValueToString([NotNull] object key, [CanBeNull] object value)
		{
            // Only the key must be non-null; the value may be null.
            ContractUtils.RequiresNotNull(key, nameof(key));
            ContractUtils.EnsuresNotNullResult<string>();
            
			return default;
		}

		[NotNull]
		private static string GridItemToString([NotNull] GridItem gridItem)
		{
            // The single-item rendering requires a real GridItem; null items are rejected here.
            ContractUtils.RequiresNotNull(gridItem, nameof(gridItem));
            ContractUtils.EnsuresNotNullResult<string>();
            
			return default;
		}

		/// <summary>
		/// Takes a non-generic IEnumerable, so elements are untyped. The level and allowedLabels
		/// arguments are not checked, and allowedLabels may be null.
		/// </summary>
		[NotNull]
		private static string GridItemsToString([NotNull] IEnumerable gridItems, int level,
			[CanBeNull] ICollection<string> allowedLabels, [NotNull] PropertyGridToStringOptions options)
		{
            ContractUtils.RequiresNotNull(gridItems, nameof(gridItems));
			// Options are required at this level even though the public PropertyGridToString marks
			// them as nullable.
			ContractUtils.RequiresNotNull(options, nameof(options));
			ContractUtils.EnsuresNotNullResult<string>();
			
			return default;
		}
		
		#endregion

		/// <summary>
		/// Expansion state is exchanged as a sequence of strings. This overload starts from a
		/// single parent item, while GetExpandedGridItems starts from the grid.
		/// </summary>
		[NotNull]
		private static IEnumerable<string> GetExpandedChildGridItems([NotNull] GridItem parent)
		{
			ContractUtils.RequiresNotNull(parent, nameof(parent));
			ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();
			
			return default;
		}

		[NotNull]
		private static IEnumerable<string> GetExpandedGridItems([NotNull] PropertyGrid propertyGrid)
		{
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
            ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();

			return default;
		}

		/// <summary>
		/// Of the two ExpandGridItems overloads, this one takes a possibly null parent item and a
		/// starting index and returns an int. The other takes the whole grid and returns nothing.
		/// </summary>
		private static int ExpandGridItems(
			[CanBeNull] GridItem parent, [NotNull] IEnumerable<string> gridItems, int index)
		{
			ContractUtils.RequiresNotNull(gridItems, nameof(gridItems));
			// The starting index must be zero or greater; a negative value fails this
			// precondition.
			Contract.Requires(index >= 0);
			// After the checks, the result returned here is 0.
			return default;
		}

		/// <summary>
		/// Both the grid and the string sequence are required; an empty sequence is allowed by the
		/// contract.
		/// </summary>
		private static void ExpandGridItems(
			[NotNull] PropertyGrid propertyGrid, [NotNull] IEnumerable<string> gridItems)
		{
			ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
			ContractUtils.RequiresNotNull(gridItems, nameof(gridItems));
		}

        /// <summary>
        /// Forms a pair with SetSelectedPathWithGuid, which takes a string sequence of the same
        /// type.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public static IEnumerable<string> GetSelectedPathWithGuid([NotNull] this PropertyGrid propertyGrid)
        {
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
            ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();
            
            return default;
        }

		/// <summary>
		/// Returns a bool; after the checks the value returned is false.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public static bool SetSelectedPathWithGuid([NotNull] this PropertyGrid propertyGrid, [NotNull] IEnumerable<string> pathWithGuid)
		{
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
            ContractUtils.RequiresNotNull(pathWithGuid, nameof(pathWithGuid));

			return default;
		}

		/// <summary>
		/// The public entry takes only the expand flag. The private overload below also takes
		/// pathWithGuid.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public static bool SetSelectedPath([NotNull] this PropertyGrid propertyGrid,
			[NotNull] IEnumerable<string> path, bool expandSelectedGridItem)
		{
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
            ContractUtils.RequiresNotNull(path, nameof(path));
            
			return default;
		}

		/// <summary>
		/// The extra pathWithGuid flag makes this private overload distinct from the public
		/// three-argument one.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		private static bool SetSelectedPath([NotNull] this PropertyGrid propertyGrid,
			[NotNull] IEnumerable<string> path, bool expandSelectedGridItem, bool pathWithGuid)
		{
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
            ContractUtils.RequiresNotNull(path, nameof(path));
            
			return default;
		}

	    /// <summary>
	    /// Both the grid and the item are required; passing a null item fails the contract.
	    /// </summary>
	    [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public static bool SetSelectedGridItem2([NotNull] this PropertyGrid propertyGrid,
			[NotNull] GridItem gridItem)
		{
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
            ContractUtils.RequiresNotNull(gridItem, nameof(gridItem));
            
			return default;
		}
		
		/// <summary>
		/// The boolean chooses between freezing and unfreezing; only the grid is validated.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static void FreezePainting2([NotNull] this PropertyGrid propertyGrid, bool freezePainting)
		{
			ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
		}
	
		/// <summary>
		/// Counts the rows an item occupies when shown. The item itself is one row, and each
		/// expanded level adds the rows of its children.
		/// </summary>
		private static int GetCountOfLine([CanBeNull] GridItem gridItem)
		{
			// A null item counts as zero rows, so a missing root yields 0 instead of failing.
			if (gridItem == null)
				return 0;
			
			// Starts at one for the item's own row.
			int count = 1;
			// A collapsed item counts as a single row, however many children it has. The null
			// check on GridItems guards against items without a child collection.
			if ((gridItem.Expanded) && (gridItem.GridItems != null))
			{
				// Each child is counted recursively and the counts are summed. Example: an
				// expanded root has an expanded child with three leaves and a collapsed child. The
				// first child gives 1 + 3 = 4, the second gives 1, so the root gives 1 + 4 + 1 =
				// 6.
				count += gridItem.GridItems.Cast<GridItem>().Sum(GetCountOfLine);
			}
			return count;
		}

        /// <summary>
        /// The flags and removedRootItemCount are not validated; only the grid is checked.
        /// </summary>
        [SecuritySafeCritical]
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SubItem")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public static void RefreshPropertyGrid([NotNull] this PropertyGrid propertyGrid,
			bool rememberSelectedWithGuid, bool selectLastParentItem,
			bool selectLastVisibleParentSubItem, int removedRootItemCount)
		{
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
		}

		/// <summary>
		/// Paired with SetScrollOffset. After the check, the value returned is 0.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static int GetScrollOffset([NotNull] this PropertyGrid propertyGrid)
		{
			ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));

			return default;
		}

		/// <summary>
		/// The offset is not range-checked; any int passes the contract.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public static void SetScrollOffset([NotNull] this PropertyGrid propertyGrid, int scrollOffset)
		{
			ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
		}

		/// <summary>
		/// Gives a GridItem's label in the same form as the WithGuid path methods; the item must
		/// not be null.
		/// </summary>
		[NotNull]
		private static string GetLabelWithGuid([NotNull] GridItem gridItem)
		{
            ContractUtils.RequiresNotNull(gridItem, nameof(gridItem));
            ContractUtils.EnsuresNotNullResult<string>();
            
            return default;
		}
    }
}
