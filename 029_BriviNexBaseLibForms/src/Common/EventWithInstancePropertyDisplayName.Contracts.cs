#if CONTRACTS_FULL // Contract Class
namespace BriviNex.BaseLib.Forms.Common
{
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Describes the display name of an event.
    /// </summary>
    internal class EventWithInstancePropertyDisplayName : IPropertyDisplayName
    {
        #region Private Fields

        [CanBeNull]
        private string _cacheDisplayName;
        [NotNull]
        private readonly string _displayNameFormat;
        [NotNull]
        private readonly EventWithInstance _eventWithInstance;

        #endregion

        #region Construction

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="eventWithInstance">The event whose display name is described.</param>
        /// <param name="displayNameFormat">The display name format.</param>
        /// <param name="cacheDisplayName">Whether to cache display name. Member invocation may
        /// become significant when the text should be frequently displayed or is used by a sorting
        /// algorithm.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventWithInstancePropertyDisplayName([NotNull] EventWithInstance eventWithInstance,
            [NotNull] string displayNameFormat, bool cacheDisplayName)
        {
            ContractUtils.RequiresNotNull(eventWithInstance, "eventWithInstance");
            ContractUtils.RequiresNotNull(displayNameFormat, "displayNameFormat");
        }

        #endregion

        #region Interface IPropertyDisplayName

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // return already calculated value if it exists
                if (this._cacheDisplayName != null)
                    return this._cacheDisplayName;

                return this._eventWithInstance.ToString(this._displayNameFormat);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Re-caches display name.
        /// </summary>
        public void ReCacheDisplayName()
        {
            this._cacheDisplayName = null;
            this._cacheDisplayName = this.DisplayName;
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Invariants the object.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(this._displayNameFormat != null);
            Contract.Invariant(this._eventWithInstance != null);
        }

        #endregion

    } // class EventWithInstancePropertyDisplayName
}
#endif
