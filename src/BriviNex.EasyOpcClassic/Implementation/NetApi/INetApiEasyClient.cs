using System;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// What the OPC .NET API layer (server cache, server objects, subscriptions) needs from the leaf client that
    /// owns it.
    /// </summary>
    internal interface INetApiEasyClient
    {
        /// <summary>
        /// The client name used in error messages.
        /// </summary>
        [NotNull]
        string Name { get; }

        /// <summary>
        /// The OPC technologies the client can work with.
        /// </summary>
        OpcTechnologies SupportedTechnologies { get; }

        /// <summary>
        /// The parameters used when connecting to servers.
        /// </summary>
        [NotNull]
        EasyClientConnectDataParameters EasyClientConnectDataParameters { get; }

        /// <summary>
        /// Identifies the isolated client; <see cref="Guid.Empty"/> when the client shares servers with others.
        /// </summary>
        Guid IsolatedGuid { get; }

        /// <summary>
        /// How long (in milliseconds) a server is kept connected after its last link is disposed.
        /// </summary>
        int ServerDetach { get; }

        /// <summary>
        /// Delay (in milliseconds) before a failed subscription operation is retried.
        /// </summary>
        int TopicRetrialDelay { get; }

        /// <summary>
        /// Returns an exception when the current mode does not allow the (synchronous) operation, otherwise
        /// <c>null</c>.
        /// </summary>
        [CanBeNull]
        Exception TryCheckAllowedMode();
    }

    /// <summary>
    /// A leaf client that also delivers the change notifications that the subscriptions produce.
    /// </summary>
    /// <typeparam name="TChangedEventArgs">The type of the change notification.</typeparam>
    /// <typeparam name="TChangedEventHandler">The type of the per-subscription callback.</typeparam>
    internal interface INetApiEasyClientWithHandler<in TChangedEventArgs, in TChangedEventHandler> : INetApiEasyClient
    {
        /// <summary>
        /// Delivers a change notification: to the callback of its subscription when there is one, and to the
        /// client's event.
        /// </summary>
        void RaiseMessage([NotNull] TChangedEventArgs eventArgs, [CanBeNull] TChangedEventHandler callback);
    }
}
