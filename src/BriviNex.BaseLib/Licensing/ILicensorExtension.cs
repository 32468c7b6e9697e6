using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Provides functionality that is extending the ILicensor interface.
    /// </summary>
    /// <remarks>
    /// This is a static class, thus if you have any help functions
    /// that make use of the ILicensor object then implement
    /// them here.
    /// </remarks>
    internal static class ILicensorExtension
    {
        /// <summary>
        /// Verifies the license.
        /// </summary>
        /// <param name="licensor">The licensor.</param>
        /// <param name="license">The license.</param>
        /// <returns><c>True</c> if the license is valid, <c>false</c> otherwise.</returns>
        public static bool VerifyLicense([NotNull] this ILicensor licensor, [NotNull] ILicense license)
        {
            if (licensor == null) throw new System.ArgumentNullException(nameof(licensor));
            if (license == null) throw new System.ArgumentNullException(nameof(license));

            byte[] parms;
            // The verification parameters are thrown away; callers get only the result.
            bool result = licensor.VerifyLicense(license, out parms);
            return result;
        }
    }
}
