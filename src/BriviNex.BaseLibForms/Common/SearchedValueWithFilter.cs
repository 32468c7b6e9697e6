using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{
    internal class SearchedValueWithFilter
    {
        /// <summary>
        /// Initializes a new instance of the <b>SearchedValueWithFilter</b> class.
        /// </summary>
        public SearchedValueWithFilter([NotNull] object searchedValue,
            [CanBeNull] string searchFilterName, [CanBeNull] string searchFilterSettings)
        {
            SearchedValue = searchedValue;
            SearchFilterName = searchFilterName;
            SearchFilterSettings = searchFilterSettings;
        }

        /// <summary>
        /// Searched value.
        /// </summary>
        [NotNull]
        public object SearchedValue { get; }

        [CanBeNull]
        public string SearchFilterName { get; }

        [CanBeNull]
        public string SearchFilterSettings { get; }

        enum SearchedValueWithFilterPersistenceProperty
        {
            SearchedValue,
            SearchFilterName,
            SearchFilterSettings,
            Version,
        }

        /// <summary>
        /// Gets the user settings persistence setting of the object.
        /// </summary>
        /// <value>
        /// The value is a XML form of the object, suitable for being persisted
        /// in an XML system. Pass the value to the
        /// <see cref="CreateFromSettings">CreateFromSettings</see> static
        /// method to recreate an equivalent object.
        /// </value>
        [NotNull]
        [Description("User settings persistence.")]
        [DisplayName("User Settings Persistence")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string UserSettingsPersistence
        {
            get
            {
                EnumeratedPersistence<SearchedValueWithFilterPersistenceProperty> persistence =
                    new EnumeratedPersistence<SearchedValueWithFilterPersistenceProperty>();
                persistence.SetValue(SearchedValueWithFilterPersistenceProperty.Version, 20190625);
                persistence.SetValue(SearchedValueWithFilterPersistenceProperty.SearchedValue, SearchedValue);
                // A null or empty filter name is left out, so both are stored the same way.
                if (!string.IsNullOrEmpty(SearchFilterName))
                {
                    persistence.SetValue(SearchedValueWithFilterPersistenceProperty.SearchFilterName, SearchFilterName);
                }
                // Null or empty filter settings are also left out of the XML.
                if (!string.IsNullOrEmpty(SearchFilterSettings))
                {
                    persistence.SetValue(SearchedValueWithFilterPersistenceProperty.SearchFilterSettings,
                        SearchFilterSettings);
                }

                return persistence.ToXml();
            }
        }

        /// <summary>
        /// Creates and returns a new instance of the <b>SearchedValueWithFilter</b> class
        /// from specified settings.
        /// </summary>
        /// <param name="settings">
        /// The <b>UserSettingsPersistence</b> setting of an equivalent object.
        /// </param>
        [CanBeNull]
        public static SearchedValueWithFilter CreateFromSettings([NotNull] string settings)
        {
            EnumeratedPersistence<SearchedValueWithFilterPersistenceProperty> persistence =
                new EnumeratedPersistence<SearchedValueWithFilterPersistenceProperty>(settings);

            string searchedValue;
            // The searched value is always read back as a string, whatever type it had when it was
            // saved.
            bool success =
                persistence.GetValue(SearchedValueWithFilterPersistenceProperty.SearchedValue, out searchedValue);
            // An entry whose searched value is missing or null cannot be rebuilt, so the caller
            // gets null.
            if (success && (searchedValue != null))
            {
                string searchFilterName;
                // Whether the name and settings were found is not checked, because both are
                // optional.
                persistence.GetValue(SearchedValueWithFilterPersistenceProperty.SearchFilterName, out searchFilterName);
                string searchFilterSettings;
                persistence.GetValue(SearchedValueWithFilterPersistenceProperty.SearchFilterSettings,
                    out searchFilterSettings);
                return new SearchedValueWithFilter(searchedValue, searchFilterName, searchFilterSettings);
            }

            return null;
        }

        protected bool Equals([NotNull] SearchedValueWithFilter other)
        {
            // Filter settings match when their text is equal (two nulls count as equal) or when
            // both are non-null and parse to equal XML. Null never matches an empty string.
            return (SearchedValue.Equals(other.SearchedValue)) &&
                (string.Equals(SearchFilterName, other.SearchFilterName)) &&
                (
                    string.Equals(SearchFilterSettings, other.SearchFilterSettings) ||
                    (SearchFilterSettings != null) && (other.SearchFilterSettings != null) &&
                    (
                        Persistence.CreateFromXml(SearchFilterSettings)
                            .Equals(Persistence.CreateFromXml(other.SearchFilterSettings))
                    )
                );
        }

        [UsedImplicitly]
        void ObjectInvariant()
        {
        }

        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Comparing exact runtime types makes an instance of a derived class unequal to a base
            // instance with the same values.
            if (obj.GetType() != GetType()) return false;
            return Equals((SearchedValueWithFilter) obj);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            unchecked
            {
                // Arithmetic wraps on overflow instead of throwing; 397 spreads the member hashes
                // before they are combined with XOR. Filter settings are left out, because equal
                // settings may differ in text.
                return ((SearchFilterName != null) ? SearchFilterName.GetHashCode() : 0)*397 ^
                    SearchedValue.GetHashCode();
            }
        }
    }
}
