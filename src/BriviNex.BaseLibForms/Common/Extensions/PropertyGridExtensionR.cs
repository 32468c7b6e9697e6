/*
 * Extension methods for a WinForms PropertyGrid that reach its inner grid view through reflection,
 * render its item tree as indented text, and save and restore expansion, selection and scroll
 * position across a refresh. GetRootItem is where every tree walk starts, so all of them depend on
 * the grid's current selection. GetLabelWithGuid builds the key that identifies an item in saved
 * selection paths and in the saved list of expanded items. RefreshPropertyGrid ties these
 * together: it records the selection path, expanded items and scroll offset, then refreshes and
 * collapses the grid, and finally replays what it recorded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// <see cref="PropertyGrid"/> extensions.
    /// </summary>
    internal static class PropertyGridExtensionR
    {
        #region Public Extension Methods

        /// <summary>
        /// Adds a new tab displaying the properties, but in a custom order for six categories.
        /// </summary>
        /// <param name="propertyGrid">The <see cref="PropertyGrid"/> where to add a tab.</param>
        /// <param name="isReadOnly">
        /// Optional. Determines if the properties in the tab should be displayed as read-only.
        /// The default is <c>false</c>.
        /// </param>
        /// <param name="removePreviousTabs">
        /// Optional. Indicates whether the existing tabs should be removed.
        /// The default is <c>false</c>.
        /// </param>
        /// <param name="removeToolbar">
        /// Optional. Indicates whether the toolbar (where the tabs are) should be removed, so that the new tab is
        /// always visible and it is not possible to switch it back to the default one.
        /// The default is <c>false</c>.
        /// </param>
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid,
            bool isReadOnly = false, bool removePreviousTabs = false, bool removeToolbar = false)
        {
            // All the work, including how the optional flags are used, happens in
            // PropertyCustomOrderTab; this overload passes the three flags on unchanged.
            PropertyCustomOrderTab.AddPropertyCustomOrderTab(propertyGrid, isReadOnly, removePreviousTabs,
                removeToolbar);
        }

        /// <summary>
        /// Adds a new tab displaying the properties, but in a custom order for six categories.
        /// </summary>
        /// <param name="propertyGrid">The <see cref="PropertyGrid"/> where to add a tab.</param>
        /// <param name="isReadOnly">
        /// Optional. Determines if the properties in the tab should be displayed as read-only.
        /// The default is <c>false</c>.
        /// </param>
        /// <param name="removePreviousTabs">
        /// Optional. Indicates whether the existing tabs should be removed.
        /// The default is <c>false</c>.
        /// </param>
        /// <param name="removeToolbar">
        /// Optional. Indicates whether the toolbar (where the tabs are) should be removed, so that the new tab is
        /// always visible and it is not possible to switch it back to the default one.
        /// The default is <c>false</c>.
        /// </param>
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid, bool isReadOnly,
            bool removePreviousTabs, bool removeToolbar, bool exceptionHResultAsHex)
        {
            // Unlike the overload above, this one has no defaults and takes exceptionHResultAsHex
            // as well, which is handed on as is; its effect lies in PropertyCustomOrderTab.
            PropertyCustomOrderTab.AddPropertyCustomOrderTab(propertyGrid, isReadOnly, removePreviousTabs,
                removeToolbar, exceptionHResultAsHex);
        }

        /// <summary>
        /// Adds a new tab displaying the properties in the specified order.
        /// </summary>
        /// <param name="propertyGrid">The <see cref="PropertyGrid"/> where to add a tab.</param>
        /// <param name="comparer">Indicates the comparer used to sort the properties.</param>
        /// <param name="propertyIsReadOnly">
        /// Optional. Indicates whether the properties in the tab should be displayed as read-only.
        /// The default is <c>false</c>.
        /// </param>
        /// <param name="removePreviousTab">
        /// Optional. Indicates whether the existing tab should be removed.
        /// The default is <c>false</c>.
        /// </param>
        /// <param name="removeToolbar">
        /// Optional. Indicates whether the toolbar (where the tabs are) should be removed, so that the new tab is
        /// always visible and it is not possible to switch it back to the default one.
        /// The default is <c>false</c>.
        /// </param>
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid,
            [CanBeNull] IComparer<PropertyDescriptor> comparer, bool propertyIsReadOnly = false,
            bool removePreviousTab = false, bool removeToolbar = false)
        {
            // The comparer may be null, as its annotation allows; how a null comparer is handled
            // is decided in PropertyCustomOrderTab.
            PropertyCustomOrderTab.AddPropertyCustomOrderTab(propertyGrid, comparer, propertyIsReadOnly,
                removePreviousTab, removeToolbar);
        }

        /// <summary>
        /// Sets width of label column in <see cref="PropertyGrid"/>.
        /// </summary>
        /// <param name="propertyGrid">The control to be processed.</param>
        /// <param name="width">The label column width, in pixels.</param>
        public static void SetLabelColumnWidth([NotNull] this PropertyGrid propertyGrid, int width)
        {
            // Non-public instance flags are needed because MoveSplitterTo is looked up as a
            // non-public method on the inner view.
            const BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Instance;
            // The inner view is taken from the field GetField67 returns for "gridView"; if no
            // field comes back, the method does nothing and reports nothing.
            var gridViewField = propertyGrid.GetType().GetField67("gridView");
            if (gridViewField != null)
            {
                if (gridViewField.GetValue(propertyGrid) is Control gridViewControl)
                {
                    var methodInfo = gridViewControl.GetType().GetMethod("MoveSplitterTo", bindingFlags);
                    // If MoveSplitterTo is not found, the null-conditional call is skipped, so the
                    // width is silently not applied.
                    methodInfo?.Invoke(gridViewControl, new object[] { width });
                }
            }
        }

        /// <summary>
        /// Gets the width of label column in <see cref="PropertyGrid"/>.
        /// </summary>
        /// <param name="propertyGrid">The control to be processed.</param>
        public static int GetLabelColumnWidth([NotNull] this PropertyGrid propertyGrid)
        {
            const BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Instance;
            var gridViewField = propertyGrid.GetType().GetField67("gridView");
            if (gridViewField != null)
            {
                if (gridViewField.GetValue(propertyGrid) is Control gridViewControl)
                {
                    // InternalLabelWidth is read as a non-public property; if the field, the
                    // control or the property is missing, the method falls through to -1, which
                    // callers must treat as unknown.
                    var propertyInfo = gridViewControl.GetType().GetProperty("InternalLabelWidth", bindingFlags);
                    if (propertyInfo != null)
                        return (int)propertyInfo.GetValue(gridViewControl);
                }
            }
            return -1;
        }

        /// <summary>
        /// Gets the width of the grid view in <see cref="PropertyGrid"/>.
        /// </summary>
        /// <param name="propertyGrid">The control to be processed.</param>
        public static int GetGridViewWidth([NotNull] this PropertyGrid propertyGrid)
        {
            // This uses the same gridView lookup as above, but Width is public on Control, so no
            // reflection flags are needed; -1 again means the view was not found.
            var gridViewField = propertyGrid.GetType().GetField67("gridView");
            if (gridViewField != null)
            {
                if (gridViewField.GetValue(propertyGrid) is Control gridViewControl)
                    return gridViewControl.Width;
            }
            return -1;
        }

        /// <summary>
        /// Climbs Parent links from the selected item until it reaches an item of type Root or one
        /// with no parent; returns null when nothing is selected.
        /// </summary>
        [CanBeNull]
        public static GridItem GetRootItem([NotNull] this PropertyGrid propertyGrid)
        {
            var gridItem = propertyGrid.SelectedGridItem;
            while (gridItem != null
                && (gridItem.GridItemType != GridItemType.Root && gridItem.Parent != null))
            {
                gridItem = gridItem.Parent;
            }
            return gridItem;
        }

        /// <summary>
        /// Converts a property grid object to a string.
        /// </summary>
        /// <param name="propertyGrid">The <see cref="PropertyGrid"/> to operate on.</param>
        /// <param name="includeObjectToString">Indicates that the string returned by "SelectedObject.ToString()" is included.</param>
        [NotNull]
        public static string PropertyGridToString([NotNull] this PropertyGrid propertyGrid, bool includeObjectToString,
            [CanBeNull] PropertyGridToStringOptions options)
        {
            // The root is found from the current selection, so with no selected item the property
            // listing is empty and only the object's own text can appear.
            var rootGridItem = GetRootItem(propertyGrid);
            var result = "";
            if (includeObjectToString)
            {
                var selectedObject = propertyGrid.SelectedObject;
                if (selectedObject != null)
                {
                    result = selectedObject + Environment.NewLine + Environment.NewLine;
                }
            }

            if (rootGridItem?.GridItems != null)
            {
                // Top-level items start at level 0 with no label filter; a null options argument
                // falls back to a default PropertyGridToStringOptions.
                result += GridItemsToString(rootGridItem.GridItems, 0, null, options ?? new PropertyGridToStringOptions());
            }
            return result;
        }

        #endregion
        #region Private Static Methods

        /// <summary>
        /// Turns a value into display text: dictionaries become one "key: value" entry per line,
        /// other collections become one element per line, and anything else uses ToString with its
        /// line breaks made uniform.
        /// </summary>
        [NotNull]
        private static string ValueToString([NotNull] object value)
        {
            switch (value)
            {
                case IDictionary dictionary:
                {
                    var result = "";
                    var first = true;
                    foreach (var key in dictionary.Keys)
                    {
                        // Entries are joined with line breaks and no trailing break, so a
                        // dictionary with two keys gives exactly two lines.
                        result = result + (first ? "" : Environment.NewLine) + KeyValueToString(key, dictionary[key]);
                        first = false;
                    }

                    return result;
                }
                // Strings are enumerable as characters, so this case keeps them out of the
                // IEnumerable branch, where they would be split one character per line.
                case string _:
                    break;
                case IEnumerable enumerable:
                {
                    var result = "";
                    var first = true;
                    foreach (var val in enumerable)
                    {
                        // Each element is formatted recursively, so nested collections flatten
                        // into consecutive lines; a null element becomes an empty line.
                        result = result + (first ? "" : Environment.NewLine) + (val == null ? "" : ValueToString(val));
                        first = false;
                    }

                    return result;
                }
            }

            var stringValue = value.ToString() ?? "";
            // Line endings are normalised in two passes: every Environment.NewLine first becomes a
            // bare \n, then every \n becomes Environment.NewLine, so text mixing both kinds ends
            // up with the single break that the indenting code searches for.
            if (stringValue.Contains('\n'))
            {
                stringValue = stringValue.Replace(Environment.NewLine, "\n");
                stringValue = stringValue.Replace("\n", Environment.NewLine);
            }
            return stringValue;
        }

        /// <summary>
        /// Formats a pair such as "Name: Foo"; a null value leaves just "Name:"; a multi-line value
        /// such as "10\n20" under key Size gives "Size:", then "    10" and "    20" on their own
        /// lines.
        /// </summary>
        [NotNull]
        public static string KeyValueToString([NotNull] this object key, [CanBeNull] object value)
        {
            var result = ValueToString(key) + ":";
            if (value != null)
            {
                var valueString = ValueToString(value);
                if (valueString.Contains(Environment.NewLine))
                {
                    // Every continuation line gets the same four-space indent, so a nested value
                    // stays visually under its key.
                    result = result + Environment.NewLine +
                        new string(' ', 4) +
                        valueString.Replace(Environment.NewLine, Environment.NewLine + new string(' ', 4));
                }
                else
                {
                    result = result + " " + valueString;
                }
            }

            return result;
        }


        /// <summary>
        /// Builds one "label: value" entry, preferring the property's TypeConverter text so the
        /// entry reads like the value shown in the grid.
        /// </summary>
        [NotNull]
        private static string GridItemToString([NotNull] GridItem gridItem)
        {
            string value = null;
            if (gridItem.PropertyDescriptor != null)
            {
                var propertyDescriptorConverter = gridItem.PropertyDescriptor.Converter;
                // The grid item is passed as the converter context when it implements
                // ITypeDescriptorContext; otherwise the context is null.
                var context = gridItem as ITypeDescriptorContext;
                if (propertyDescriptorConverter != null && propertyDescriptorConverter.CanConvertTo(context, typeof(string)))
                {
                    value = propertyDescriptorConverter.ConvertTo(context, CultureInfo.CurrentCulture, gridItem.Value, typeof(string)) as string;
                }
                // A CollectionConverter gives generic placeholder text rather than the contents;
                // when the text equals what it produces for an empty array, it is dropped, so that
                // the raw collection goes to ValueToString and its elements are listed.
                if (propertyDescriptorConverter is CollectionConverter)
                {
                    var emptyString = (new CollectionConverter()).ConvertTo(null, CultureInfo.CurrentCulture, new object[] { }, typeof(string)) as string;
                    if (string.Equals(value, emptyString, StringComparison.CurrentCultureIgnoreCase))
                    {
                        value = null;
                    }
                }
            }
            // A null label gives an empty key, and when no converter text is left the raw Value is
            // used instead.
            return KeyValueToString(gridItem.Label ?? "", value ?? gridItem.Value);
        }


        /// <summary>
        /// Writes each item indented by level times four spaces and recurses into expandable
        /// children. It keeps only items whose label is in allowedLabels when that list is given,
        /// and skips their whole subtree otherwise.
        /// </summary>
        [NotNull]
        private static string GridItemsToString([NotNull] IEnumerable gridItems, int level,
            [CanBeNull, ItemCanBeNull] ICollection<string> allowedLabels, [NotNull] PropertyGridToStringOptions options)
        {
            var result = "";
            foreach (GridItem gridItem in gridItems)
            {
                if (allowedLabels == null || allowedLabels.Contains(gridItem.Label))
                {
                    // Continuation lines of a multi-line entry get the same indent as the entry,
                    // so level 2 prefixes eight spaces to every line of it.
                    result = result + new string(' ', level * 4) +
                        GridItemToString(gridItem).Replace(Environment.NewLine, Environment.NewLine + new string(' ', level * 4)) + Environment.NewLine;
                    if (gridItem.Expandable)
                    {
                        var gridItemValueType = gridItem.Value?.GetType();
                        // This reads as: no value type, or a type whose name is not excluded and
                        // which derives from none of the excluded types; an item with a null value
                        // therefore always passes this check.
                        if (gridItemValueType == null || !options.NotAllowedTypeNamesToExpand.Contains(gridItemValueType.Name) &&
                            !options.NotAllowedTypesToExpand.Any(gridItemValueType.IsSubclassOf))
                        {
                            // An item is descended into only if AutoExpand is on or the user
                            // already expanded it in the grid.
                            if (options.AutoExpand || gridItem.Expanded)
                            {
                                if (level < options.MaximumLevel)
                                {
                                    if (!gridItem.Expanded)
                                    {
                                        // Expanding changes the live grid, and this is the step
                                        // that fills GridItems for children that were never shown;
                                        // the text dump therefore leaves the grid more expanded
                                        // than before.
                                        gridItem.Expanded = true;
                                    }
                                }
                                else
                                {
                                    // At MaximumLevel the children are replaced by a single "..."
                                    // line at the next indent; with MaximumLevel 0, every
                                    // expandable top-level item that passes the checks above shows
                                    // only "...".
                                    result += new string(' ', (level + 1) * 4) + "..." + Environment.NewLine;
                                    continue;
                                }
                                if (gridItem.GridItems != null)
                                {
                                    IList<string> gridItemLabels = null;
                                    if (gridItemValueType != null)
                                    {
                                        // The first entry whose key type is a base class of the
                                        // value's type supplies the label filter for the children;
                                        // IsSubclassOf is strict, so a key equal to the value's
                                        // own type does not match.
                                        foreach (var pair in options.OnlyAllowedPropertyNames)
                                        {
                                            if (gridItemValueType.IsSubclassOf(pair.Key))
                                            {
                                                gridItemLabels = pair.Value;
                                                break;
                                            }
                                        }
                                    }
                                    result += GridItemsToString(gridItem.GridItems, level + 1, gridItemLabels, options);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Records the expanded descendants as a flat list: each expanded child's key, then its own
        /// expanded descendants, then an empty string that closes that child. Example: A expanded
        /// with A1 expanded inside, plus B expanded, gives A, A1, "", "", B, "".
        /// </summary>
        [NotNull]
        private static IEnumerable<string> GetExpandedChildGridItems([NotNull] GridItem parent)
        {
            var result = new List<string>();
            if (parent.GridItems != null)
            {
                foreach (GridItem child in parent.GridItems)
                {
                    if (child.Expanded)
                    {
                        result.Add(GetLabelWithGuid(child));
                        var expandedGridItems = GetExpandedChildGridItems(child);
                        if (expandedGridItems.Any())
                        {
                            result.AddRange(expandedGridItems);
                        }
                        result.Add(string.Empty);
                    }
                }
            }
            return result;
        }

        [NotNull]
        private static IEnumerable<string> GetExpandedGridItems([NotNull] PropertyGrid propertyGrid)
        {
            var rootGridItem = GetRootItem(propertyGrid);
            if (rootGridItem == null)
            {
                // With nothing selected no root can be found, so nothing is recorded and nothing
                // is re-expanded later.
                return Array.Empty<string>();
            }
            return GetExpandedChildGridItems(rootGridItem);
        }


        /// <summary>
        /// Replays the list from GetExpandedChildGridItems and returns the index just past the
        /// entries it consumed. Trace for A, A1, "", "", B, "": A is expanded and the call recurses
        /// at 1; A1 is expanded and the call recurses at 2; the "" there returns 3; the "" at 3
        /// returns 4; B is expanded and its call returns 6, which ends the loop.
        /// </summary>
        private static int ExpandGridItems([CanBeNull] GridItem parent, [NotNull] IEnumerable<string> gridItems, int index)
        {
            int result = index;
            while (result < gridItems.Count())
            {
                var gridItem = gridItems.ElementAt(result);
                if (string.IsNullOrEmpty(gridItem))
                {
                    return ++result;
                }
                GridItem child = null;
                if (parent?.GridItems != null)
                {
                    foreach (GridItem gi in parent.GridItems)
                    {
                        // Items are matched on label plus Guid using the current culture, the same
                        // key the list was built with.
                        if (string.Equals(gridItem, GetLabelWithGuid(gi), StringComparison.CurrentCulture))
                        {
                            child = gi;
                            break;
                        }
                    }
                }
                if (child != null && !child.Expanded)
                {
                    child.Expanded = true;
                }
                // When no match is found, the recursion still runs with a null parent, so the
                // missing item's nested entries are consumed up to its closing empty string and
                // later siblings stay in step.
                result = ExpandGridItems(child, gridItems, ++result);
            }
            return result;
        }

        private static void ExpandGridItems([NotNull] PropertyGrid propertyGrid, [NotNull] IEnumerable<string> gridItems)
        {
            var rootGridItem = GetRootItem(propertyGrid);
            if (rootGridItem == null)
            {
                return;
            }
            ExpandGridItems(rootGridItem, gridItems, 0);
        }


        /// <summary>
        /// Only direct children of the root are searched, and the first Category item whose label
        /// matches exactly is expanded or collapsed; nested categories and non-matching names are
        /// left alone.
        /// </summary>
        public static void ExpandOrCollapseCategory([NotNull] this PropertyGrid propertyGrid, [NotNull] string categoryName, bool expand)
        {
            var rootGridItem = GetRootItem(propertyGrid);
            if (rootGridItem?.GridItems != null)
            {
                foreach (GridItem gridItem in rootGridItem.GridItems)
                {
                    if (gridItem != null && gridItem.GridItemType == GridItemType.Category && string.Equals(gridItem.Label, categoryName))
                    {
                        gridItem.Expanded = expand;
                        break;
                    }
                }
            }
        }

        #endregion
        #region Selected Path

        /// <summary>
        /// Returns the keys from the top-level ancestor down to the selected item; the result is
        /// empty when nothing or only the root is selected, and it can be passed back to
        /// SetSelectedPathWithGuid.
        /// </summary>
        [NotNull]
        public static IEnumerable<string> GetSelectedPathWithGuid([NotNull] this PropertyGrid propertyGrid)
        {
            var gridItem = propertyGrid.SelectedGridItem;
            if (gridItem == null)
            {
                return Array.Empty<string>();
            }
            if (gridItem.GridItemType == GridItemType.Root)
            {
                return Array.Empty<string>();
            }
            var list = new List<string>();
            while (gridItem != null && gridItem.GridItemType != GridItemType.Root)
            {
                // Inserting at position 0 while climbing puts the path in root-to-leaf order.
                list.Insert(0, GetLabelWithGuid(gridItem));
                gridItem = gridItem.Parent;
            }
            return list;
        }

        /// <summary>
        /// The Guid variant never expands the item it selects, only the items along the path.
        /// </summary>
        public static bool SetSelectedPathWithGuid([NotNull] this PropertyGrid propertyGrid,
            [NotNull] IEnumerable<string> pathWithGuid)
        {
            return SetSelectedPath(propertyGrid, pathWithGuid, false, true);
        }

        public static bool SetSelectedPath([NotNull] this PropertyGrid propertyGrid, [NotNull] IEnumerable<string> path,
            bool expandSelectedGridItem)
        {
            return SetSelectedPath(propertyGrid, path, expandSelectedGridItem, false);
        }

        /// <summary>
        /// Walks the path one segment at a time from the root, matching each segment against the
        /// current item's children. It returns whether the last segment it tried was matched.
        /// </summary>
        private static bool SetSelectedPath([NotNull] this PropertyGrid propertyGrid, [NotNull] IEnumerable<string> path, bool expandSelectedGridItem, bool pathWithGuid)
        {
            var gridItem = GetRootItem(propertyGrid);
            var found = true;
            foreach (var p in path)
            {
                if (gridItem?.GridItems == null)
                {
                    // An item without children ends the walk early, but found keeps its value from
                    // the last matched segment.
                    break;
                }
                found = false;
                foreach (GridItem gi in gridItem.GridItems)
                {
                    var label = pathWithGuid ? GetLabelWithGuid(gi) : gi.Label;
                    if (string.Equals(p, label, StringComparison.CurrentCulture))
                    {
                        found = true;
                        if (!gridItem.Expanded)
                        {
                            // Each item on the path is expanded before moving down, so the chosen
                            // child is visible when it gets selected.
                            gridItem.Expanded = true;
                        }
                        gridItem = gi;
                        break;
                    }
                }
                if (!found)
                {
                    break;
                }
            }
            // An empty path leaves the root as the current item, which is never selected, yet
            // found stays true.
            if (found && gridItem != null && gridItem.GridItemType != GridItemType.Root)
            {
                if (expandSelectedGridItem && gridItem != null && !gridItem.Expanded && gridItem.Expandable)
                {
                    gridItem.Expanded = true;
                }
                SetSelectedGridItem2(propertyGrid, gridItem);
            }
            return found;
        }

        /// <summary>
        /// Returns true when the grid accepted the item as its selection.
        /// </summary>
        public static bool SetSelectedGridItem2([NotNull] this PropertyGrid propertyGrid, [NotNull] GridItem gridItem)
        {
            try
            {
                propertyGrid.SelectedGridItem = gridItem;
            }
            catch (ArgumentException)
            {
                // This exception might happen when the grid has only single item subitem collection
                // click on that item will assign the selected item to the the grid item, but 
                // grid code will get confused.
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Freezes painting of PropertyGrid. It improves performance when PropertyGrid have to change more properties
        /// </summary>
        public static void FreezePainting2([NotNull] this PropertyGrid propertyGrid, bool freezePainting)
        {
            // The non-public FreezePainting property is set through reflection; if it is not
            // found, the call has no effect.
            PropertyInfo freezePaintingProperty = propertyGrid.GetType()
                .GetProperty("FreezePainting", BindingFlags.NonPublic | BindingFlags.Instance);
            freezePaintingProperty?.SetValue(propertyGrid, freezePainting, null);
        }

        /// <summary>
        /// Counts the rows an item occupies: 1 for the item itself, plus the rows of its children
        /// when it is expanded. An expanded item with three collapsed children counts 4.
        /// </summary>
        private static int GetCountOfLine([CanBeNull] GridItem gridItem)
        {
            if (gridItem == null)
            {
                return 0;
            }
            int result = 1;
            if (gridItem?.Expanded == true && gridItem.GridItems != null)
            {
                result += gridItem.GridItems.Cast<GridItem>().Sum(GetCountOfLine);
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the grid's display and puts back its expanded items and scroll position. It
        /// then either restores the earlier selection by Guid path or selects the last top-level
        /// item or its last visible descendant.
        /// </summary>
        public static void RefreshPropertyGrid([NotNull] this PropertyGrid propertyGrid, bool rememberSelectedWithGuid,
            bool selectLastParentItem, bool selectLastVisibleParentSubItem, int removedRootItemCount)
        {
            if (propertyGrid.IsDisposed)
            {
                return;
            }
            // The selection path, offset and expanded list are all captured before Refresh, while
            // the old tree still exists.
            var selectedPath = rememberSelectedWithGuid ? propertyGrid.GetSelectedPathWithGuid() : null;
            try
            {
                var offset = GetScrollOffset(propertyGrid);
                var expandedItems = GetExpandedGridItems(propertyGrid);
                // The scroll offset is reduced by the rows of the first removedRootItemCount
                // top-level items, counted in the old tree. For example, removing two items of 1
                // and 4 rows moves an offset of 12 to 7, and an offset of 3 is clamped to 0.
                if (removedRootItemCount > 0)
                {
                    var rootItem = GetRootItem(propertyGrid);
                    if (rootItem?.GridItems != null)
                    {
                        var lineCount = 0;
                        foreach (GridItem gridItem in rootItem.GridItems)
                        {
                            if (removedRootItemCount <= 0)
                            {
                                break;
                            }
                            removedRootItemCount--;
                            lineCount += GetCountOfLine(gridItem);
                        }
                        offset = Math.Max(offset - lineCount, 0);
                    }
                }
                FreezePainting2(propertyGrid, true);
                propertyGrid.Refresh();
                // All items are collapsed after Refresh so that only the recorded items are
                // expanded again in the step below.
                propertyGrid.CollapseAllGridItems();
                ExpandGridItems(propertyGrid, expandedItems);
                if (rememberSelectedWithGuid)
                {
                    propertyGrid.SetSelectedPathWithGuid(selectedPath);
                    // The offset is applied after the selection, so the saved offset is the final
                    // one whatever scrolling the selection caused.
                    SetScrollOffset(propertyGrid, offset);
                }
                else
                {
                    SetScrollOffset(propertyGrid, offset);
                    // Both operands are bool, so the non-short-circuit | gives the same result as
                    // ||.
                    if (selectLastParentItem | selectLastVisibleParentSubItem)
                    {
                        var rootItem = GetRootItem(propertyGrid);
                        if (rootItem?.GridItems != null)
                        {
                            var gridItem = rootItem.GridItems.Count > 0 ? rootItem.GridItems[rootItem.GridItems.Count - 1] : null;
                            if (selectLastVisibleParentSubItem)
                            {
                                // Moves down through expanded items to their last child, ending at
                                // the lowest visible row of the last top-level branch.
                                while (gridItem != null && gridItem.GridItems != null && gridItem.Expanded)
                                {
                                    gridItem = gridItem.GridItems[gridItem.GridItems.Count - 1];
                                }
                            }
                            if (gridItem != null)
                            {
                                SetSelectedGridItem2(propertyGrid, gridItem);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Painting is unfrozen in finally, so the grid draws again even if any step above
                // throws.
                FreezePainting2(propertyGrid, false);
            }
        }

        /// <summary>
        /// Calls a public GetScrollOffset method on the inner view object through InvokeMember; -1
        /// is returned when the field is missing, its value is null or the result is not an int.
        /// </summary>
        public static int GetScrollOffset([NotNull] this PropertyGrid propertyGrid)
        {
            const BindingFlags bindingFlags4 = BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod;
            var gridViewField = propertyGrid.GetType().GetField67("gridView");
            if (gridViewField != null)
            {
                var gridViewControl = gridViewField.GetValue(propertyGrid);
                if (gridViewControl != null)
                {
                    var result = gridViewControl.GetType().InvokeMember("GetScrollOffset", bindingFlags4, null,
                        gridViewControl, null, CultureInfo.InvariantCulture);
                    if (result is int value)
                    {
                        return value;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Sets the scroll offset through the inner view's public SetScrollOffset method; nothing
        /// happens when the gridView field or its value is absent.
        /// </summary>
        public static void SetScrollOffset([NotNull] this PropertyGrid propertyGrid, int scrollOffset)
        {
            const BindingFlags bindingFlags4 = BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod;
            var gridViewField = propertyGrid.GetType().GetField67("gridView");
            if (gridViewField != null)
            {
                var gridViewControl = gridViewField.GetValue(propertyGrid);
                if (gridViewControl != null)
                {
                    gridViewControl.GetType().InvokeMember("SetScrollOffset", bindingFlags4, null, gridViewControl,
                        new object[] { scrollOffset }, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Appends the Guid of the first PropertyGuidAttribute to the label, so two items with the
        /// same label can be told apart; without that attribute the key is just the label.
        /// </summary>
        [NotNull]
        private static string GetLabelWithGuid([NotNull] GridItem gridItem)
        {
            string guid = "";
            if (gridItem.PropertyDescriptor != null)
            {
                var array = gridItem.PropertyDescriptor.Attributes.OfType<PropertyGuidAttribute>().ToArray();
                var firstOrDefault = array.FirstOrDefault();
                if (firstOrDefault != null)
                {
                    guid = firstOrDefault.Guid.ToString();
                }
            }
            return gridItem.Label + guid;
        }

        /// <summary>
        /// Returns the first child control whose runtime type name is DocComment or HelpPane, or
        /// null when there is none.
        /// </summary>
        [CanBeNull]
        public static Control GetDocCommentControl([NotNull] this PropertyGrid propertyGrid)
        {
            foreach (Control c in propertyGrid.Controls)
            {
                if (c?.GetType().Name == "DocComment")
                {
                    return c;
                }
                if (c?.GetType().Name == "HelpPane")
                {
                    return c;
                }
            }
            return null;
        }
    }
}
