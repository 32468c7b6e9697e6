using System;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// An OPC .NET API server object as the server cache and the server links use it.
    /// </summary>
    /// <typeparam name="TNetApiOpcServer">The server object type itself.</typeparam>
    internal interface INetApiOpcServerForLink<TNetApiOpcServer> : IDisposable
        where TNetApiOpcServer : INetApiOpcServerForLink<TNetApiOpcServer>
    {
        /// <summary>
        /// The key the server is cached under.
        /// </summary>
        [NotNull]
        NetApiOpcServerKey ServerKey { get; }

        /// <summary>
        /// The technology the server is reached with.
        /// </summary>
        OpcTechnologies Technology { get; }

        /// <summary>
        /// Whether the server object can be destroyed (no links left, and, unless only links are tested, connecting
        /// is not disabled).
        /// </summary>
        bool CanBeDestroyed(bool testOnlyLinks);

        /// <summary>
        /// Connects to the server if not connected yet.
        /// </summary>
        void Connect([CanBeNull] out Exception exception);

        /// <summary>
        /// Creates a new link to the server.
        /// </summary>
        [NotNull]
        NetApiOpcServerLink<TNetApiOpcServer> CreateServerLink([NotNull] Func<int> getServerDetach,
            [CanBeNull] Action<object, NetApiOpcServerStatusEventArgs> serverStatusChanged);

        /// <summary>
        /// Called by a link when it is disposed.
        /// </summary>
        void ServerLinkDisposed([NotNull] NetApiOpcServerLink<TNetApiOpcServer> link, int serverDetach);
    }
}
