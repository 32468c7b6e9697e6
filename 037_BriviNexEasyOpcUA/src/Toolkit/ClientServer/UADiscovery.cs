/*
 * Runs OPC UA discovery (finding servers, finding servers on the network, and getting endpoints)
 * over a list of discovery URI strings. Each public method hands its list to
 * Parallelism.Maximum.That with a per-URI worker and a predicate that treats a result without an
 * exception as success. It then unpacks the single UADiscoveryResult it gets back into an out
 * collection and a returned exception. Every worker builds a fresh UADiscoverySession carrying the
 * current ClientEngine and DiscoveryParameters, and passes the engine record's SDK application
 * configuration. GetEndpoints also orders its URIs by scheme preference and expands each one with
 * ClientUtils.BuildDiscoveryUriList into several URIs, which are probed at a second level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Implements discovery for the UA toolkit.
    /// </summary>
    internal class UADiscovery
    {
        /// <summary />
        public UADiscovery()
        {
            // Starting from the defaults, together with the null-rejecting setter, keeps
            // DiscoveryParameters non-null for the whole lifetime of the object.
            _discoveryParameters = UADiscoveryParameters.Default;
        }

        /// <summary />
        private static int DiscoveryUriStringOrderKeySelector([NotNull] string discoveryUriString)
        {
            var scheme = UriUtilities.CanonicalizeScheme(UriUtilities.SafeExtractScheme(discoveryUriString));

            switch (scheme)
            {
                case "opc.tcp": return 100;
                case "http": return 200;
                case "https": return 300;
                // Unknown schemes share int.MaxValue, and because OrderBy is stable they keep
                // their relative input order at the end of the list.
                default: return int.MaxValue;
            }
        }

        /// <summary>
        /// Client engine to use.
        /// </summary>
        [CanBeNull]
        public UAClientEngine ClientEngine { get; set; }

        /// <summary />
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UADiscoveryParameters DiscoveryParameters
        {
            get => _discoveryParameters;
            // Null is rejected here, so the backing field never becomes null after construction.
            set => _discoveryParameters = Check.PassThroughNonNull(value);
        }
        [NotNull]
        private UADiscoveryParameters _discoveryParameters;

        // -----------

        /// <summary />
        [CanBeNull]
        public Exception FindServers(
            [NotNull] IEnumerable<string> discoveryUriStrings,
            UAApplicationTypes applicationTypes, bool flatten,
            [NotNull] UAClientEngineRecord engineRecord,
            [CanBeNull] [ElementsNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Make sure we are not passing an empty list.
            var discoveryUriStringList = discoveryUriStrings.ToList();
            // An empty input returns an empty collection and no exception without creating any
            // discovery session or calling the parallel helper.
            if (discoveryUriStringList.Count == 0)
            {
                discoveryElementCollection = new UADiscoveryElementCollection();
                return null; // no exception
            }

            var parallelDiscovery = DiscoveryParameters.ParallelDiscovery;
            // The timeout handed to the parallel helper depends only on ParallelDiscovery: 0 when
            // it is on, -1 when it is off.
            var millisecondsTimeout = parallelDiscovery ? 0 : -1;

            // Have each of the discovery URIs probed.
            var discoveryResult = Parallelism.Maximum.That
            (
                discoveryUriStringList,
                uriString =>
                {
                    // Each URI gets its own discovery session, so the probes share no session
                    // state; only ClientEngine and DiscoveryParameters are read from this object.
                    var innerResult = DiscoveryFindServers(uriString, applicationTypes, flatten, engineRecord);
                    return innerResult;
                },
                result => result.Exception == null,
                millisecondsTimeout
            );

            // Return the result.
            discoveryElementCollection = discoveryResult.DiscoveryElementCollection;
            // Both the out collection and the returned exception come from the one result object
            // produced by the parallel helper.
            return discoveryResult.Exception;
        }

        /// <summary />
        [CanBeNull]
        public Exception FindServersOnNetwork(
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> serverCapabilityFilter,
            [NotNull] UAClientEngineRecord engineRecord,
            [CanBeNull] [ElementsNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Make sure we are not passing an empty list.
            var discoveryUriStringList = discoveryUriStrings.ToList();
            // The same empty-list shortcut as in FindServers: nothing is probed and an empty
            // collection is returned with no exception.
            if (discoveryUriStringList.Count == 0)
            {
                discoveryElementCollection = new UADiscoveryElementCollection();
                return null; // no exception
            }

            var parallelDiscovery = DiscoveryParameters.ParallelDiscovery;
            // The timeout follows the same rule as in FindServers: 0 with parallel discovery, -1
            // without.
            var millisecondsTimeout = parallelDiscovery ? 0 : -1;

            // Have each of the discovery URIs probed.
            var discoveryResult = Parallelism.Maximum.That
            (
                discoveryUriStringList,
                uriString =>
                {
                    // The capability filter is passed unchanged to every per-URI session.
                    var innerResult = DiscoveryFindServersOnNetwork(uriString, serverCapabilityFilter, engineRecord);
                    return innerResult;
                },
                result => result.Exception == null,
                millisecondsTimeout
            );

            // Return the result.
            discoveryElementCollection = discoveryResult.DiscoveryElementCollection;
            // As in FindServers, the out collection and the exception are read from the single
            // combined result.
            return discoveryResult.Exception;
        }

        /// <summary />
        [CanBeNull]
        public Exception GetEndpoints(
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings,
            bool matchDiscoveryUriSchemes,
            [NotNull] UAClientEngineRecord engineRecord,
            [CanBeNull] [ElementsNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Order the discovery URI strings by their scheme preference.
            var orderedDiscoverUriStringList = discoveryUriStrings
                .OrderBy(DiscoveryUriStringOrderKeySelector)
                .ToList();

            var parallelDiscovery = DiscoveryParameters.ParallelDiscovery;
            // With parallel discovery on, GetEndpoints passes 500 rather than the 0 used by the
            // two find methods; with it off, it passes -1.
            var millisecondsTimeout = parallelDiscovery ? 500 : -1;

            // Have each of the discovery URIs probed.
            var discoveryResult = Parallelism.Maximum.That
            (
                orderedDiscoverUriStringList,
                uriString =>
                {
                    // Every per-URI call receives the full ordered list as well as its own URI, so
                    // the session can match its endpoints against all requested discovery URIs and
                    // not only the one it probes.
                    var innerResult = DiscoveryGetEndpoints(uriString, orderedDiscoverUriStringList,
                        transportProfileUriStrings, matchDiscoveryUriSchemes, engineRecord);
                    return innerResult;
                },
                result => result.Exception == null,
                millisecondsTimeout
            );

            // Return the result.
            discoveryElementCollection = discoveryResult.DiscoveryElementCollection;
            // The caller gets the result the parallel helper settled on across the scheme-ordered
            // URIs.
            return discoveryResult.Exception;
        }

        // -----------

        /// <summary />
        [NotNull]
        private UADiscoveryResult DiscoveryFindServers(
            [NotNull] string discoveryUriString,
            UAApplicationTypes applicationTypes, bool flatten,
            [NotNull] UAClientEngineRecord engineRecord)
        {
            // Create discovery session.
            var session = new UADiscoverySession(discoveryUriString)
            {
                ClientEngine = ClientEngine,
                DiscoveryParameters = DiscoveryParameters
            };

            // Actual discovery operation.
            var exception = session.FindServers(applicationTypes, flatten, engineRecord.SdkApplicationInstance.ApplicationConfiguration, out var discoveryElementCollection);

            // Return result.
            if (exception != null)
            {
                // On failure the collection is explicitly null, so callers see either a collection
                // or an exception in a result from this method.
                return new UADiscoveryResult
                {
                    DiscoveryElementCollection = null,
                    Exception = exception
                };
            }
            else // no error
            {
                // On success the exception is null; the collection setter accepts it only if it is
                // null or all of its elements are non-null.
                return new UADiscoveryResult
                {
                    DiscoveryElementCollection = discoveryElementCollection,
                    Exception = null
                };
            }
        }

        /// <summary />
        [NotNull]
        private UADiscoveryResult DiscoveryFindServersOnNetwork(
            [NotNull] string discoveryUriString,
            [NotNull] IEnumerable<string> serverCapabilityFilter,
            [NotNull] UAClientEngineRecord engineRecord)
        {
            // Create discovery session.
            var session = new UADiscoverySession(discoveryUriString)
            {
                ClientEngine = ClientEngine,
                DiscoveryParameters = DiscoveryParameters
            };

            // Actual discovery operation.
            var exception = session.FindServersOnNetwork(serverCapabilityFilter, engineRecord.SdkApplicationInstance.ApplicationConfiguration, out var discoveryElementCollection);

            // Return result.
            if (exception != null)
            {
                return new UADiscoveryResult
                {
                    DiscoveryElementCollection = null,
                    Exception = exception
                };
            }
            else // no error
            {
                return new UADiscoveryResult
                {
                    DiscoveryElementCollection = discoveryElementCollection,
                    Exception = null
                };
            }
        }

        /// <summary />
        [NotNull]
        private UADiscoveryResult DiscoveryGetEndpoints(
            [NotNull] string discoveryUriString,
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings,
            bool matchDiscoveryUriSchemes,
            [NotNull] UAClientEngineRecord engineRecord)
        {
            // Preprocess - and split - the URL; this needs to be done for all cases.
            var exception = ClientUtils.BuildDiscoveryUriList(ref discoveryUriString,
                out var discoveryUris);
            // BuildDiscoveryUriList may rewrite discoveryUriString through the ref parameter and
            // splits it into one or more URIs. A failure here ends the probe for this input before
            // any session is created.
            if (exception != null)
            {
                // Only the exception is set, so the collection keeps its default of null.
                return new UADiscoveryResult
                {
                    Exception = exception
                };
            }

            // Have each of the discovery URIs probed.
            UADiscoveryResult response = Parallelism.Maximum.That
            (
                discoveryUris,
                discoveryUri =>
                    InternalDiscoveryGetEndpoints(discoveryUri.OriginalString, discoveryUriStrings,
                        transportProfileUriStrings,
                        matchDiscoveryUriSchemes, engineRecord),
                result => result.Exception == null,
                500
            );

            // The second-level probe over the split URIs always passes a fixed 500 to the parallel
            // helper, regardless of ParallelDiscovery. Its combined result is returned to the
            // outer GetEndpoints probe unchanged.
            return response;
        }

        /// <summary />
        [NotNull]
        private UADiscoveryResult InternalDiscoveryGetEndpoints(
            [NotNull] string discoveryUriString,
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings,
            bool matchDiscoveryUriSchemes,
            [NotNull] UAClientEngineRecord engineRecord)
        {
            // Create discovery session.
            var session = new UADiscoverySession(discoveryUriString)
            {
                ClientEngine = ClientEngine,
                DiscoveryParameters = DiscoveryParameters
            };

            // Actual discovery operation.
            var exception = session.GetEndpoints(
                discoveryUriStrings, transportProfileUriStrings, matchDiscoveryUriSchemes,
                engineRecord.SdkApplicationInstance.ApplicationConfiguration,
                out var discoveryElementCollection
            );

            // Return result.
            if (exception != null)
            {
                // A failed endpoint query yields a null collection alongside the exception, the
                // same shape as the other workers.
                return new UADiscoveryResult
                {
                    DiscoveryElementCollection = null,
                    Exception = exception
                };
            }
            else // no error
            {
                // A successful query yields the session's collection with a null exception, which
                // satisfies the success predicate used by both probing levels.
                return new UADiscoveryResult
                {
                    DiscoveryElementCollection = discoveryElementCollection,
                    Exception = null
                };
            }
        }

        // -----------

        /// <summary />
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // -----------

        private class UADiscoveryResult
        {
            /// <summary />
            [CanBeNull]
            public Exception Exception { get; set; }

            /// <summary />
            [CanBeNull]
            [ElementsNotNull]
            public UADiscoveryElementCollection DiscoveryElementCollection
            {
                get => _discoveryElementCollection;
                // Null is allowed, but a non-null collection must contain no null elements;
                // Check.PassThroughNullOrAllNonNull enforces this on every assignment.
                set => _discoveryElementCollection = Check.PassThroughNullOrAllNonNull(value);
            }
            /// <summary>
            /// This backing field is written only through the checked setter above.
            /// </summary>
            [CanBeNull]
            [ElementsNotNull]
            private UADiscoveryElementCollection _discoveryElementCollection;
        } // UADiscoveryResult
    } // UADiscovery
} // BriviNex.EasyOpc.UA.Toolkit.ClientServer
