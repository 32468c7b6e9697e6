using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Provides functionality that is extending the ILicense interface.
    /// </summary>
    /// <remarks>
    /// This is a static class, thus if you have any help functions
    /// that make use of the ILicense object then implement
    /// them here.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class ILicenseExtension
    {
        /// <summary>
        /// Gets a Boolean field value from a license.
        /// </summary>
        /// <param name="license">The license.</param>
        /// <param name="fieldName">The field name.</param>
        /// <param name="defaultValue">The value to return if field not found.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool GetBoolean([NotNull] this ILicense license, [NotNull] string fieldName, bool defaultValue)
        {
            if (license == null) throw new System.ArgumentNullException(nameof(license));
            Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(fieldName),
                "Field name must be neither null nor empty.");

            // A missing field gives the default; a field that is present counts as true for any
            // nonzero DWORD.
            bool result = defaultValue;
            if (license.HasField(fieldName))
            {
                result = license.GetDWordField(fieldName) != 0;
            }
            return result;
        }

        /// <summary>
        /// Determines if license is an 'evaluation'
        /// </summary>
        public static bool IsEvaluation([NotNull] this ILicense license)
        {
            if (license == null) throw new System.ArgumentNullException(nameof(license));

            const string include = "Include";
            // A license without the "Include" field is always treated as evaluation.
            bool isProfessional = license.HasField(include);

            if (!isProfessional)
            {
                return true;
            }
            else
            {
                bool opcDaSubscription1 = license.HasField("Include1");
                bool opcDaSubscription2 = license.HasField("Include3");
                // A license with "Include" counts as evaluation only when "Include1" or "Include3"
                // is also present.
                bool isSubscription = opcDaSubscription1 || opcDaSubscription2;
                return isSubscription;
            }
        }

        /// <summary>
        /// Checks a 'Server Only' license flag.
        /// </summary>
        public static bool RunOnServer([NotNull] this ILicense license)
        {
            if (license == null) throw new System.ArgumentNullException(nameof(license));

            const string serverOnlyField = "ServerOnly";
            // The flag is false when the field is missing.
            return license.GetBoolean(serverOnlyField, false);
        }
    }
}
