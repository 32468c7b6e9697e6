using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Browsing.ComTypes
{
    /// <summary>
    /// Contract class for _UANodeBrowseFilter. DisplayString and IncludeProperties stay abstract,
    /// so they carry no contract. The other members add non-null postconditions.
    /// </summary>
    [ContractClassFor(typeof(_UANodeBrowseFilter))]
    internal abstract class _UANodeBrowseFilterContract : _UANodeBrowseFilter
    {
        #region DisplayString

        /// <summary>Gets a user-friendly text describing the filter.</summary>
        /// <value>A <see cref="T:System.String" /> value.</value>

        public abstract string DisplayString { get; }

        #endregion

        #region Clone()

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// An object that is a copy of the current instance.
        /// </returns>

        public object Clone()
        {
            // Clone must return a non-null copy.
            ContractUtils.EnsuresNotNullResult<object>();
            // Contract end

            return default(object);
        }

        #endregion

        #region StandardName

        /// <summary>Gets or sets the standard reference type name to filter against.</summary>
        /// <value>A <see cref="T:System.String" /> value.</value>

        public string StandardName
        {
            get
            {
                // The getter must never return null, so callers can use the standard name without
                // a null check.
                ContractUtils.EnsuresNotNullResult<string>();
                // Contract end

                return default(string);
            }
            set { }
        }

        #endregion

        #region IncludeProperties

        /// <summary>Gets or sets a value indicating whether to also seek properties.</summary>
        /// <value>A <see cref="T:System.Boolean" /> value.</value>

        public abstract bool IncludeProperties { get; set; }

        #endregion
    }
}
