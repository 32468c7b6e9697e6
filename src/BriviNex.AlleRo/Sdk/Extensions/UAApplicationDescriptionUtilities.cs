/*
 * Converts an OPC UA SDK ApplicationDescription into the library's UAApplicationDescription. The
 * single method maps the SDK application type through a utility and copies the discovery URLs and
 * text fields. It replaces any null string, or null discovery URL entry, with an empty string,
 * then passes the values to the constructor. The argument is checked for null before each property
 * it reads.
 */
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Utilities for UAApplicationDescription.
    /// </summary>
    internal static class UAApplicationDescriptionUtilities
    {
        /// <summary>
        /// Creates a new UAApplicationDescription object as a copy of the specified SDK application description object.
        /// </summary>
        /// <param name="sdkApplicationDescription">Existing SDK ApplicationDescription object.</param>
        [NotNull]
        public static UAApplicationDescription CreateFrom([NotNull] ApplicationDescription sdkApplicationDescription)
        {
            // Application type
            var applicationType = BriviNex.EasyOpc.UA.Sdk.Utilities.UAApplicationTypesUtilities2.FromSdkApplicationType(
                Check.PassThroughNonNull(sdkApplicationDescription, nameof(sdkApplicationDescription)).ApplicationType);

            // Discovery URLs
            var sdkDiscoveryUrlList = Check.PassThroughNonNull(sdkApplicationDescription, nameof(sdkApplicationDescription)).DiscoveryUrls;
            // A null list becomes an empty StringCollection, while a list of two entries whose
            // second is null stays two entries with the second empty. Select is lazy, so the
            // mapping runs only when the result is enumerated.
            var discoveryUrls =
                sdkDiscoveryUrlList?.Select(s => s ?? string.Empty) ??
                new StringCollection();

            // Other properties
            var applicationName = Check.PassThroughNonNull(sdkApplicationDescription, nameof(sdkApplicationDescription)).ApplicationName?.Text ?? string.Empty;
            // Each URI falls back to an empty string when the SDK leaves it null.
            var productUri = Check.PassThroughNonNull(sdkApplicationDescription, nameof(sdkApplicationDescription)).ProductUri ?? string.Empty;
            var applicationUri = Check.PassThroughNonNull(sdkApplicationDescription, nameof(sdkApplicationDescription)).ApplicationUri ?? string.Empty;
            var discoveryProfileUri = Check.PassThroughNonNull(sdkApplicationDescription, nameof(sdkApplicationDescription)).DiscoveryProfileUri ?? string.Empty;
            var gatewayServerUri = Check.PassThroughNonNull(sdkApplicationDescription, nameof(sdkApplicationDescription)).GatewayServerUri ?? string.Empty;

            // The last five arguments are all strings, so swapping their order would still compile
            // but fill the wrong properties.
            return new UAApplicationDescription(
                applicationType,
                discoveryUrls,
                applicationName,
                productUri,
                applicationUri,
                discoveryProfileUri,
                gatewayServerUri);
        }
    }
}
