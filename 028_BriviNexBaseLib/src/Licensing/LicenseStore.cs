#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

#endregion


namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// The contract class carries the argument checks that every override inherits.
    /// </summary>
    [ContractClass(typeof(LicenseStoreContract))]
    [ComVisible(false)]
    public abstract class LicenseStore
    {
        /// <summary>
        /// Gets the secure flag.
        /// </summary>
        /// <remarks>
        /// <para>
        /// License store is considered "secure" if it was physically secured, e.g. located in a computer with physical
        /// access restrictions, written in at factory, etc. Then, no additional security measures are needed when
        /// obtaining license from it.
        /// </para>
        /// </remarks>
        public abstract bool Secure { get; }

        /// <summary>
        /// Gets license.
        /// </summary>
        /// <param name="licenseId">License ID, e.g. "BriviNex.KitEasyHdaNetServer".</param>
        /// <param name="license">License instance.</param>
        /// <returns>
        /// True if license has been found successfully, false otherwise. This may be regarded simply as an indication
        /// whether the license has been found in the store or not.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters",
            MessageId = "1#")]
        public abstract bool GetLicense([NotNull] string licenseId, [CanBeNull] out ILicense license);

        /// <summary>
        /// Stores a license.
        /// </summary>
        /// <param name="license">License instance.</param>
        /// <returns>
        /// True in case of success, false otherwise. This may be regarded simply as an indication whether the license
        /// is now present in the store or not.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method may attempt to put license into the store only if the license is verified.
        /// We do not let adding license that is not valid.
        /// </para>
        /// <para>
        /// This method may attempt to put into the store license that is not secured. This will normally be the case.
        /// </para>
        /// </remarks>
        public abstract bool PutLicense([NotNull] ILicense license);
    }
}
