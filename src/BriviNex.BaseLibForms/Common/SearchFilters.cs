using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// The search filters of a <see cref="SearchEngine"/>. Exactly one filter (the enabled one) is current once any
    /// filter has been added; the filters behave like radio items in the search box menu.
    /// </summary>
    internal class SearchFilters
    {
        private enum SearchFiltersPersistenceProperty
        {
            Current,
            Version,
        }

        private const string FilterSettingsKeyPrefix = "Filter.";

        [NotNull, ItemNotNull]
        private readonly List<SearchFilter> _filters = new List<SearchFilter>();

        /// <summary>The filters in the order they were added.</summary>
        [NotNull, ItemNotNull]
        public IReadOnlyList<SearchFilter> Items => _filters;

        /// <summary>The current (enabled) filter, or null when there are no filters.</summary>
        [CanBeNull]
        public SearchFilter Current => _filters.FirstOrDefault(filter => filter.Enabled);

        /// <summary>Adds a filter (replacing one with the same name). The first filter added becomes current.</summary>
        public void Add([NotNull] SearchFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            _filters.RemoveAll(f => f.Name == filter.Name);
            filter.Enabled = false;
            _filters.Add(filter);
            if (Current == null)
                filter.Enabled = true;
        }

        public void RemoveAll() => _filters.Clear();

        public bool Exists([CanBeNull] string name) => Find(name) != null;

        /// <summary>Makes the named filter current and, when given, applies its settings. Unknown names are ignored.</summary>
        public void SetCurrent([NotNull] string name, [CanBeNull] string settings)
        {
            var filter = Find(name);
            if (filter == null)
                return;
            MakeCurrent(filter);
            if (!string.IsNullOrEmpty(settings))
                filter.Settings = settings;
        }

        /// <summary>Returns the name and settings of the current filter (nulls when there is none).</summary>
        public void GetCurrent([CanBeNull] out string name, [CanBeNull] out string settings)
        {
            var current = Current;
            name = current?.Name;
            settings = current?.Settings;
        }

        /// <summary>Evaluates the current filter; without a current filter nothing matches.</summary>
        public bool Evaluate([CanBeNull] object testedValue, [CanBeNull] object searchedValue)
        {
            return Current?.Evaluate(testedValue, searchedValue) ?? false;
        }

        public void GetFilterImage([NotNull] string name, [CanBeNull] out Image image, [CanBeNull] out string imageKey)
        {
            var filter = Find(name);
            image = filter?.Image;
            imageKey = filter?.ImageKey;
        }

        /// <summary>
        /// Renders the filters as menu items: one checked item per filter, then (after a separator) the additional
        /// items (such as "Match case") of the current filter. Each item's Tag is its <see cref="SearchFilterItem.Id"/>.
        /// </summary>
        [NotNull, ItemNotNull]
        public IEnumerable<ToolStripItem> RenderAsToolStripItem()
        {
            var additional = new List<ToolStripItem>();
            foreach (var filter in _filters)
            {
                var items = filter.GetItemsToRender().ToList();
                if (items.Count == 0)
                    continue;
                yield return CreateMenuItem(items[0], filter.Enabled, true);
                if (filter.Enabled)
                    additional.AddRange(items.Skip(1).Select(item =>
                        (ToolStripItem)CreateMenuItem(item, item.Value is bool b && b, item.Enabled)));
            }
            if (additional.Count > 0)
            {
                yield return new ToolStripSeparator();
                foreach (var item in additional)
                    yield return item;
            }
        }

        /// <summary>
        /// Handles a click on a rendered item. Clicking a filter item makes that filter current (a current filter
        /// cannot be turned off); other items pass the new value to their filter.
        /// </summary>
        public void ClickOn(Guid itemId, bool newValue)
        {
            foreach (var filter in _filters)
            {
                var items = filter.GetItemsToRender().ToList();
                var index = items.FindIndex(item => item.Id == itemId);
                if (index < 0)
                    continue;
                if (index == 0)
                {
                    if (newValue)
                        MakeCurrent(filter);
                }
                else
                    filter.SetValue(itemId, newValue);
                return;
            }
        }

        /// <summary>The current filter name and the settings of all filters, as XML.</summary>
        [NotNull]
        public string UserSettingsPersistence
        {
            get
            {
                var persistence = new EnumeratedPersistence<SearchFiltersPersistenceProperty>();
                persistence.SetValue(SearchFiltersPersistenceProperty.Version, 20190625);
                var current = Current;
                if (current != null)
                    persistence.SetValue(SearchFiltersPersistenceProperty.Current, current.Name);
                foreach (var filter in _filters)
                    persistence.SetValue(FilterSettingsKeyPrefix + filter.Name, filter.Settings);
                return persistence.ToXml();
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                var persistence = new EnumeratedPersistence<SearchFiltersPersistenceProperty>(value);
                foreach (var filter in _filters)
                    if (persistence.GetValue(FilterSettingsKeyPrefix + filter.Name, out string settings) &&
                        !string.IsNullOrEmpty(settings))
                        filter.Settings = settings;
                if (persistence.GetValue(SearchFiltersPersistenceProperty.Current, out string currentName) &&
                    currentName != null)
                    SetCurrent(currentName, null);
            }
        }

        [CanBeNull]
        private SearchFilter Find([CanBeNull] string name) => _filters.FirstOrDefault(filter => filter.Name == name);

        private void MakeCurrent([NotNull] SearchFilter current)
        {
            foreach (var filter in _filters)
                filter.Enabled = ReferenceEquals(filter, current);
        }

        [NotNull]
        private static ToolStripMenuItem CreateMenuItem([NotNull] SearchFilterItem item, bool isChecked, bool enabled)
        {
            var menuItem = new ToolStripMenuItem(item.Text ?? "")
            {
                Tag = item.Id,
                Checked = isChecked,
                Enabled = enabled,
            };
            if (item.Image != null)
                menuItem.Image = item.Image;
            else if (item.ImageKey != null)
                menuItem.ImageKey = item.ImageKey;
            return menuItem;
        }
    }
}
