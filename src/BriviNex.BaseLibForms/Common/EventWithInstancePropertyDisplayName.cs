/*
 * Gives a property display name by formatting an EventWithInstance with a stored format string. If
 * caching is requested at construction, or ReCacheDisplayName is called, the formatted text is
 * stored and returned until the next recache; otherwise each read formats again.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Event display name that formats the <see cref="EventWithInstance"/> with a display name format to get the
    /// display name.
    /// </summary>
    internal class EventWithInstancePropertyDisplayName : IPropertyDisplayName
    {
        [CanBeNull]
        private string _cacheDisplayName;
        [NotNull]
        private readonly string _displayNameFormat;
        [NotNull]
        private readonly EventWithInstance _eventWithInstance;

        public EventWithInstancePropertyDisplayName([NotNull] EventWithInstance eventWithInstance, [NotNull] string displayNameFormat,
            bool cacheDisplayName)
        {
            _eventWithInstance = eventWithInstance;
            _displayNameFormat = displayNameFormat;
            if (cacheDisplayName)
                ReCacheDisplayName();
        }
        
        public string DisplayName
        {
            get
            {
                // A null cache means the name is formatted anew on each read.
                if (_cacheDisplayName != null)
                    return _cacheDisplayName;
                return _eventWithInstance.ToString(_displayNameFormat);
            }
        }
        
        public void ReCacheDisplayName()
        {
            // Clearing first matters: DisplayName returns any non-null cache, so without this the
            // stale text would just be stored again.
            _cacheDisplayName = null;
            _cacheDisplayName = DisplayName;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
