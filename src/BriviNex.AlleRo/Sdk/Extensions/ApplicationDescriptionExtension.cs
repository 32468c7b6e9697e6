using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// <see cref="ApplicationDescription"/> extension methods.
    /// </summary>
    internal static class ApplicationDescriptionExtension
    {
        /// <summary>
        /// Determines whether the specified description is completely empty.
        /// </summary>
        /// <param name="applicationDescription">The description.</param>
        /// <returns>True if the specified description is empty, false otherwise.</returns>
        public static bool IsEmpty([NotNull] this ApplicationDescription applicationDescription)
        {
            // A freshly constructed description supplies the default for each compared member, so
            // the result is true only when all five compared members still hold their defaults.
            return applicationDescription.MembersMatch(new ApplicationDescription());
        }

        /// <summary>
        /// Determines whether all the elements of the specified object match the same-named elements of the second object.
        /// </summary>
        /// <param name="applicationDescription">The object.</param>
        /// <param name="other">The other object.</param>
        /// <returns>True if all same-named elements match, false otherwise.</returns>
        public static bool MembersMatch([NotNull] this ApplicationDescription applicationDescription, [NotNull] ApplicationDescription other)
        {
            // Only these five members are compared; any other member of the description is
            // ignored. Application names go through LocalizedTextUtilities.Match rather than ==,
            // while the URIs use ordinal string equality, so differing case in a URI counts as a
            // mismatch.
            return
                applicationDescription.ApplicationUri == other.ApplicationUri &&
                    applicationDescription.ProductUri == other.ProductUri &&
                    LocalizedTextUtilities.Match(applicationDescription.ApplicationName, other.ApplicationName) &&
                    applicationDescription.ApplicationType == other.ApplicationType &&
                    applicationDescription.GatewayServerUri == other.GatewayServerUri;
        }
    }
}
