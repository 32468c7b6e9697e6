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
    /// <seealso cref="UADataSetWriter.TransportParameters"/>
    [ComVisible(true), CLSCompliant(false)]
    [Description("Represents the broker specific transport mapping parameters for dataset writers.")]
    [Guid("CB810C59-3CA9-4D5C-B5DE-B5A3A31DA2F5")]
    [InterfaceKind(ComInterfaceKind.ComType)]
    [MembersFrom(typeof(_UADataSetWriterTransportParameters))]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _UABrokerDataSetWriterTransportParameters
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
        ///   Allows the selection of the authentication protocol used by the transport implementation
        ///   for authenticating access to the specified queue. A URI string.
        /// </summary>
        [NotNull]
        string AuthenticationProfileUriString { [Description("Allows the selection of the authentication protocol used by the transport implementation for authenticating access to the specified queue. A URI string.")] get; [param: CanBeNull] set; }

        /// <summary>
        ///   Specifies the broker queue that receives messages with dataset metadata sent by the publisher
        ///   for this dataset writer.
        /// </summary>
        [NotNull]
        string MetaDataQueueName { [Description("Specifies the broker queue that receives messages with dataset metadata sent by the publisher for this dataset writer.")] get; [param: CanBeNull] set; }

        /// <summary>
        ///   Specifies the interval in milliseconds at which the publisher shall send the dataset metadata
        ///   to the metadata queue.
        /// </summary>
        double MetaDataUpdateTime { [Description("Specifies the interval in milliseconds at which the publisher shall send the dataset metadata to the metadata queue.")] get; set; }

        /// <summary>
        ///   Specifies the queue in the broker that receives network messages
        ///   sent by the publisher for the dataset writer.
        /// </summary>
        [NotNull]
        string QueueName { [Description("Specifies the queue in the broker that receives network messages sent by the publisher for the dataset writer.")] get; [param: CanBeNull] set; }

        /// <summary>
        ///   Specifies the delivery guarantees that shall apply to all messages published by the dataset writer.
        /// </summary>
        UABrokerTransportQualityOfService RequestedDeliveryGuarantee { [Description("Specifies the delivery guarantees that shall apply to all messages published by the dataset writer.")] get; set; }

        /// <summary>
        ///   Allows the transport implementation to look up the configured key from the corresponding key credential
        ///   configuration to use for authenticating access to the specified queue. A URI string.
        /// </summary>
        [NotNull]
        string ResourceUriString { [Description("Allows the transport implementation to look up the configured key from the corresponding key credential configuration to use for authenticating access to the specified queue. A URI string.")] get; [param: CanBeNull] set; }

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
