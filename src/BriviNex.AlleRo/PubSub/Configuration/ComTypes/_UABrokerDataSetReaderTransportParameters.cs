using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents the broker specific transport mapping parameters for dataset writers.
    /// </summary>
    /// <seealso cref="UADataSetReader.TransportParameters"/>
    [ComVisible(true), CLSCompliant(false)]
    [Description("Represents the broker specific transport mapping parameters for dataset writers.")]
    [Guid("8811FE82-2CA0-41B5-A98B-7C5B57EC9605")]
    [InterfaceKind(ComInterfaceKind.ComType)]
    [MembersFrom(typeof(_UADataSetReaderTransportParameters))]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _UABrokerDataSetReaderTransportParameters
    {
        #region Object members

        /// <summary>
        ///   Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        ///   Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        ///   Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        ///   Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        ///   The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion

        #region Properties

        /// <summary>
        ///   A symbolic name of the current parameter combination if it has a standard name.
        ///   Empty otherwise.
        /// </summary>
        /// <exception cref="ArgumentException">
        ///   Cannot set StandardName to given value.
        /// </exception>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [param: CanBeNull, Throws(typeof(ArgumentException))] set; }

        /// <summary>
        ///   The queue name for application-level broker messages.
        /// </summary>
        [NotNull]
        string ApplicationQueueName { [Description("The queue name for application-level broker messages.")] get; }

        /// <summary>
        ///   Allows the selection of the authentication protocol used by the transport implementation
        ///   for authenticating access to the specified queue. A URI string.
        /// </summary>
        [NotNull]
        string AuthenticationProfileUriString { [Description("Allows the selection of the authentication protocol used by the transport implementation for authenticating access to the specified queue. A URI string.")] get; [param: CanBeNull] set; }

        /// <summary>
        ///   The queue name for connection-level broker messages.
        /// </summary>
        [NotNull]
        string ConnectionQueueName { [Description("The queue name for connection-level broker messages.")] get; }

        /// <summary>
        ///   The queue name for endpoint-level broker messages.
        /// </summary>
        [NotNull]
        string EndpointsQueueName { [Description("The queue name for endpoint-level broker messages.")] get; }

        /// <summary>
        ///   Determines whether any queue name is specified in the transport parameters.
        /// </summary>
        bool HasAnyQueueName { [Description("Determines whether any queue name is specified in the transport parameters.")] get; }

        /// <summary>
        ///   Specifies the broker queue that provides messages with dataset metadata sent by the publisher
        ///   for the dataset of interest.
        /// </summary>
        [NotNull]
        string MetaDataQueueName { [Description("Specifies the broker queue that provides messages with dataset metadata sent by the publisher for the dataset of interest.")] get; [param: CanBeNull] set; }

        /// <summary>
        ///   Specifies the queue in the broker where the dataset reader can receive network messages
        ///   with the dataset of interest sent by the publisher.
        /// </summary>
        [NotNull]
        string QueueName { [Description("Specifies the queue in the broker where the dataset reader can receive network messages with the dataset of interest sent by the publisher.")] get; [param: CanBeNull] set; }

        /// <summary>
        ///   Specifies the delivery guarantees the dataset reader negotiates with the broker for all messages received.
        /// </summary>
        UABrokerTransportQualityOfService RequestedDeliveryGuarantee { [Description("Specifies the delivery guarantees the dataset reader negotiates with the broker for all messages received.")] get; set; }

        /// <summary>
        ///   URI string of the configured key to use for authenticating access to the specified queue.
        /// </summary>
        [NotNull]
        string ResourceUriString { [Description("URI string of the configured key to use for authenticating access to the specified queue.")] get; [param: CanBeNull] set; }

        /// <summary>
        ///   The queue name for status messages from the broker.
        /// </summary>
        [NotNull]
        string StatusQueueName { [Description("The queue name for status messages from the broker.")] get; }

        #endregion

        #region Methods

        /// <summary>
        ///   Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion
    }
}
