using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Testing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// License Store abstract base class.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    public abstract class LicenseStore: Object2
    {
        // Specifies whether this license store is considered secure from tampering.
        public abstract bool Secure { get; }

        // Gets a license from this store.
        public abstract bool GetLicense([NotNull] string licenseId, [CanBeNull] out ILicense? license);

        // Puts the specified license into this store.
        public abstract bool PutLicense([NotNull] ILicense license);

        /// <summary>
        /// Creates a new instance of the <see cref="ILicense"/>.
        /// </summary>
        [NotNull]
        public virtual ILicense CreateLicense()
        {
            return new License();
        }

        /// <summary>
        /// Returns a list of license IDs contained in this license store.
        /// </summary>
        public virtual void QueryLicenseIDs([NotNull, ItemNotNull] HashSet<string> licenseIDs)
        {
            Always.RequiresAllNotNull(licenseIDs, nameof(licenseIDs));
        }
    }
}
