/*
 * Simulates network enumeration in memory, answering ServerEnum from a collection of domain
 * entries and a dictionary that maps domain names to server collections. A request for the
 * domain-enumeration type returns the domain collection itself. Any other type returns the whole
 * server collection of the named domain, or of PrimaryDomainName when no domain is given, and the
 * type mask is not used as a filter. Empty and Sample build a new instance on every read; Sample
 * fills five domains, each with its own collection of five computers. The contract invariant
 * requires all three properties to stay non-null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Framework;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    ///   A simulated version of a <see cref="INetworkManagementClient" />.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class SimulatedNetworkManagementClient : INetworkManagementClient
    {
        /// <summary>
        ///   The simulated domains.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Collection<ServerInfo> Domains { get; private set; }

        /// <summary>
        ///   The name of the simulated primary domain.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string PrimaryDomainName { get; set; }

        /// <summary>
        ///   The simulated servers dictionary, where the dictionary keys are domain names and the values are collections
        ///   of <see cref="ServerInfo" />.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public Dictionary<string, Collection<ServerInfo>> ServersDictionary { get; private set; }

        /// <summary>
        ///   Enumerates the servers of a given type.
        ///   See https://msdn.microsoft.com/en-us/library/cc247354.aspx
        /// </summary>
        /// <param name="serverTypes">The server types.</param>
        /// <param name="domain">The domain. Either your computer is a member of a domain, or its default workgroup name is used.</param>
        public IEnumerable<ServerInfo> ServerEnum(ServerTypes serverTypes, string domain)
        {
            Contract.Ensures(Contract.Result<IEnumerable<ServerInfo>>() != null);

            // Only this exact enum value takes the domain branch; a mask that combines it with
            // other flags falls through to the per-domain lookup below.
            if (serverTypes == ServerTypes.SV_TYPE_DOMAIN_ENUM)
            {
                return Domains;
            }

            // With the sample data, a null domain becomes SimulatedDomain1 and yields that
            // domain's five computers.
            if (domain == null)
            {
                domain = PrimaryDomainName;
            }

            Collection<ServerInfo> servers;
            // An unknown name, such as a domain missing from the dictionary, throws instead of
            // returning an empty sequence, so callers enumerating domains must keep Domains and
            // ServersDictionary keys in step.
            if (!ServersDictionary.TryGetValue(domain, out servers))
            {
                throw new NetworkManagementException(String.Format(CultureInfo.CurrentCulture, "Simulated domain \"{0}\" not found.", domain));
            }

            Contract.Assert(servers != null);
            IEnumerable<ServerInfo> result = servers;
            return result;
        }

        /// <summary>
        ///   Gets an empty instance.
        /// </summary>
        /// <value>
        ///   An empty instance.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static SimulatedNetworkManagementClient Empty
        {
            get
            {
                Contract.Ensures(Contract.Result<SimulatedNetworkManagementClient>() != null);

                // Each read creates a new object, so changes made to one result never reach
                // another.
                SimulatedNetworkManagementClient result = new SimulatedNetworkManagementClient();
                return result;
            }
        }

        /// <summary>
        ///   Gets a sample instance.
        /// </summary>
        /// <value>
        ///   A sample instance.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static SimulatedNetworkManagementClient Sample
        {
            get
            {
                Contract.Ensures(Contract.Result<SimulatedNetworkManagementClient>() != null);

                // The nested initializers call Add on the collections the new object already holds
                // rather than assigning new ones. Each domain key gets a separate call to
                // CreateSimulatedServers.
                SimulatedNetworkManagementClient result = new SimulatedNetworkManagementClient
                    {
                        PrimaryDomainName = @"SimulatedDomain1",
                        Domains =
                        {
                            new ServerInfo("SimulatedDomain1"), 
                            new ServerInfo("SimulatedDomain2"), 
                            new ServerInfo("SimulatedDomain3"), 
                            new ServerInfo("SimulatedDomain4"), 
                            new ServerInfo("SimulatedDomain5"), 
                        },
                        ServersDictionary =
                        {
                            ["SimulatedDomain1"] = CreateSimulatedServers(),
                            ["SimulatedDomain2"] = CreateSimulatedServers(),
                            ["SimulatedDomain3"] = CreateSimulatedServers(),
                            ["SimulatedDomain4"] = CreateSimulatedServers(),
                            ["SimulatedDomain5"] = CreateSimulatedServers(),
                        },
                    };
                return result;
            }
        }

        /// <summary>
        /// Builds a new collection on every call, so changing the servers of one sample domain
        /// leaves the other domains unchanged.
        /// </summary>
        [NotNull]
        private static Collection<ServerInfo> CreateSimulatedServers()
        {
            Contract.Ensures(Contract.Result<Collection<ServerInfo>>() != null);

            Collection<ServerInfo> result = new Collection<ServerInfo>
                {
                    new ServerInfo("SimulatedComputer1"), 
                    new ServerInfo("SimulatedComputer2"), 
                    new ServerInfo("SimulatedComputer3"), 
                    new ServerInfo("SimulatedComputer4"), 
                    new ServerInfo("SimulatedComputer5"), 
                };
            return result;
        }

        /// <summary>
        /// PrimaryDomainName has a public setter, so assigning null to it would break the second
        /// invariant.
        /// </summary>
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(Domains != null);
            Contract.Invariant(PrimaryDomainName != null);
            Contract.Invariant(ServersDictionary != null);
        }
    }
}
