using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Network.Management
{
    /// <summary>
    /// Represents a client for network administration and management.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class NetworkManagementClient : INetworkManagementClient
    {
        #region Public Instance Methods

        /// <summary>
        /// Gets a list of server information.
        /// </summary>
        /// <param name="serverTypes">Specifies the list of server types, can be combined using "Or".</param>
        /// <param name="domain">The domain, or null for the primary domain.</param>
        public IEnumerable<ServerInfo> ServerEnum(ServerTypes serverTypes, string domain)
        {
            // Cast through long before uint so flag values are reinterpreted bit for bit rather
            // than range-checked.
            return NetworkEnum.GetServerInfos((uint)(long)serverTypes, domain);
        }
        #endregion

        #region Public Static Methods and Properties
        /// <summary>
        /// Returns a shared <c>NetworkManagementClient</c> instance.
        /// </summary>
        [NotNull]
        public static NetworkManagementClient SharedInstance
        {
            // Created on first access; the default Lazy mode is thread-safe, so all threads get
            // the same instance.
            get { return LazySharedInstance.Value; }
        }
        #endregion

        #region Private and Internal Methods

        // ReSharper disable UnusedMember.Local
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
        #endregion

        #region Private Fields

        [NotNull]
        private static readonly Lazy<NetworkManagementClient> LazySharedInstance =
            new Lazy<NetworkManagementClient>();
        #endregion
    }
}
