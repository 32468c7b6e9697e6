using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents transport specific writer group parameters for broker transport.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Represent the broker specific transport mapping parameters for writer groups.")]
    [Guid("7EFE6A1D-9A41-4CC1-8530-035665BE13AF")]
    [InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAWriterGroupTransportParameters))]
    public interface _UABrokerWriterGroupTransportParameters
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(Object.ToString))]
        string DisplayString
        {
            // DispId 0 makes this the default member, so late-bound clients that read the object
            // as a value get this string, which is produced by Object.ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the transport settings URI (should be <c>"http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt"</c>, <c>"http://opcfoundation.org/UA-Profile/Transport/pubsub-amqp"</c>,
        /// <c>"http://opcfoundation.org/UA-Profile/Transport/pubsub-amqp10"</c> or <c>"http://opcfoundation.org/UA-Profile/Transport/pubsub-faststream"</c>).
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter is declared not to throw and returns an empty string when the current
            // combination of parameters has no standard name.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise."), ThrowsNothing]
            get;
            // A null value is accepted here, while the getter never returns null; a name that is
            // not recognized is reported with an ArgumentException.
            [param: CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// Allows the selection of the authentication protocol used by the transport implementation for authenticating access to the specified queue.
        /// </summary>
        [NotNull]
        string AuthenticationProfileUriString
        {
            // The getter never returns null even though the setter accepts null.
            [Description("Allows the selection of the authentication protocol used by the transport implementation for authenticating access to the specified queue. A URI string.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Specifies the queue in the broker that receives network messages sent by the publisher.
        /// </summary>
        [NotNull]
        string QueueName
        {
            // Declared non-null on read while null is accepted on write, the same as the other
            // string properties of this interface.
            [Description("Specifies the queue in the broker that receives network messages sent by the publisher.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Specifies the delivery guarantees that shall apply to all network messages published by the writer group unless otherwise specified on the dataset writer transport settings.
        /// </summary>
        UABrokerTransportQualityOfService RequestedDeliveryGuarantee
        {
            // This value applies to every network message of the writer group unless the transport
            // settings of a dataset writer give their own guarantee.
            [Description("Specifies the delivery guarantees that shall apply to all network messages published by the writer group unless otherwise specified on the dataset writer transport settings.")]
            get;
            set;
        }

        /// <summary>
        /// Allows the transport implementation to look up the configured key from the corresponding key credential configuration to use for authenticating access to the specified queue.
        /// </summary>
        [NotNull]
        string ResourceUriString
        {
            // A null value is accepted on write, but the getter is declared never to return null.
            [Description("Allows the transport implementation to look up the configured key from the corresponding key credential configuration to use for authenticating access to the specified queue.")]
            get;
            [param: CanBeNull]
            set;
        }
    }
}
