/*
 * Holds the settings for searching for servers through a discovery endpoint: an optional client
 * engine, and discovery parameters that start as UADiscoveryParameters.Default. Each of the two
 * private search helpers takes a discovery URI string, checks its arguments, and requires
 * ClientEngine to be set. Both return a private result type with room for an exception and for a
 * collection of application elements. An object invariant keeps DiscoveryParameters non-null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    internal class UADiscovery
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADiscovery()
        {
            // Starting from the shared default makes the invariant hold from the moment of
            // construction.
            DiscoveryParameters = UADiscoveryParameters.Default;
        }

        #region // Public properties

        /// <summary>
        /// Configurable object that corresponds to the <see cref="UAClientEngine"/> class, for behavior configuration.
        /// </summary>

        [CanBeNull]
        public UAClientEngine ClientEngine
        {
            // Null until assigned. Both search helpers require it as object state and report the
            // Resource1 message when it is missing.
            get; set;
        }

        /// <summary>
        /// Parameters to the local discovery server (UA Local Discovery Server, LDS).
        /// Cannot be <see langword="null"/>, but you can use the <see cref="UADiscoveryParameters.Default"/> instance.
        /// </summary>

        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public UADiscoveryParameters DiscoveryParameters
        {
            get; set;
        }

        #endregion

        #region // Implementation

        /// <summary>
        /// The internal implementation of the search for servers.
        /// </summary>

        [NotNull]
        private UADiscoveryResult DiscoveryFindServers(
            [NotNull] string discoveryUriString,
            UAApplicationTypes applicationTypes)
        {
            ContractUtils.RequiresNotNull(discoveryUriString, @"discoveryUriString");
            // ClientEngine is object state rather than an argument, so it is checked with the
            // state form of the contract helper.
            ContractUtils.RequiresNotNullState(this.ClientEngine, Resource1.UADiscoverySession_FindServers_ClientEngine_Null);
            ContractUtils.EnsuresNotNullResult<UADiscoveryResult>();

            UADiscoveryResult result = default(UADiscoveryResult);

            return result;
        }

        /// <summary>
        /// The internal implementation of the search for servers on network.
        /// </summary>

        [NotNull]
        private UADiscoveryResult DiscoveryFindServersOnNetwork(
            [NotNull] string discoveryUriString, [NotNull] IEnumerable<string> serverCapabilityFilter)
        {
            ContractUtils.RequiresNotNull(discoveryUriString, @"discoveryUriString");
            // Only null is rejected, so an empty filter passes this check.
            ContractUtils.RequiresNotNull(serverCapabilityFilter, @"serverCapabilityFilter");
            ContractUtils.RequiresNotNullState(this.ClientEngine, Resource1.UADiscoverySession_FindServers_ClientEngine_Null);
            ContractUtils.EnsuresNotNullResult<UADiscoveryResult>();

            UADiscoveryResult result = default(UADiscoveryResult);

            return result;
        }

        #endregion

        #region Nested type: UADiscoveryResult

        /// <summary>
        /// Result holder used by both search helpers. Both of its properties are settable and may
        /// be null.
        /// </summary>
        private class UADiscoveryResult
        {
            #region // Public properties

            [CanBeNull]
            public System.Exception Exception
            {
                get; set;
            }

            [CanBeNull]
            public UAApplicationElementCollection ApplicationElementCollection
            {
                get; set;
            }

            #endregion
        }

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Matches the InvalidValue attribute on DiscoveryParameters, which lists null as
            // invalid with ArgumentNullException.
            System.Diagnostics.Contracts.Contract.Invariant(
                this.DiscoveryParameters != null);
        }
    }
}
