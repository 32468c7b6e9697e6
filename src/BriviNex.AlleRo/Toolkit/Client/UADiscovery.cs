using System;
using System.Collections.Generic;
using Opc.Ua;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Utilities;
using Check = BriviNex.BaseLib.Diagnostics.Check;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// <c>Resource Private Class</c>
    /// Handling UA discovery sessions
    /// </summary>
    internal class UADiscovery
    {
        // -------------------------------------------
        // Construction and Destruction
        // -------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public UADiscovery()
        {
            _discoveryParameters = UADiscoveryParameters.Default;
        }

        #region Private Nested UADiscoveryResult class

        /// <summary>
        /// Tuple-like class to serve as a result of a discovery call.
        /// (Both elements may not be null at the same time, that is why we cannot use value tuple directly).
        /// </summary>
        private class UADiscoveryResult
        {
            /// <summary>
            /// At most one of the two members is expected to be set: a collection on success, or an
            /// exception on failure.
            /// </summary>
            [ItemNotNull, CanBeNull]
            private readonly UADiscoveryElementCollection _discoveryElementCollection;

            [CanBeNull]
            public Exception Exception { get; init; }

            [ItemNotNull, CanBeNull]
            public UADiscoveryElementCollection DiscoveryElementCollection
            {
                get => _discoveryElementCollection;
                // A null collection is accepted, but a collection holding any null element is
                // rejected on initialization.
                init => _discoveryElementCollection = Check.PassThroughNullOrAllNonNull(value, nameof(value));
            }
        }

        #endregion

        #region Private class methods

        /// <summary>
        /// Ordering key for discovery addresses: opc.tcp gives 100, http 200, https 300, and any
        /// other scheme int.MaxValue. OrderBy is stable, so addresses with equal keys keep their
        /// input order.
        /// </summary>
        private static int DiscoveryUriStringOrderKeySelector([NotNull] string discoveryUriString)
        {
            // The scheme is canonicalized before matching so that the switch labels can stay lower
            // case.
            string scheme = UriUtilities.CanonicalizeScheme(UriUtilities.SafeExtractScheme(discoveryUriString));
            return scheme switch
            {
                "opc.tcp" => 100,
                "http" => 200,
                "https" => 300,
                _ => int.MaxValue
            };
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The <see cref="UAClientEngine"/> instance to use.
        /// </summary>
        [CanBeNull]
        public UAClientEngine ClientEngine { get; set; }

        /// <summary>
        /// Discovery process parameters.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UADiscoveryParameters DiscoveryParameters
        {
            get => _discoveryParameters;
            // Null is rejected here, so the getter never returns null; the constructor starts from
            // UADiscoveryParameters.Default for the same reason.
            set => _discoveryParameters = Check.PassThroughNonNull(value, nameof(value));
        }

        #endregion

        #region Client methods

        /// <summary>
        /// Calls the UA discovery service witch specified UrlStrings and optional parameters,
        /// and returns the result as InfoCollection.
        /// </summary>
        /// <param name="discoveryUriStrings">
        /// Discovery UrlStrings to call.
        /// </param>
        /// <param name="applicationTypes">
        /// Collection of application types to filter servers to.
        /// Empty collection means no filter.
        /// </param>
        /// <param name="flatten">
        /// Indicates whether flat or structured result is desired.
        /// In structured result (default), different servers from different discovery servers are put
        /// to separate branches. In flat result, all servers are put in a single list.
        /// </param>
        /// <param name="engineRecord">
        /// Client server engine record instance.
        /// </param>
        /// <param name="discoveryElementCollection">
        /// Discovery element collection, or null if error.
        /// </param>
        /// <returns>
        /// Error description, or null if success.
        /// </returns>
        [CanBeNull]
        public Exception FindServers(
            [NotNull] IEnumerable<string> discoveryUriStrings,
            UAApplicationTypes applicationTypes,
            bool flatten,
            [NotNull] UAClientServerEngineRecord engineRecord,
            [ItemNotNull, CanBeNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            List<string> list = discoveryUriStrings.ToList();
            // An empty input returns an empty collection and no error, so callers never receive a
            // null collection unless an error occurred.
            if (list.Count == 0)
            {
                discoveryElementCollection = new UADiscoveryElementCollection();
                return null;
            }

            // Zero and -1 are passed through to Parallelism.Maximum unchanged; their meaning is
            // defined there, and the endpoint variant uses 500 instead of 0 for the parallel case.
            int maxDegreeOfParallelism = DiscoveryParameters.ParallelDiscovery ? 0 : -1;
            // Each address yields its own result, and the predicate separates results without an
            // exception from those with one; the single returned result supplies both out values.
            UADiscoveryResult result = Parallelism.Maximum
                .That(list, uriString => DiscoveryFindServers(uriString, applicationTypes, flatten, engineRecord),
                    result => result.Exception == null, maxDegreeOfParallelism);

            discoveryElementCollection = result.DiscoveryElementCollection;
            return result.Exception;
        }

        /// <summary>
        /// Calls the UA discovery service witch specified UrlStrings and optional parameters,
        /// and returns the result as InfoCollection.
        /// </summary>
        /// <param name="discoveryUriStrings">
        /// Discovery UrlStrings to call.
        /// </param>
        /// <param name="serverCapabilityFilter">
        /// List of server capabilities.
        /// Empty list means no capabilities required.
        /// </param>
        /// <param name="engineRecord">
        /// Client server engine record instance.
        /// </param>
        /// <param name="discoveryElementCollection">
        /// Discovery element collection, or null if error.
        /// </param>
        /// <returns>
        /// Error description, or null if success.
        /// </returns>
        [CanBeNull]
        public Exception FindServersOnNetwork(
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> serverCapabilityFilter,
            [NotNull] UAClientServerEngineRecord engineRecord,
            [ItemNotNull, CanBeNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            List<string> list = discoveryUriStrings.ToList();
            if (list.Count == 0)
            {
                discoveryElementCollection = new UADiscoveryElementCollection();
                return null;
            }

            // Same degree choice as in FindServers, so both server searches honour
            // ParallelDiscovery in the same way.
            int maxDegreeOfParallelism = DiscoveryParameters.ParallelDiscovery ? 0 : -1;
            UADiscoveryResult result = Parallelism.Maximum
                .That(list, uriString => DiscoveryFindServersOnNetwork(uriString, serverCapabilityFilter, engineRecord),
                    result => result.Exception == null, maxDegreeOfParallelism);

            discoveryElementCollection = result.DiscoveryElementCollection;
            return result.Exception;
        }

        /// <summary>
        /// Calls the UA discovery service witch specified UrlStrings and optional parameters,
        /// and returns the result as InfoCollection.
        /// </summary>
        /// <param name="discoveryUriStrings">
        /// Discovery UrlStrings to call.
        /// </param>
        /// <param name="transportProfileUriStrings">
        /// Collection of transport profile URIs to filter endpoints to.
        /// </param>
        /// <param name="matchDiscoveryUriSchemes">
        /// <c>true</c> = we want endpoints' UA URL schemes to match discovery URL schemes.
        /// </param>
        /// <param name="engineRecord">
        /// Client server engine record instance.
        /// </param>
        /// <param name="discoveryElementCollection">
        /// Discovery element collection, or null if error.
        /// </param>
        /// <returns>
        /// Error description, or null if success.
        /// </returns>
        [CanBeNull]
        public Exception GetEndpoints(
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings,
            bool matchDiscoveryUriSchemes,
            [NotNull] UAClientServerEngineRecord engineRecord,
            [ItemNotNull, CanBeNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Sorting puts opc.tcp addresses first, then http, then https, and unknown schemes
            // last; the same ordered list is also passed to every session as the full set of
            // discovery addresses.
            IList<string> orderedDiscoverUriStringList = discoveryUriStrings.OrderBy(DiscoveryUriStringOrderKeySelector).ToList();
            // Here the parallel case passes 500 rather than the 0 used by the server searches.
            int maxDegreeOfParallelism = DiscoveryParameters.ParallelDiscovery ? 500 : -1;
            UADiscoveryResult result = Parallelism.Maximum
                .That(orderedDiscoverUriStringList, uriString => DiscoveryGetEndpoints(uriString, orderedDiscoverUriStringList, transportProfileUriStrings, matchDiscoveryUriSchemes, engineRecord),
                    result => result.Exception == null, maxDegreeOfParallelism);

            discoveryElementCollection = result.DiscoveryElementCollection;
            return result.Exception;
        }

        #endregion

        #region Private methods

        [NotNull]
        private UADiscoveryResult DiscoveryFindServers(
            [NotNull] string discoveryUriString,
            UAApplicationTypes applicationTypes,
            bool flatten,
            [NotNull] UAClientServerEngineRecord engineRecord)
        {
            // A new session is built per address, copying the current engine and parameters, so
            // parallel calls share no session object.
            var sdkDiscoverySession = new UADiscoverySession(discoveryUriString)
            {
                ClientEngine = ClientEngine,
                DiscoveryParameters = DiscoveryParameters,
            };
            Exception exception = sdkDiscoverySession.FindServers(applicationTypes, flatten, engineRecord.SdkApplicationInstance.ApplicationConfiguration,
                out UADiscoveryElementCollection discoveryElementCollection);

            // The collection is dropped whenever an exception is present, so a result never
            // carries both.
            if (exception != null)
            {
                return new UADiscoveryResult()
                {
                    DiscoveryElementCollection = null,
                    Exception = exception,
                };
            }
            else
            {
                return new UADiscoveryResult()
                {
                    DiscoveryElementCollection = discoveryElementCollection,
                    Exception = null,
                };
            }
        }

        [NotNull]
        private UADiscoveryResult DiscoveryFindServersOnNetwork(
            [NotNull] string discoveryUriString,
            [NotNull] IEnumerable<string> serverCapabilityFilter,
            [NotNull] UAClientServerEngineRecord engineRecord)
        {
            var sdkDiscoverySession = new UADiscoverySession(discoveryUriString)
            {
                ClientEngine = ClientEngine,
                DiscoveryParameters = DiscoveryParameters,
            };
            Exception exception = sdkDiscoverySession.FindServersOnNetwork(serverCapabilityFilter, engineRecord.SdkApplicationInstance.ApplicationConfiguration,
                out UADiscoveryElementCollection discoveryElementCollection);

            if (exception != null)
            {
                return new UADiscoveryResult()
                {
                    DiscoveryElementCollection = null,
                    Exception = exception,
                };
            }
            else
            {
                return new UADiscoveryResult()
                {
                    DiscoveryElementCollection = discoveryElementCollection,
                    Exception = null,
                };
            }
        }

        [NotNull]
        private UADiscoveryResult DiscoveryGetEndpoints(
            [NotNull] string discoveryUriString,
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings,
            bool matchDiscoveryUriSchemes,
            [NotNull] UAClientServerEngineRecord engineRecord)
        {
            // The single address may be rewritten in place and expanded into several URIs; if this
            // fails, the error is returned before any session is opened.
            Exception exception = ClientUtils.BuildDiscoveryUriList(ref discoveryUriString, out IReadOnlyList<Uri> readOnlyDiscoveryUrlList);
            if (exception != null) return new UADiscoveryResult() { Exception = exception, };

            // Each expanded URI is queried with a fixed degree of 500, independent of
            // ParallelDiscovery, so there is a second level of parallelism beneath the caller's.
            UADiscoveryResult result = Parallelism.Maximum
                .That(readOnlyDiscoveryUrlList, discoveryUri => InternalDiscoveryGetEndpoints(discoveryUri.OriginalString, discoveryUriStrings, transportProfileUriStrings, matchDiscoveryUriSchemes, engineRecord),
                    result => result.Exception == null, 500);

            return result;
        }

        [NotNull]
        private UADiscoveryResult InternalDiscoveryGetEndpoints(
            [NotNull] string discoveryUriString,
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings,
            bool matchDiscoveryUriSchemes,
            [NotNull] UAClientServerEngineRecord engineRecord)
        {
            // The session is keyed by one expanded URI, while the whole ordered list is passed on
            // for scheme matching.
            var sdkDiscoverySession = new UADiscoverySession(discoveryUriString)
            {
                ClientEngine = ClientEngine,
                DiscoveryParameters = DiscoveryParameters,
            };
            Exception exception = sdkDiscoverySession.GetEndpoints(discoveryUriStrings, transportProfileUriStrings, matchDiscoveryUriSchemes, engineRecord.SdkApplicationInstance.ApplicationConfiguration,
                out UADiscoveryElementCollection discoveryElementCollection);

            if (exception != null)
            {
                return new UADiscoveryResult()
                {
                    DiscoveryElementCollection = null,
                    Exception = exception,
                };
            }
            else
            {
                return new UADiscoveryResult()
                {
                    DiscoveryElementCollection = discoveryElementCollection,
                    Exception = null,
                };
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private data

        [NotNull]
        private UADiscoveryParameters _discoveryParameters;

        #endregion
    }
}
