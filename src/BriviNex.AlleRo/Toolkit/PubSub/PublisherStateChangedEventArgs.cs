using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Contains information about a change of state of some publisher.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class PublisherStateChangedEventArgs : EventArgs
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pubSubConnectionData">The provider data.</param>
        /// <param name="publisherId">Publisher identifier.</param>
        /// <param name="publisherState">Value of the publisher state .</param>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="messageMappingName">Name of the message mapping.</param>
        public PublisherStateChangedEventArgs(
            [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] object publisherId,
            PubSubState publisherState,
            DateTime timestamp,
            [NotNull] string messageMappingName)
        {
            Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
            Always.RequiresNotNull(publisherId, nameof(publisherId));
            // Only UTC timestamps are accepted; a Local or Unspecified DateTime fails here, so
            // callers must convert, e.g. with ToUniversalTime or DateTime.SpecifyKind, before
            // raising the event.
            Always.Requires(timestamp.Kind == DateTimeKind.Utc, nameof(timestamp));
            Always.RequiresNotNull(messageMappingName, nameof(messageMappingName));

            // Unlike NotificationHeader, publisherId is required here, so a state change always
            // names the publisher it concerns.
            this.MessageMappingName = messageMappingName;
            this.PublisherId = publisherId;
            this.PublisherState = publisherState;
            this.PubSubConnectionData = pubSubConnectionData;
            this.Timestamp = timestamp;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Name of the message mapping.
        /// </summary>
        [NotNull]
        public string MessageMappingName { get; }


        /// <summary>
        /// Publisher identifier.
        /// </summary>
        [NotNull]
        public object PublisherId { get; }


        /// <summary>
        /// Value representing the state of the publisher.
        /// </summary>
        public PubSubState PublisherState { get; }


        /// <summary>
        /// Gets the provider data - [UA]PubSubConnection-typed data object (as Subscriber) or a model of a
        /// [UA]PubSubConnection (as Publisher).
        /// </summary>
        /// <returns>
        /// Data of a [UA]PubSubConnection, so that the provider notification recipients can read it.
        /// </returns>
        [NotNull]
        public PubSubConnectionDataType PubSubConnectionData { get; }


        /// <summary>
        /// The timestamp.
        /// </summary>
        public DateTime Timestamp { get; }

        #endregion
    }
}
