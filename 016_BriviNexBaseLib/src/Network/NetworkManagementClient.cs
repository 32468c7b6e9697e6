using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Framework;
using BriviNex.BaseLib.Patterns.Singleton;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    ///   A Client class that implements the <see cref="INetworkManagementClient" /> interface.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class NetworkManagementClient: INetworkManagementClient
    {
        /// <summary>
        ///   Gets the shared instance of the class.
        /// </summary>
        /// <value>
        ///   The shared instance of the class.
        /// </value>
        [NotNull]
        public static NetworkManagementClient SharedInstance
        {
            // Lazy creates the instance on first access and by default is thread-safe, so all
            // callers share one instance.
            get
            {
                Contract.Ensures(Contract.Result<NetworkManagementClient>() != null);

                NetworkManagementClient lazySharedInstance = LazySharedInstance.Value;
                // Lazy over the default constructor never yields null, but the static checker
                // cannot see that.
                Contract.Assume(lazySharedInstance != null);
                NetworkManagementClient result = lazySharedInstance;
                return result;
            }
        }

        /// <summary>
        ///   Enumerates the servers of a given type.
        ///   See https://msdn.microsoft.com/en-us/library/cc247354.aspx
        /// </summary>
        /// <param name="serverTypes">The server types.</param>
        /// <param name="domain">The domain. Either your computer is a member of a domain, or its default workgroup name is used.</param>
        public IEnumerable<ServerInfo> ServerEnum(ServerTypes serverTypes, string domain)
        {
            Contract.Ensures(Contract.Result<IEnumerable<ServerInfo>>() != null);

            // The flags pass through as a bit mask, and a null domain goes on to the native call
            // unchanged.
            IEnumerable<ServerInfo> result = NetworkEnum.GetServerInfos((uint) serverTypes, domain);
            return result;
        }

        /// <summary>
        /// The default Lazy constructor builds the instance with the public parameterless
        /// constructor.
        /// </summary>
        [NotNull]
        private static readonly Lazy<NetworkManagementClient> LazySharedInstance = new Lazy<NetworkManagementClient>();

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(LazySharedInstance != null);
        }
    }
}
