using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Network.Management
{
    /// <summary>
    /// A network client that simulates the network and returns canned values rather than a real information.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class SimulatedNetworkManagementClient : INetworkManagementClient
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SimulatedNetworkManagementClient()
        {
        }

        /// <summary>
        /// Gets a new instance with "empty" data.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static SimulatedNetworkManagementClient Empty
        {
            get { return new SimulatedNetworkManagementClient(); }
        }

        /// <summary>
        /// Gets a new instance with "sample" data.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static SimulatedNetworkManagementClient Sample
        {
            get
            {
                // Each domain gets its own collection from CreateSimulatedServers, so editing one
                // domain's computers leaves the others unchanged.
                return new SimulatedNetworkManagementClient
                       {
                           PrimaryDomainName = "SimulatedDomain1",
                           Domains =
                           {
                               new ServerInfo("SimulatedDomain1"),
                               new ServerInfo("SimulatedDomain2"),
                               new ServerInfo("SimulatedDomain3"),
                               new ServerInfo("SimulatedDomain4"),
                               new ServerInfo("SimulatedDomain5")
                           },
                           ServersDictionary =
                           {
                               ["SimulatedDomain1"] = CreateSimulatedServers(),
                               ["SimulatedDomain2"] = CreateSimulatedServers(),
                               ["SimulatedDomain3"] = CreateSimulatedServers(),
                               ["SimulatedDomain4"] = CreateSimulatedServers(),
                               ["SimulatedDomain5"] = CreateSimulatedServers()
                           }
                       };
            }
        }

        /// <summary>
        /// A collection of domains ("local area network") currently contained within the simulated network.
        /// </summary>
        /// <remarks>
        /// Corresponds to call to <c>ServerEnum</c> with
        /// <preref>serverTypes</preref> value <c>ServerTypes.SV_TYPE_DOMAIN_ENUM</c>.
        /// </remarks>
        [NotNull]
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Collection<ServerInfo> Domains { get; } = new Collection<ServerInfo>();

        /// <summary>
        /// Gets a dictionary containing, for each domain, a collection of computers currently contained within the simulated network.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Dictionary<string, Collection<ServerInfo>> ServersDictionary { get; } = new Dictionary<string, Collection<ServerInfo>>();

        /// <summary>
        /// A name of the domain to which an empty <c>domain</c> parameter of <c>ServerEnum</c> method defaults.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string PrimaryDomainName
        {
            get { return _primaryDomainName; }
            set { _primaryDomainName = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets a list of computers currently contained within the simulated network.
        /// </summary>
        public IEnumerable<ServerInfo> ServerEnum(ServerTypes serverTypes, string domain)
        {
            // Special case
            if (serverTypes == ServerTypes.SV_TYPE_DOMAIN_ENUM)
                return Domains;

            // Null or an empty string selects the primary domain.
            if (string.IsNullOrEmpty(domain))
                domain = PrimaryDomainName;

            // An unknown domain throws rather than returning an empty list. The Empty instance
            // therefore throws for every query except domain enumeration, since its primary name
            // has no entry.
            if (!ServersDictionary.TryGetValue(domain, out var serverInfos))
                throw new NetworkManagementException($"Simulated domain \"{domain}\" not found.").SetErrorId("BriviNex.{4F55CDC3}");

            // Returns the live collection, so a caller that casts and edits it changes the
            // simulated network.
            return serverInfos;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [NotNull]
        [ItemNotNull]
        private static Collection<ServerInfo> CreateSimulatedServers()
        {
            // A new collection each call; the same five computer names appear in every domain, so
            // results across domains contain duplicates.
            return new Collection<ServerInfo>
                   {
                       new ServerInfo("SimulatedComputer1"),
                       new ServerInfo("SimulatedComputer2"),
                       new ServerInfo("SimulatedComputer3"),
                       new ServerInfo("SimulatedComputer4"),
                       new ServerInfo("SimulatedComputer5")
                   };
        }

        /// <summary>
        /// Starts empty, and an empty name has no entry in a fresh dictionary, so enumeration needs
        /// a domain or a configured primary name.
        /// </summary>
        [NotNull]
        private string _primaryDomainName = "";
    }
}
