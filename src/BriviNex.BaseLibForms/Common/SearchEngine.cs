/*
 * Connects a search box control to text filters, a most-recent-first history of searched values
 * and, for combo box enhancers only, a popup menu. Commands raised by the control go through
 * SearchBoxControl_SearchBoxCommandEvent. It records the value paired with the current filter,
 * resets the result counters and then calls the overridable SearchAll, SelectNextMatching or
 * SelectPreviousMatching, which here return NotFound. The popup menu is rebuilt from the recent
 * values and filter items each time it opens and emptied when it closes. The click handler decides
 * whether a click closes it. The current value, filters and history round-trip through the XML
 * string in UserSettingsPersistence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Performs the whole searching function.
    /// </summary>
    internal class SearchEngine : IDisposable
    {
        /// <summary>
        /// The control this engine listens to for commands and writes counts, text and results back
        /// to.
        /// </summary>
        [NotNull]
        private readonly ISearchBoxControl _searchBoxControl;

        /// <summary>
        /// Set only when the control is a SearchBoxComboBoxEnhancer, and null after Dispose, so
        /// every use checks for null first.
        /// </summary>
        [CanBeNull]
        private PopupMenu _popupMenu;

        /// <summary>
        /// Last searched value paired with the filter active when it was set; null means there is
        /// no valid search. SetCurrentSearchedValue compares against it with Equals to avoid
        /// searching the same value twice.
        /// </summary>
        [CanBeNull]
        private SearchedValueWithFilter _currentSearchedValue;

        /// <summary>
        /// Most recent entry first; AddRecentValue removes an equal entry before inserting and
        /// trims the list to the configured maximum.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly List<SearchedValueWithFilter> _recentValues = new List<SearchedValueWithFilter>();

        [NotNull]
        private readonly SearchFilters _filters = new SearchFilters();

        /// <summary>
        /// Keys of the persisted XML; recent values are written under string keys built from the
        /// RecentValue name plus an index.
        /// </summary>
        private enum SearchEnginePersistenceProperty
        {
            CurrentSearchedText,
            RecentValue,
            SearchFilters,
            Version,
        }

        /// <summary>
        /// Makes a second Dispose call do nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Written by the item click handler and read by the Closing handler, which runs after it
        /// for an ItemClicked close; false keeps the menu open.
        /// </summary>
        private bool _canCloseAfterItemClicked;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public SearchEngine([NotNull] ISearchBoxControl searchBoxControl)
        {
            _searchBoxControl = searchBoxControl;
            searchBoxControl.SearchBoxCommandEvent += SearchBoxControl_SearchBoxCommandEvent;

            // Only the combo box enhancer gets a popup menu; assigning it as DropDown lets the
            // control show it, and the four handlers keep it filled and control its closing.
            if (searchBoxControl is SearchBoxComboBoxEnhancer comboBox)
            {
                _popupMenu = new PopupMenu();
                _popupMenu.Opening += PopupMenu_Opening;
                _popupMenu.Closed += PopupMenu_Closed;
                _popupMenu.Closing += PopupMenu_Closing;
                _popupMenu.ItemClicked += PopupMenu_ItemClicked;
                comboBox.DropDown = _popupMenu;
            }
        }

        /// <summary>
        /// Returns the search result count.
        /// </summary>
        public int Count
        {
            // No backing field: reading and writing go straight to the control, so setting the
            // value also updates what the control shows.
            get => _searchBoxControl.Count;
            protected set => _searchBoxControl.Count = value;
        }

        /// <summary>
        /// Returns the current position in the search result.
        /// </summary>
        public int Current
        {
            get => _searchBoxControl.Current;
            protected set => _searchBoxControl.Current = value;
        }

        /// <summary>
        /// Returns collection of search filters.
        /// </summary>
        [NotNull]
        public SearchFilters Filters => _filters;

        /// <summary>
        /// Gets or sets the list of images to use in the popup menu. (This property is meant to be used internally.)
        /// </summary>
        [CanBeNull]
        public ImageList ImageList
        {
            // Reads as null and ignores assignments when there is no popup menu.
            get => _popupMenu?.ImageList;
            set
            {
                if (_popupMenu != null) _popupMenu.ImageList = value;
            }
        }

        /// <summary>
        /// Determines whether there is valid searched value.
        /// </summary>
        public bool IsValidSearchedValue => _currentSearchedValue != null;

        /// <summary>
        /// Gets or sets user settings persistence.
        /// </summary>
        [NotNull]
        [Description("User settings persistence.")]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [DisplayName("User Settings Persistence")]
        // ReSharper disable once StringLiteralTypo
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UserSettingsPersistence
        {
            // Builds a fresh XML document on each read: a version stamp, the current text, the
            // filters' own persisted string nested as one value, and each recent value in list
            // order.
            get
            {
                var enumeratedPersistence = new EnumeratedPersistence<SearchEnginePersistenceProperty>();
                enumeratedPersistence.SetValue(SearchEnginePersistenceProperty.Version, 20190625);

                // Only a string searched value is stored; any other object type is left out of the
                // XML.
                if (_currentSearchedValue?.SearchedValue is string currentSearchedText)
                    enumeratedPersistence.SetValue(SearchEnginePersistenceProperty.CurrentSearchedText,
                        currentSearchedText);

                enumeratedPersistence.SetValue(SearchEnginePersistenceProperty.SearchFilters,
                    _filters.UserSettingsPersistence);

                for (var index = 0; index < _recentValues.Count; index++)
                {
                    var recentValue = _recentValues[index];
                    // Keys run RecentValue0, RecentValue1 and so on in list order, so index 0 is
                    // the most recent and reading the keys in index order keeps that order.
                    enumeratedPersistence.SetValue($"RecentValue{index}",
                        recentValue.UserSettingsPersistence);
                }

                return enumeratedPersistence.ToXml();
            }
            set
            {
                var enumeratedPersistence = new EnumeratedPersistence<SearchEnginePersistenceProperty>(value);

                // The restored text is handed to the control with SearchEngineCommand.None;
                // _currentSearchedValue is not assigned directly here.
                if (enumeratedPersistence.GetValue(SearchEnginePersistenceProperty.CurrentSearchedText,
                    out string currentSearchedText))
                    _searchBoxControl.SetTextAndDoCommand(currentSearchedText, SearchEngineCommand.None);

                // Filters are restored before the recent values because each recent value below is
                // kept only if _filters.Exists finds its filter name.
                if (enumeratedPersistence.GetValue(SearchEnginePersistenceProperty.SearchFilters,
                    out string searchFilters))
                    if (searchFilters != null)
                        _filters.UserSettingsPersistence = searchFilters;

                // Probes keys RecentValue0 through RecentValue98 one by one, so a missing index is
                // skipped without stopping the loop; any higher index is never read.
                _recentValues.Clear();
                for (var index = 0; index < 99; index++)
                {
                    if (enumeratedPersistence.GetValue($"RecentValue{index}",
                        out string recentValue))
                        if (recentValue != null)
                        {
                            var valueToAdd = SearchedValueWithFilter.CreateFromSettings(recentValue);
                            // Drops entries that fail to parse, have no filter name, or name a
                            // filter not currently registered, for example one saved under
                            // RegularExpression after that filter type was removed.
                            if (valueToAdd?.SearchFilterName != null && _filters.Exists(valueToAdd.SearchFilterName))
                                _recentValues.Add(valueToAdd);
                        }
                }
            }
        }

        /// <summary>
        /// Adds a value into the recent search items..
        /// </summary>
        public void AddRecentValue([NotNull] object searchedValue)
        {
            // Pairs the value with the current filter; CreateRecentValue returns null only for a
            // null value, in which case nothing is added.
            var recentValue = CreateRecentValue(searchedValue);
            if (recentValue != null) AddRecentValue(recentValue);
        }

        /// <summary>
        /// Reinitializes the filter items.
        /// </summary>
        [SuppressMessage("Design", "CC0091:Use static method", Justification = "Refactoring later.")]
        public void ReinitializeFilters(SearchFilterTypes filterTypes, SearchFilterType defaultFilter)
        {
            // Clears all filters, then adds one per set flag; the order of the if blocks fixes the
            // order filters appear in. The default is made current only if its own flag is set,
            // otherwise SetCurrent is not called here.
            Filters.RemoveAll();
            if ((filterTypes & SearchFilterTypes.StartsWith) != 0)
            {
                // The match delegate picks Ordinal or OrdinalIgnoreCase from matchCase:
                // "Report.txt" starts with "rep" when matchCase is false but not when it is true.
                // A null on either side returns false.
                var filter = new TextSearchFilter(SearchFilterType.StartsWith.ToString(),
                    SearchBoxResource.SearchFilterStartsWithText,
                    static (testedText, searchedText, matchCase) => testedText != null && searchedText != null &&
                        testedText.StartsWith(searchedText, matchCase
                        ? StringComparison.Ordinal
                        : StringComparison.OrdinalIgnoreCase), true)
                {
                    Image = SearchBoxComboBoxEnhancer.MakeTransparentImage(
                        SearchBoxResource.SearchFilterStartsWith, Color.Magenta),
                };
                Filters.Add(filter);
                if (defaultFilter == SearchFilterType.StartsWith)
                    Filters.SetCurrent(SearchFilterType.StartsWith.ToString(), null);
            }

            if ((filterTypes & SearchFilterTypes.EndsWith) != 0)
            {
                // Same comparison scheme as StartsWith, testing the end: "Report.txt" ends with
                // ".TXT" only when case is ignored.
                var filter = new TextSearchFilter(SearchFilterType.EndsWith.ToString(),
                    SearchBoxResource.SearchFilterEndsWithText,
                    static (testedText, searchedText, matchCase) => testedText != null && searchedText != null &&
                        testedText.EndsWith(searchedText, matchCase
                        ? StringComparison.Ordinal
                        : StringComparison.OrdinalIgnoreCase), true)
                {
                    Image = SearchBoxComboBoxEnhancer.MakeTransparentImage(
                        SearchBoxResource.SearchFilterEndsWith, Color.Magenta),
                };
                Filters.Add(filter);
                if (defaultFilter == SearchFilterType.EndsWith)
                    Filters.SetCurrent(SearchFilterType.EndsWith.ToString(), null);
            }

            if ((filterTypes & SearchFilterTypes.Contains) != 0)
            {
                // A match is any occurrence found by IndexOf, so an index of zero or more counts;
                // "Report.txt" contains "port".
                var filter = new TextSearchFilter(SearchFilterType.Contains.ToString(),
                    SearchBoxResource.SearchFilterContainsText,
                    static (testedText, searchedText, matchCase) => testedText != null && searchedText != null &&
                        testedText.IndexOf(searchedText, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0,
                    true)
                {
                    Image = SearchBoxComboBoxEnhancer.MakeTransparentImage(
                        SearchBoxResource.SearchFilterContains, Color.Magenta),
                };
                Filters.Add(filter);
                if (defaultFilter == SearchFilterType.Contains)
                    Filters.SetCurrent(SearchFilterType.Contains.ToString(), null);
            }

            if ((filterTypes & SearchFilterTypes.DoesNotContain) != 0)
            {
                // Negation of Contains, but a null tested or searched text still yields false, so
                // a null value is never reported as not containing the text.
                var filter = new TextSearchFilter(SearchFilterType.DoesNotContain.ToString(),
                    SearchBoxResource.SearchFilterDoesNotContainText,
                    static (testedText, searchedText, matchCase) => testedText != null && searchedText != null &&
                        testedText.IndexOf(searchedText, matchCase
                        ? StringComparison.Ordinal
                        : StringComparison.OrdinalIgnoreCase) < 0, true)
                {
                    Image = SearchBoxComboBoxEnhancer.MakeTransparentImage(
                        SearchBoxResource.SearchFilterDoesNotContain, Color.Magenta),
                };
                Filters.Add(filter);
                if (defaultFilter == SearchFilterType.DoesNotContain)
                    Filters.SetCurrent(SearchFilterType.DoesNotContain.ToString(), null);
            }

            if ((filterTypes & SearchFilterTypes.PreciseText) != 0)
            {
                // Whole-string equality under the same case rule: "abc" equals "ABC" only when
                // matchCase is false.
                var filter = new TextSearchFilter(SearchFilterType.PreciseText.ToString(),
                    SearchBoxResource.SearchFilterPreciseTextText,
                    static (testedText, searchedText, matchCase) => testedText != null && searchedText != null &&
                        testedText.Equals(searchedText, matchCase
                        ? StringComparison.Ordinal
                        : StringComparison.OrdinalIgnoreCase), true)
                {
                    Image = SearchBoxComboBoxEnhancer.MakeTransparentImage(
                        SearchBoxResource.SearchFilterPreciseText, Color.Magenta),
                };
                Filters.Add(filter);
                if (defaultFilter == SearchFilterType.PreciseText)
                    Filters.SetCurrent(SearchFilterType.PreciseText.ToString(), null);
            }

            if ((filterTypes & SearchFilterTypes.RegularExpression) != 0)
            {
                // Ignores matchCase and uses Regex.IsMatch with default options, so matching is
                // case-sensitive; a pattern that does not parse makes Regex.IsMatch throw
                // ArgumentException.
                var filter = new TextSearchFilter(SearchFilterType.RegularExpression.ToString(),
                    SearchBoxResource.SearchFilterRegularExpressionText,
                    static (testedText, searchedText, _) => testedText != null && searchedText != null &&
                        Regex.IsMatch(testedText, searchedText), false)
                    {
                        Image = SearchBoxComboBoxEnhancer.MakeTransparentImage(
                            SearchBoxResource.SearchFilterRegularExpression, Color.Magenta),
                    };
                Filters.Add(filter);
                if (defaultFilter == SearchFilterType.RegularExpression)
                    Filters.SetCurrent(SearchFilterType.RegularExpression.ToString(), null);
            }
        }

        [NotNull]
        protected static ToolStripLabel CreateLabel([NotNull] string text)
        {
            // Builds the bold, non-clickable heading used for each menu section; the bold font is
            // derived from the label's own font when it has one.
            var result = new ToolStripLabel(text);
            var font = result.Font;
            if (font != null)
                result.Font = new Font(font, FontStyle.Bold);
            return result;
        }

        /// <summary>
        /// Evaluates the test passes against the tested value.
        /// </summary>
        protected bool Evaluate([CanBeNull] object testedValue)
        {
            // With no current searched value nothing matches, so every tested value evaluates to
            // false.
            if (_currentSearchedValue == null) return false;

            // Delegates to the filter collection with the searched value stored alongside the
            // filter.
            return _filters.Evaluate(testedValue, _currentSearchedValue.SearchedValue);
        }

        protected virtual void FillPopupMenu([NotNull] PopupMenu popupMenu)
        {
            // Rebuilt from scratch on every opening so it reflects the current history and filter
            // state; PopupMenu_Closed empties it again.
            popupMenu.Items.Clear();

            var isAnyRecent = false;

            if (_recentValues.Any())
            {
                popupMenu.Items.Add(CreateLabel(SearchBoxResource.SearchLabelText));
                isAnyRecent = true;
                foreach (var searchedValueWithFilter in _recentValues)
                {
                    // Tag carries the whole SearchedValueWithFilter so OnItemClicked can recognise
                    // a recent item by its type and restore its filter.
                    var item = new ToolStripMenuItem(searchedValueWithFilter.SearchedValue.ToString())
                        {
                            Tag = searchedValueWithFilter,
                        };
                    if (!string.IsNullOrEmpty(searchedValueWithFilter.SearchFilterName))
                    {
                        // A filter's image object takes precedence; otherwise its key is used,
                        // which resolves against the menu's ImageList.
                        _filters.GetFilterImage(searchedValueWithFilter.SearchFilterName, out var image,
                            out var imageKey);
                        if (image != null)
                            item.Image = image;
                        else
                        {
                            if (imageKey != null)
                                item.ImageKey = imageKey;
                        }
                    }
                    popupMenu.Items.Add(item);
                }
            }

            // The options section is added only when RenderAsToolStripItem yields more than one
            // item, and a separator appears only when a recent section precedes it.
            var filterMenu = _filters.RenderAsToolStripItem().ToArray();
            if (filterMenu.Length > 1)
            {
                if (isAnyRecent)
                    popupMenu.Items.Add(new ToolStripSeparator());
                popupMenu.Items.Add(CreateLabel(SearchBoxResource.SearchOptionsLabelText));
                popupMenu.Items.AddRange(filterMenu);
            }
        }

        protected virtual bool OnItemClicked([NotNull] object sender, [NotNull] ToolStripItemClickedEventArgs e,
            out bool canClose)
        {
            // Any click closes the menu unless a branch below clears canClose.
            canClose = true;
            switch (e.ClickedItem?.Tag)
            {
                case SearchedValueWithFilter searchedValueWithFilter:
                    // Clearing the current value first guarantees the SetTextAndDoCommand call
                    // sees a change and searches again, even when the clicked text equals the
                    // current one.
                    SetCurrentSearchedValue(null);
                    if (!string.IsNullOrEmpty(searchedValueWithFilter.SearchFilterName))
                        _filters.SetCurrent(searchedValueWithFilter.SearchFilterName,
                            searchedValueWithFilter.SearchFilterSettings);
                    // Uses the command configured in the enhancer's options, falling back to
                    // SearchAllAndSelectNext when there are no options or the control is not an
                    // enhancer.
                    _searchBoxControl.SetTextAndDoCommand(searchedValueWithFilter.SearchedValue.ToString(),
                        ((_searchBoxControl as SearchBoxComboBoxEnhancer)?.Options?.
                            CommandAfterSelectRecentSearchedValue ?? SearchEngineCommand.SearchAllAndSelectNext));
                    return true;

                case Guid filterId:
                    // A Guid tag marks a filter item. Clearing the current value makes the next
                    // command re-run the search under the changed filter. The filter is set to the
                    // opposite of the item's Checked state, and the menu stays open.
                    SetCurrentSearchedValue(null);
                    _filters.ClickOn(filterId, !((e.ClickedItem as ToolStripMenuItem)?.Checked ?? true));
                    canClose = false;
                    return true;

                // Shouldn't be able to close
                default:
                    // Untagged items are not handled: labels and separators keep the menu open,
                    // while any other item closes it.
                    switch (e.ClickedItem)
                    {
                        case ToolStripLabel _:
                        case ToolStripSeparator _:
                            canClose = false;
                            break;
                    }
                    return false;
            }
        }

        /// <summary>
        /// Base result; a derived engine performs the search and sets Count and Current.
        /// </summary>
        protected virtual SearchEngineResult SearchAll()
        {
            return SearchEngineResult.NotFound;
        }

        protected virtual void ResetAll()
        {
            // Zeroes both counters through the control, so its display is reset as well.
            Count = 0;
            Current = 0;
        }

        /// <summary>
        /// Base result; a derived engine moves the selection back to the previous match.
        /// </summary>
        protected virtual SearchEngineResult SelectPreviousMatching()
        {
            return SearchEngineResult.NotFound;
        }

        /// <summary>
        /// Base result; a derived engine moves the selection on to the next match.
        /// </summary>
        protected virtual SearchEngineResult SelectNextMatching()
        {
            return SearchEngineResult.NotFound;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Handlers are removed and the dropdown detached before disposing the menu, then the
            // reference is nulled so later handlers and the ImageList property see no menu.
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_popupMenu != null)
                    {
                        _popupMenu.Opening -= PopupMenu_Opening;
                        _popupMenu.Closed -= PopupMenu_Closed;
                        _popupMenu.Closing -= PopupMenu_Closing;
                        _popupMenu.ItemClicked -= PopupMenu_ItemClicked;
                        // Detach it as we must not call Disposed twice!
                        if (_searchBoxControl is SearchBoxComboBoxEnhancer comboBox)
                            comboBox.DropDown = null;
                        _popupMenu.Dispose();
                        _popupMenu = null;
                    }
                }
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Adds a new recent value.
        /// </summary>
        public void AddRecentValue([NotNull] SearchedValueWithFilter recentValue)
        {
            // IndexOf uses SearchedValueWithFilter equality, so re-adding an existing entry moves
            // it to the front: [A, B, C] plus B gives [B, A, C].
            var index = _recentValues.IndexOf(recentValue);
            if (index >= 0)
                _recentValues.RemoveAt(index);
            _recentValues.Insert(0, recentValue);

            // The limit defaults to 10 without enhancer options. Trimming from the end drops the
            // oldest entries: 11 entries with limit 10 removes index 10; a limit of 0 empties the
            // list, new entry included.
            var maximumRecentValues =
                (_searchBoxControl as SearchBoxComboBoxEnhancer)?.Options?.MaximumRecentValues ?? 10;
            for (var i = _recentValues.Count - 1; i >= maximumRecentValues; i--)
                _recentValues.RemoveAt(i);
        }

        private void PopupMenu_Closed([NotNull] object sender, [NotNull] ToolStripDropDownClosedEventArgs e)
        {
            // Emptying after close pairs with the refill in PopupMenu_Opening.
            _popupMenu?.Items.Clear();
        }

        private void PopupMenu_Closing([NotNull] object sender, [NotNull] ToolStripDropDownClosingEventArgs e)
        {
            // Only a close caused by an item click can be cancelled; clicking outside or other
            // close reasons always close the menu.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked && !_canCloseAfterItemClicked)
                e.Cancel = true;
        }

        private void PopupMenu_ItemClicked([NotNull] object sender, [NotNull] ToolStripItemClickedEventArgs e)
        {
            // Only the canClose output is kept; PopupMenu_Closing reads it next.
            OnItemClicked(sender, e, out _canCloseAfterItemClicked);
        }

        private void PopupMenu_Opening([NotNull] object sender, [NotNull] CancelEventArgs e)
        {
            // The menu is null after Dispose.
            if (_popupMenu == null) return;

            FillPopupMenu(_popupMenu);
        }

        private void SearchBoxControl_SearchBoxCommandEvent([NotNull] object sender,
            [NotNull] SearchBoxCommandEventArgs e)
        {
            switch (e.Command)
            {
                // A search runs only if the text or the current filter changed. Otherwise the
                // stored state is reported: Found if Count > 0, NotFound if a value is set, else
                // None. Submitting the same text with Count 3 returns Found without searching.
                case SearchEngineCommand.SearchAll:
                    if (SetCurrentSearchedValue(e.Text))
                        e.Result = SearchAll();
                    else
                        e.Result = Count > 0
                            ? SearchEngineResult.Found
                            : IsValidSearchedValue
                                ? SearchEngineResult.NotFound
                                : SearchEngineResult.None;
                    break;
                // SearchAll runs only when the value changed, but the selection step always runs,
                // so repeating the same text steps through the matches.
                case SearchEngineCommand.SearchAllAndSelectNext:
                    if (SetCurrentSearchedValue(e.Text))
                        SearchAll();
                    e.Result = SelectNextMatching();
                    break;
                case SearchEngineCommand.SearchAllAndSelectPrevious:
                    if (SetCurrentSearchedValue(e.Text))
                        SearchAll();
                    e.Result = SelectPreviousMatching();
                    break;
                // Setting null clears the current value and resets the counters, but only if a
                // value was set; the result is None either way.
                case SearchEngineCommand.Clear:
                    SetCurrentSearchedValue(null);
                    e.Result = SearchEngineResult.None;
                    break;
                // Reports the current state with the same rule as an unchanged SearchAll, changing
                // nothing.
                case SearchEngineCommand.Stop:
                    e.Result = Count > 0
                        ? SearchEngineResult.Found
                        : IsValidSearchedValue
                            ? SearchEngineResult.NotFound
                            : SearchEngineResult.None;
                    break;
            }
        }

        /// <summary>
        /// Sets the searched value. It is used to avoid searching the same value repeatedly.
        /// </summary>
        /// <param name="searchedValue"></param>
        /// <returns><c>true</c> if the searched value was changed, <c>false</c> otherwise.</returns>
        private bool SetCurrentSearchedValue([CanBeNull] object searchedValue)
        {
            // The comparison covers the value together with the current filter, so the same text
            // under a different filter counts as a change. On a change it stores the value, adds
            // it to the history, zeroes the counters and clears the result before the caller
            // searches.
            var recentValue = CreateRecentValue(searchedValue);
            if (Equals(recentValue, _currentSearchedValue))
                return false;
            _currentSearchedValue = recentValue;
            if (recentValue != null)
                AddRecentValue(recentValue);
            ResetAll();
            _searchBoxControl.SetResult(SearchEngineResult.None);
            return true;
        }

        [CanBeNull]
        private SearchedValueWithFilter CreateRecentValue([CanBeNull] object searchedValue)
        {
            // A null value maps to null, which SetCurrentSearchedValue treats as clearing the
            // search.
            if (searchedValue == null) return null;

            // The filter name and settings come from the current filter, so every recorded value
            // remembers the filter it was searched with.
            _filters.GetCurrent(out var filterName, out var filterSettings);
            return new SearchedValueWithFilter(searchedValue, filterName, filterSettings);
        }

        [UsedImplicitly]
        [SuppressMessage("Design", "GCop132:Do not call overridable methods in the constructor", Justification = "Invariant method only.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
        }
    }
}
