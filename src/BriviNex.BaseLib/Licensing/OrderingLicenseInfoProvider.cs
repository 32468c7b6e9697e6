/*
 * Wraps another license info provider and returns its entries sorted by key, building a fresh
 * dictionary on every read of LicenseInfo.
 */
using System.Linq;

using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Provides information about the license, ordered by key.
    /// </summary>
    internal class OrderingLicenseInfoProvider : ILicenseInfoProvider
    {
        public OrderingLicenseInfoProvider([NotNull] ILicenseInfoProvider innerLicenseInfoProvider)
        {
            _innerLicenseInfoProvider = innerLicenseInfoProvider;
        }

        public StringObjectDictionary LicenseInfo
        {
            get
            {
                // Each read asks the inner provider again and copies its pairs, ordered with the
                // default key comparer, into a new dictionary, so the result is not shared with
                // the inner provider.
                return new StringObjectDictionary(_innerLicenseInfoProvider.LicenseInfo
                    .OrderBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.Value));
            }
        }

        [NotNull] private readonly ILicenseInfoProvider _innerLicenseInfoProvider;
    }
}
