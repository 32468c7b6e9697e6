using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Provides the <see cref="IPropertyDisplayName"/> implementation for <see cref="EventWithInstance"/>.
    /// </summary>
    internal class EventWithInstancePropertyDisplayName : IPropertyDisplayName
    {
        /// <summary>
        /// Formats the single argument {0}, which is filled with the event text.
        /// </summary>
        [NotNull]
        private readonly string _displayNameFormat;

        [NotNull]
        private readonly EventWithInstance _eventWithInstance;

        /// <summary>
        /// Null means no cached value, so DisplayName builds the name fresh on each read.
        /// </summary>
        [CanBeNull]
        private string _cacheDisplayName;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EventWithInstancePropertyDisplayName" /> class.
        /// </summary>
        /// <param name="eventWithInstance"><para>
        /// An <see cref="EventWithInstance" />; an event for which the display name will be provided.
        /// </para></param>
        /// <param name="displayNameFormat"><para>
        /// A <see cref="string" /> value containing a format in which the display name will be provided.
        /// </para></param>
        /// <param name="cacheDisplayName"><para>
        /// Determines whether the display name value is to be cached (<b>true</b>), or whether it is to be
        /// regenerated upon each call of <see cref="DisplayName"/> value (<b>false</b>).
        /// </para></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventWithInstancePropertyDisplayName([NotNull] EventWithInstance eventWithInstance, [NotNull] string displayNameFormat, bool cacheDisplayName)
        {
            ContractUtils.RequiresNotNull(eventWithInstance, nameof(eventWithInstance));
            ContractUtils.RequiresNotNull(displayNameFormat, nameof(displayNameFormat));
        }

        #endregion

        #region IPropertyDisplayName members

        /// <summary>
        /// Gets the name that can be displayed in a user interface.
        /// </summary>
        /// <value><para>
        /// A <see cref="string"/> value; the name of the property that can be displayed in a user interface.
        /// </para></value>
        public string DisplayName
        {
            get
            {
                // When a cached name exists it is returned even if the event text has changed
                // since.
                if (_cacheDisplayName != null)
                    return _cacheDisplayName;

                return string.Format(CultureInfo.CurrentCulture, _displayNameFormat, _eventWithInstance.ToString(true));
            }
        }

        /// <summary>
        /// Regenerates the <see cref="DisplayName"/> value.
        /// </summary>
        public void ReCacheDisplayName()
        {
            // Clearing the cache first makes DisplayName rebuild the name from the event instead
            // of returning the stale cache.
            _cacheDisplayName = null; // Make sure it does not matter if it was null or not.
            _cacheDisplayName = DisplayName;
        }

        #endregion

        /// <summary>
        /// Checks the object invariant (as defined by the Code Contracts).
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(_displayNameFormat != null);
            Contract.Invariant(_eventWithInstance != null);
        }
    }
}
