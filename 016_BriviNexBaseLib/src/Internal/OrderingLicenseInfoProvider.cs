/*
 * Decorates another license-info provider so that each read of LicenseInfo re-queries the inner
 * provider, sorts the entries by key with the default string comparer, and wraps the sorted pairs
 * in a new StringObjectDictionary.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib.Internal
{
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
                // The inner provider's entries are re-read on every access; nothing is cached
                // here.
                IDictionary<string, object> orderedLicenseInfo = _innerLicenseInfoProvider.LicenseInfo
                    .OrderBy(pair => pair.Key)
                    .ToDictionary(pair => pair.Key, pair => pair.Value);
                return new StringObjectDictionary(orderedLicenseInfo);
            }
        }

        [NotNull]
        private readonly ILicenseInfoProvider _innerLicenseInfoProvider;
    }
}
