using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Store for built-in licenses.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public class BuiltInLicenseStore: LicenseStore
    {
        /// <summary>
        /// Specifies whether this license store is considered secure from tampering.
        /// </summary>
        public override bool Secure => true;

        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<string, ILicense> _licenseDictionary = new();

        /// <summary>
        /// Creates a new instance of the <see cref="ILicense"/>.
        /// </summary>
        [NotNull]
        public override ILicense CreateLicense()
        {
            ILicense license = base.CreateLicense();
            // Licences made by this store are marked verified because built-in licences are
            // treated as secure.
            license.Verified = true;
            return license;
        }

        /// <summary>
        /// Gets a license from this store.
        /// </summary>
        /// <returns>
        /// Return value indicates whether the license was retrieved.
        /// </returns>
        public override bool GetLicense([NotNull] string licenseId, [CanBeNull] out ILicense? license)
        {
            Always.RequiresNotNull(licenseId, nameof(licenseId));
            Always.Requires(!string.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");

            license = null;

            ILicense dictionaryLicense;
            // A licence stored under the empty ID serves as a fallback for any ID not found.
            if (!_licenseDictionary.TryGetValue(licenseId, out dictionaryLicense) &&
                !_licenseDictionary.TryGetValue("", out dictionaryLicense))
            {
                return false;
            }

            license = dictionaryLicense;
            return true;
        }

         /// <summary>
        /// Puts the specified license into this store.
        /// </summary>
        public override bool PutLicense([NotNull] ILicense license)
        {
            Always.RequiresNotNull(license, nameof(license));

            string licenseId = license.GetStringField("ID");

            // A copy is stored, so later changes to the caller's licence do not reach the store.
            var mfcLicense = new License(license);
            _licenseDictionary.AddNew(licenseId, mfcLicense);
            return true;
        }

        /// <summary>
        /// Returns a list of license IDs contained in this license store.
        /// </summary>
        public override void QueryLicenseIDs([NotNull] HashSet<string> licenseIDs)
        {
            Always.RequiresAllNotNull(licenseIDs, nameof(licenseIDs));

            foreach (string licenseId in _licenseDictionary.Keys)
            {
                licenseIDs.Add(licenseId);
            }
        }

        /// <summary>
        /// Returns a textual representation of this instance.
        /// </summary>
        /// <returns>
        /// Textual representation of this instance.
        /// </returns>
        public override string ToString()
        {
            return "built-in";
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
