/*
 * Extension methods for the WinForms PropertyGrid. They forward custom-order tab setup, render the
 * grid's items as indented text, and save and restore expansion, selection and scroll position.
 * RefreshPropertyGrid ties the pieces together in a fixed order. It captures the selected path,
 * the scroll offset and a flattened list of expanded items, then freezes painting, refreshes and
 * collapses the grid. It then replays the expansions, restores the selection and offset, and
 * unfreezes painting in a finally block. Items are keyed by their label joined to the guid of a
 * PropertyGuidAttribute when one is present. Splitter, scroll and painting control go through
 * reflection on non-public grid members and do nothing when those members are absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Testing;
using System.Diagnostics.Contracts;

using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms
{
    /// <exclude/>
    [ComVisible(false)]
    public static class PropertyGridCustomOrderTabExtension
    {
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid, bool isReadOnly, bool removePreviousTabs, bool removeToolbar)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            // All overloads only check the grid for null and pass their flags through unchanged.
            // The tab itself is built by PropertyCustomOrderTab.
            PropertyCustomOrderTab.AddPropertyCustomOrderTab(propertyGrid, isReadOnly, removePreviousTabs, removeToolbar);
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid, bool isReadOnly, bool removePreviousTabs, bool removeToolbar, bool exceptionHResultAsHex)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            PropertyCustomOrderTab.AddPropertyCustomOrderTab(propertyGrid, isReadOnly, removePreviousTabs, removeToolbar, exceptionHResultAsHex);
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static void AddPropertyCustomOrderTab([NotNull] this PropertyGrid propertyGrid, [CanBeNull] IComparer<PropertyDescriptor> comparer, bool propertyIsReadOnly, bool removePreviousTab, bool removeToolbar)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            // The comparer may be null and is forwarded as is.
            PropertyCustomOrderTab.AddPropertyCustomOrderTab(propertyGrid, comparer, propertyIsReadOnly, removePreviousTab, removeToolbar);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void SetLabelColumnWidth([NotNull] this PropertyGrid propertyGrid, int width)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            // The label column width is set by calling MoveSplitterTo on the grid's non-public
            // gridView control through reflection. If the field, the control or the method is not
            // found, the call silently does nothing.
            FieldInfo fieldInfo = propertyGrid.GetType().GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo != null)
            {
                Control control = fieldInfo.GetValue(propertyGrid) as Control;
                if (control != null)
                {
                    MethodInfo mThis = control.GetType().GetMethod("MoveSplitterTo", BindingFlags.Instance | BindingFlags.NonPublic);
                    mThis?.Invoke(control, new object[] { width });
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [CanBeNull]
        [SecuritySafeCritical]
        public static GridItem GetRootItem([NotNull] this PropertyGrid propertyGrid)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            // Walks up from the selected item until it reaches an item of type Root or one with no
            // parent. It returns null only when nothing is selected. If the chain has no Root
            // item, the topmost ancestor is returned.
            GridItem gridItem = propertyGrid.SelectedGridItem;
            while (gridItem != null && gridItem.GridItemType != GridItemType.Root && gridItem.Parent != null)
            {
                gridItem = gridItem.Parent;
            }
            return gridItem;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [NotNull]
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string PropertyGridToString([NotNull] this PropertyGrid propertyGrid, bool includeObjectToString, [CanBeNull] PropertyGridToStringOptions options)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");
            
            // Output is the selected object's ToString followed by a blank line, if requested,
            // then every root child starting at level 0 with no label filter. Null options fall
            // back to a default PropertyGridToStringOptions instance.
            GridItem gridItem = GetRootItem(propertyGrid);
            string s = "";
            if (includeObjectToString)
            {
                if (propertyGrid.SelectedObject != null)
                {
                    s = propertyGrid.SelectedObject + Environment.NewLine + Environment.NewLine;
                }
            }
            if (gridItem != null)
            {
                if (gridItem.GridItems != null)
                {
                    s += GridItemsToString(gridItem.GridItems, 0, null, options ?? new PropertyGridToStringOptions());
                }
            }
            return s;
        }

        [NotNull]
        private static string ValueToString([NotNull] object value)
        {
            // Dictionaries are checked first, so each entry becomes its own "key: value" line
            // through KeyValueToString rather than being listed as plain items.
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                string s = "";
                bool first = true;
                foreach (object key in dictionary.Keys)
                {
                    s += (first ? "" : Environment.NewLine) + KeyValueToString(key, dictionary[key]);
                    first = false;
                }
                return s;
            }
            IEnumerable enumerable = value as IEnumerable;
            // A string is itself IEnumerable, so it is excluded here to keep it from being split
            // into characters. Other sequences give one line per item, with null items as empty
            // lines and nested items expanded recursively.
            if (!(value is string) && enumerable != null)
            {
                string s = "";
                bool first = true;
                foreach (object item in enumerable)
                {
                    s += (first ? "" : Environment.NewLine) + (item == null ? "" : ValueToString(item));
                    first = false;
                }
                return s;
            }
            else
            {
                string s = value.ToString();
                // Normalises every line ending to Environment.NewLine. Where that is "\r\n",
                // "a\r\nb" first becomes "a\nb" and then "a\r\nb", and a lone "\n" also becomes
                // "\r\n".
                if (s.Contains("\n"))
                {
                    s = s.Replace(Environment.NewLine, "\n"); // Just incase, make sure we've replaced Environment NL style
                    s = s.Replace("\n", Environment.NewLine); // Now make sure we just have NewLines
                }
                return s;
            }
        }

        [NotNull]
        public static string KeyValueToString([NotNull] object key, [CanBeNull] object value)
        {
            Contract.Requires<ArgumentNullException>(key != null, "key");

            // A single-line value stays on the key's line. A multi-line value starts on the next
            // line, with every line indented four spaces. For example, key "Tags" with a list of
            // "a" and "b" gives "Tags:", then "    a", then "    b". A null value gives just
            // "Tags:".
            string returnString = ValueToString(key) + ":";
            if (value != null)
            {
                string valueString = ValueToString(value);
                if (valueString.Contains(Environment.NewLine))
                {
                    returnString += Environment.NewLine + new string(' ', 4) + valueString.Replace(Environment.NewLine, Environment.NewLine + new string(' ', 4));
                }
                else
                {
                    returnString += " " + valueString;
                }
            }
            return returnString;
        }

        [NotNull]
        private static string GridItemToString([NotNull] GridItem gridItem)
        {
            // Get Read Only Version
            string valueString = null;
            if (gridItem.PropertyDescriptor != null)
            {
                // Prefers the text the property's TypeConverter would show, passing the item as
                // the descriptor context when it implements ITypeDescriptorContext. Otherwise the
                // context is null.
                TypeConverter typeConverter = gridItem.PropertyDescriptor.Converter;
                // ReSharper disable once SuspiciousTypeConversion.Global
                var context = gridItem as ITypeDescriptorContext;
                if (typeConverter != null && typeConverter.CanConvertTo(context, typeof(string)))
                {
                    valueString = typeConverter.ConvertTo(context, CultureInfo.CurrentCulture, gridItem.Value, typeof(string)) as string;
                }
                // This bit is needed for dictionaries, which toString as "[object, object]", but return "" in the PropertyGrid
                // ReSharper disable once SuspiciousTypeConversion.Global
                CollectionConverter collectionConverter = typeConverter as CollectionConverter;
                // The converter's text is compared, ignoring case, with what a fresh
                // CollectionConverter produces for an empty array. A match clears the text so the
                // raw value is used instead.
                if (collectionConverter != null)
                {
                    CollectionConverter blankConverter = new CollectionConverter();
                    string blankString = blankConverter.ConvertTo(null, CultureInfo.CurrentCulture, new object[0], typeof(string)) as string;
                    if (string.Equals(valueString, blankString, StringComparison.CurrentCultureIgnoreCase))
                    {
                        valueString = null;
                    }
                }
            }
            // When no converter text remains, the raw Value is passed on, so ValueToString expands
            // collections and dictionaries line by line. A null label is written as empty.
            return KeyValueToString(gridItem.Label ?? "", valueString ?? gridItem.Value);
        }

        [NotNull]
        private static string GridItemsToString([NotNull] IEnumerable gridItems, int level, [CanBeNull] ICollection<string> allowedLabels, [NotNull] PropertyGridToStringOptions options)
        {
            string returnString = "";

            // Each item is written as one line indented level*4 spaces, and its continuation lines
            // get the same indent. allowedLabels filters only this level and is recomputed for
            // each child level.
            foreach (GridItem gridItem in gridItems)
            {
                // ReSharper disable once PossibleMultipleEnumeration
                if (allowedLabels == null || allowedLabels.Contains(gridItem.Label))
                {
                    returnString += new string(' ', level * 4) + GridItemToString(gridItem).Replace(Environment.NewLine, Environment.NewLine + new string(' ', level * 4)) + Environment.NewLine;
                    if (gridItem.Expandable)
                    {
                        // The type is null when Value is null. In that case the type-based
                        // exclusions and OnlyAllowedPropertyNames are both skipped, and the item
                        // can still be descended into.
                        Type gridItemValueType = gridItem.Value?.GetType();
                        // Excludes values whose type name is listed, or whose type is a subclass
                        // of a listed type. IsSubclassOf is strict, so a listed type itself does
                        // not match that second test.
                        if (gridItemValueType == null || !(options.NotAllowedTypeNamesToExpand.Contains(gridItemValueType.Name) || options.NotAllowedTypesToExpand.Any(gridItemValueType.IsSubclassOf)))
                        {
                            // Only items already expanded are descended into unless AutoExpand is
                            // set. Descending sets Expanded on the live grid items, so rendering
                            // changes what the grid shows.
                            if (options.AutoExpand || gridItem.Expanded)
                            {
                                // At MaximumLevel the children are replaced by a "..." line one
                                // level deeper. With MaximumLevel 2, an expandable item at level 2
                                // produces "..." indented 12 spaces, and nothing below it is
                                // rendered.
                                if (level < options.MaximumLevel)
                                {
                                    if (!gridItem.Expanded)
                                    {
                                        gridItem.Expanded = true;
                                    }
                                }
                                else
                                {
                                    returnString += new string(' ', (level + 1) * 4) + "..." + Environment.NewLine;
                                    continue;
                                }
                                if (gridItem.GridItems != null)
                                {
                                    ICollection<string> allowedLabels2 = null;
                                    if (gridItemValueType != null)
                                    {
                                        // The first entry whose key type is a base class of the
                                        // value's type restricts which child labels are written.
                                        // Later matching entries are ignored.
                                        foreach (KeyValuePair<Type, IList<string>> keyValuePair in options.OnlyAllowedPropertyNames)
                                        {
                                            if (gridItemValueType.IsSubclassOf(keyValuePair.Key))
                                            {
                                                allowedLabels2 = keyValuePair.Value;
                                                break;
                                            }
                                        }
                                    }
                                    returnString += GridItemsToString(gridItem.GridItems, level + 1, allowedLabels2, options);
                                }
                            }
                        }
                    }
                }
            }
            return returnString;
        }

        [NotNull]
        private static IEnumerable<string> GetExpandedChildGridItems([NotNull] GridItem parent)
        {
            // Flattens expansion state depth-first. Each expanded item adds its key, then the
            // entries for its expanded descendants, then an empty string closing its children.
            // Collapsed items are skipped together with their whole subtree. For example, expanded
            // A holding expanded B, plus collapsed C, gives "A", "B", "", "".
            var currentItems = new List<string>();
            if (parent.GridItems != null)
            {
                foreach (GridItem gridItem in parent.GridItems)
                {
                    if (gridItem.Expanded)
                    {
                        currentItems.Add(GetLabelWithGuid(gridItem));
                        var children = GetExpandedChildGridItems(gridItem);
                        if (children.Any())
                        {
                            currentItems.AddRange(children);
                        }
                        currentItems.Add(string.Empty);
                    }
                }
            }
            return currentItems;
        }

        [NotNull]
        private static IEnumerable<string> GetExpandedGridItems([NotNull] PropertyGrid propertyGrid)
        {
            // Without a root item there is nothing to save, so an empty list is returned.
            GridItem rootGridItem = GetRootItem(propertyGrid);
            if (rootGridItem == null)
            {
                return Enumerable.Empty<string>();
            }
            return GetExpandedChildGridItems(rootGridItem);
        }

        private static int ExpandGridItems([CanBeNull] GridItem parent, [NotNull] IEnumerable<string> gridItems, int index)
        {
            // Replays the list from GetExpandedChildGridItems in the same depth-first order and
            // returns the index just past the empty string that closes this level. Tracing "A",
            // "B", "", "": A is expanded and the call recurses from index 1. B is expanded and the
            // call recurses from index 2, which returns 3. A's level then reads "" and returns 4,
            // which ends the root loop.
            while (index < gridItems.Count())
            {
                var itemToExpand = gridItems.ElementAt(index);
                if (string.IsNullOrEmpty(itemToExpand))
                {
                    return ++index;
                }

                // When no child matches, found stays null and the recursion still runs with a null
                // parent. Its nested entries are then consumed without expanding anything, which
                // keeps the remaining entries aligned with their levels.
                GridItem found = null;
                if (parent?.GridItems != null)
                {
                    foreach (GridItem gridItem in parent.GridItems)
                    {
                        // Keys are compared with guid suffixes, exactly as
                        // GetExpandedChildGridItems built them, so both sides must use
                        // GetLabelWithGuid.
                        if (string.Equals(itemToExpand, GetLabelWithGuid(gridItem), StringComparison.CurrentCulture))
                        {
                            found = gridItem;
                            break;
                        }
                    }
                }

                if (found != null && !found.Expanded)
                {
                    found.Expanded = true;
                }

                index = ExpandGridItems(found, gridItems, ++index);
            }

            return index;
        }

        private static void ExpandGridItems([NotNull] PropertyGrid propertyGrid, [NotNull] IEnumerable<string> gridItems)
        {
            // With no root item, nothing is expanded and the saved list is ignored.
            GridItem rootGridItem = GetRootItem(propertyGrid);
            if (rootGridItem == null)
            {
                return;
            }
            ExpandGridItems(rootGridItem, gridItems, 0);
        }

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [NotNull]
        public static IEnumerable<string> GetSelectedPathWithGuid([NotNull] this PropertyGrid propertyGrid)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            GridItem selectedGridItem = propertyGrid.SelectedGridItem;
            if (selectedGridItem == null)
            {
                return Enumerable.Empty<string>();
            }

            if (selectedGridItem.GridItemType == GridItemType.Root)
            {
                return Enumerable.Empty<string>();
            }

            // Builds the path from just below the root down to the selection by inserting at the
            // front. For B selected under A, the result is A's key followed by B's key. The result
            // is empty when nothing or only the root is selected.
            var currentItems = new List<string>();
            while (selectedGridItem != null && selectedGridItem.GridItemType != GridItemType.Root)
            {
                currentItems.Insert(0, GetLabelWithGuid(selectedGridItem));
                selectedGridItem = selectedGridItem.Parent;
            }

            return currentItems;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static bool SetSelectedPathWithGuid([NotNull] this PropertyGrid propertyGrid, [NotNull] IEnumerable<string> pathWithGuid)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");
            Contract.Requires<ArgumentNullException>(pathWithGuid != null, "pathWithGuid");

            // The guid variant matches keys from GetLabelWithGuid and never expands the item it
            // selects.
            bool gridItemWasFound = SetSelectedPath(propertyGrid, pathWithGuid, false, true);
            return gridItemWasFound;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static bool SetSelectedPath([NotNull] this PropertyGrid propertyGrid, [NotNull] IEnumerable<string> path, bool expandSelectedGridItem)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");
            Contract.Requires<ArgumentNullException>(path != null, "path");

            // Matches bare labels, so the first child with a given label wins when labels repeat.
            bool gridItemWasFound = SetSelectedPath(propertyGrid, path, expandSelectedGridItem, false);
            return gridItemWasFound;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private static bool SetSelectedPath([NotNull] this PropertyGrid propertyGrid, [NotNull] IEnumerable<string> path, bool expandSelectedGridItem, bool pathWithGuid)
        {
            // Walks down from the root one label per step, expanding each parent before moving
            // into the matching child. Expanding first puts the parent's children in the grid
            // before the item below is selected.
            GridItem gridItem = GetRootItem(propertyGrid);
            bool gridItemWasFound = true;
            foreach (string label in path)
            {
                // Reaching an item with no children stops the walk but keeps the previous result.
                // The deepest item matched so far is then selected and true is returned, even if
                // labels remain in the path.
                if (gridItem?.GridItems == null)
                {
                    break;
                }

                gridItemWasFound = false;

                foreach (GridItem childGridItem in gridItem.GridItems)
                {
                    string childLabel = pathWithGuid ? GetLabelWithGuid(childGridItem) : childGridItem.Label;
                    if (string.Equals(label, childLabel, StringComparison.CurrentCulture))
                    {
                        gridItemWasFound = true;
                        if (!gridItem.Expanded)
                        {
                            gridItem.Expanded = true;
                        }
                        gridItem = childGridItem;
                        break;
                    }
                }

                if (!gridItemWasFound)
                {
                    break;
                } // if
            } // foreach

            // An empty path leaves the root as the current item, so nothing is selected and true
            // is returned. An unmatched label returns false and leaves the selection unchanged,
            // although parents expanded on the way stay expanded.
            if (gridItemWasFound && gridItem != null && gridItem.GridItemType != GridItemType.Root)
            {
                if (expandSelectedGridItem && !gridItem.Expanded && gridItem.Expandable)
                {
                    gridItem.Expanded = true;
                }
                SetSelectedGridItem2(propertyGrid, gridItem);
            }

            return gridItemWasFound;
        }

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static bool SetSelectedGridItem2([NotNull] this PropertyGrid propertyGrid, [NotNull] GridItem gridItem)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");
            Contract.Requires<ArgumentNullException>(gridItem != null, "gridItem");

            try
            {
                // An ArgumentException from the setter is reported as false. Other exceptions
                // propagate to the caller.
                propertyGrid.SelectedGridItem = gridItem;
            }
            catch (ArgumentException)
            {
                return false;
            }
            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void FreezePainting2([NotNull] this PropertyGrid propertyGrid, bool freezePainting)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            // Sets the grid's non-public FreezePainting property through reflection and does
            // nothing if it is absent. Each freeze needs a matching unfreeze, which
            // RefreshPropertyGrid does in its finally block.
            PropertyInfo fieldInfo = propertyGrid.GetType().GetProperty("FreezePainting", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(propertyGrid, freezePainting, null);
            }
        }

        private static int GetCountOfLine([CanBeNull] GridItem gridItem)
        {
            if (gridItem == null)
            {
                return 0;
            }

            // Counts the rows an item takes up: one for itself plus the rows of expanded
            // descendants. An expanded item with three collapsed children counts 4. A collapsed
            // item counts 1 whatever it contains.
            int sum = 1;
            if (gridItem.Expanded && gridItem.GridItems != null)
            {
                sum += gridItem.GridItems.Cast<GridItem>().Sum(gi => GetCountOfLine(gi));
            }
            return sum;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SubItem")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecuritySafeCritical]
        public static void RefreshPropertyGrid([NotNull] this PropertyGrid propertyGrid, bool rememberSelectedWithGuid, bool selectLastParentItem, bool selectLastVisibleParentSubItem, int removedRootItemCount)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            // A disposed grid is left alone, because its internals can no longer be read or
            // restored.
            if (propertyGrid.IsDisposed)
            {
                return;
            }

            // The selected path is read before anything changes. It stays null when it is not
            // needed, and it is used only in the branch that restores it.
            IEnumerable<string> selected = rememberSelectedWithGuid ? GetSelectedPathWithGuid(propertyGrid) : null;
            try
            {
                // The offset and the expansion list must be captured before Refresh and
                // CollapseAllGridItems, which discard both.
                int scrollOffset = GetScrollOffset(propertyGrid);
                IEnumerable<string> expanded = GetExpandedGridItems(propertyGrid);
                // The caller reports that the first removedRootItemCount root items will be gone
                // after the refresh. Their rows, measured now while they still exist, are taken
                // off the offset, with a floor of 0. For example, offset 10 with the first two
                // items taking 4 and 1 rows gives 5.
                if (removedRootItemCount > 0)
                {
                    GridItem rootGridItem = GetRootItem(propertyGrid);
                    if (rootGridItem?.GridItems != null)
                    {
                        int removedCountOfLine = 0;
                        foreach (GridItem gridItem in rootGridItem.GridItems)
                        {
                            if (removedRootItemCount <= 0)
                            {
                                break;
                            }
                            --removedRootItemCount;
                            removedCountOfLine += GetCountOfLine(gridItem);
                        }
                        scrollOffset = Math.Max(scrollOffset - removedCountOfLine, 0);
                    }
                }

                FreezePainting2(propertyGrid, true);
                propertyGrid.Refresh();
                // Collapsing everything first makes the final expansion match the saved list
                // exactly, rather than a mix of old and new state.
                propertyGrid.CollapseAllGridItems();

                ExpandGridItems(propertyGrid, expanded);

                if (rememberSelectedWithGuid)
                {
                    // The selection is restored before the offset, so the saved offset is the last
                    // one applied.
                    SetSelectedPathWithGuid(propertyGrid, selected);
                    SetScrollOffset(propertyGrid, scrollOffset);
                }
                else
                {
                    SetScrollOffset(propertyGrid, scrollOffset);
                    if (selectLastParentItem || selectLastVisibleParentSubItem)
                    {
                        GridItem root = GetRootItem(propertyGrid);
                        if (root?.GridItems != null)
                        {
                            // Selects the last root child. With selectLastVisibleParentSubItem it
                            // then keeps moving to the last child of each expanded item, which
                            // lands on the last visible row of that subtree.
                            GridItem selectGridItem = root.GridItems.Count > 0 ? root.GridItems[root.GridItems.Count - 1] : null;
                            if (selectLastVisibleParentSubItem)
                            {
                                while (selectGridItem != null && selectGridItem.Expanded && selectGridItem.GridItems != null)
                                {
                                    selectGridItem = selectGridItem.GridItems[selectGridItem.GridItems.Count - 1];
                                }
                            }
                            if (selectGridItem != null)
                            {
                                SetSelectedGridItem2(propertyGrid, selectGridItem);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Running in finally means painting is re-enabled even if restoring the state
                // throws.
                FreezePainting2(propertyGrid, false);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static int GetScrollOffset([NotNull] this PropertyGrid propertyGrid)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            FieldInfo fieldInfo = propertyGrid.GetType().GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo != null)
            {
                object gridView = fieldInfo.GetValue(propertyGrid);
                if (gridView != null)
                {
                    // Calls a public GetScrollOffset on the grid's non-public gridView object. The
                    // result is -1 when the field or object is missing or the call does not return
                    // an int.
                    object result = gridView.GetType().InvokeMember("GetScrollOffset", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, gridView, null, CultureInfo.InvariantCulture);
                    if (result is int)
                    {
                        return (int)result;
                    }
                }
            }
            return -1;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void SetScrollOffset([NotNull] this PropertyGrid propertyGrid, int scrollOffset)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, "propertyGrid");

            FieldInfo fieldInfo = propertyGrid.GetType().GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo != null)
            {
                object gridView = fieldInfo.GetValue(propertyGrid);
                if (gridView != null)
                {
                    // The counterpart of GetScrollOffset. It does nothing when the gridView field
                    // or its value is missing.
                    gridView.GetType().InvokeMember("SetScrollOffset", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, gridView, new object[] { scrollOffset }, CultureInfo.InvariantCulture);
                }
            }
        }

        [NotNull]
        private static string GetLabelWithGuid([NotNull] GridItem gridItem)
        {
            string guid = "";
            if (gridItem.PropertyDescriptor != null)
            {
                // Only the first PropertyGuidAttribute is used, and its guid text is joined
                // directly to the label with no separator. Items without the attribute are keyed
                // by their bare label, so the same key can repeat among siblings.
                PropertyGuidAttribute propertyGuidAttribute = gridItem.PropertyDescriptor.Attributes.OfType<PropertyGuidAttribute>().FirstOrDefault();
                if (propertyGuidAttribute != null)
                {
                    guid = propertyGuidAttribute.Guid.ToString();
                }
            }
            return (gridItem.Label ?? "") + guid;
        }
    }
}
