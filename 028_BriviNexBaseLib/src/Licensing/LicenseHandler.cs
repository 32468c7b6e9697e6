/*
 * Tracks a list of license stores, an optional built-in store, a secret base string and a request
 * count, and uses Code Contracts preconditions to decide which operations are allowed.
 * NeedsLicensor and Ready read the store list and the licensor to report whether licenses can be
 * obtained. Requested is true while _requestCount is nonzero. Stores and the built-in store may be
 * added only while Requested is false, and Release requires it to be true.
 */
#define CODE_ANALYSIS
#define CONTRACTS_FULL

#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

#endregion


namespace BriviNex.BaseLib.Licensing
{
    /// <seealso cref="LicensingRoot"/>
    [ComVisible(false)]
    public partial class LicenseHandler
    {
        private BuiltInStore _builtInStore;
        private string _secretBase;
        /// <summary>
        /// Nonzero means a request is outstanding, as read by Requested; the add operations and
        /// Release check it.
        /// </summary>
        private int _requestCount;
        [NotNull]
        private readonly List<LicenseStore> _licenseStoreList = new List<LicenseStore>();

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LicenseHandler([NotNull] string secretBase)
        {
            // Under runtime contract checking, a null or empty secret base throws
            // ArgumentException.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(secretBase),
                    "Secret base must be neither null nor empty.");

        }

        [CanBeNull]
        public BuiltInStore BuiltInStore
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _builtInStore; }
            private set { _builtInStore = value; }
        }

        /// <summary>
        /// True if any registered store reports Secure as false. With an empty list, Any returns
        /// false, so no licensor is needed.
        /// </summary>
        public virtual bool NeedsLicensor
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _licenseStoreList.Any(licenseStore => !licenseStore.Secure); }
        }

        /// <summary>
        /// Example: with one secure and one insecure store and no licensor, NeedsLicensor is true
        /// and Ready is false. Once Licensor is set, Ready becomes true.
        /// </summary>
        public bool Ready
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return !NeedsLicensor || (Licensor != null); }
        }

        public bool Requested
        {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _requestCount != 0; }
        }

        /// <summary>
        /// The attribute declares null as an invalid value that raises ArgumentNullException; the
        /// setter itself stores the value without checking it.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public string SecretBase
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _secretBase; }
            set { _secretBase = value; }
        }

        [CanBeNull]
        protected ILicensor Licensor { get; private set; }

        /// <summary>
        /// Preconditions: the store is non-null, not already registered according to
        /// ContainsLicenseStore, and no request is outstanding.
        /// </summary>
        public void AddLicenseStore([NotNull] LicenseStore licenseStore)
        {
            ContractUtils.RequiresNotNull(licenseStore, nameof(licenseStore));
            Contract.Requires<ArgumentException>(!ContainsLicenseStore(licenseStore));
            Contract.Requires<InvalidOperationException>(!Requested);
        }

        public void Release()
        {
            // Calling Release without an outstanding request fails this precondition with
            // InvalidOperationException.
            Contract.Requires<InvalidOperationException>(Requested);
        }

        protected void AddBuiltInStore()
        {
            Contract.Requires<InvalidOperationException>(!Requested);
        }

        /// <summary>
        /// Requires a built-in store to be present, otherwise InvalidOperationException.
        /// </summary>
        protected void RemoveBuiltInStore()
        {
            Contract.Requires<InvalidOperationException>(BuiltInStore != null);
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unprepare")]
        protected virtual void Unprepare()
        {
            Contract.Requires<InvalidOperationException>(BuiltInStore != null);
        }
    }
}
