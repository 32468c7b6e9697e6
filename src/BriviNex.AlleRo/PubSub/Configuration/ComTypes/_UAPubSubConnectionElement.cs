/*
 * Declares the COM primary interface for a PubSub connection element. It repeats the object
 * members, cloning, and the name, custom properties and enabled flag of the component element. It
 * then adds the network address, publisher id, optional transport parameters, transport profile
 * URI string, and a method that converts the element to a connection descriptor. The connection
 * data interface repeats this whole sequence and appends writer groups.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// The component element members named by MembersFrom are redeclared in their original order,
    /// so the vtable slots match those of the component element interface.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Represents a PubSub connection element in the PubSub configuration.")]
    [Guid("42C799D9-395C-468A-A968-DF81BEB32446")]
    [InterfaceKind(ComInterfaceKind.Primary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAPubSubComponentElement))]
    public interface _UAPubSubConnectionElement
    {
        // Base members.

        [Description("Returns a string that represents the current object.")]
        [NotNull]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing, CanBeNull]
        Type GetType();

        /// <summary>
        /// DispId 0 marks DisplayString as the default member, and its text comes from
        /// object.ToString.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        // Members from _UAPubSubObjectElement.

        [NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary
        {
            [Description("Specifies additional properties for the configured PubSub object.")]
            get;
            set;
        }

        /// <summary>
        /// Name never returns null, but its setter accepts null.
        /// </summary>
        [NotNull]
        string Name
        {
            [Description("The name of the PubSub object.")]
            get;
            [param: CanBeNull]
            set;
        }

        // Properties.

        bool Enabled
        {
            [Description("The enabled state of the PubSub component.")]
            get;
            set;
        }

        // Members specific to the type.

        [NotNull]
        _NetworkAddress NetworkAddress
        {
            [Description("Contains the network address information for the communication middleware.")]
            get;
            set;
        }

        /// <summary>
        /// PublisherId is annotated as non-null in both directions.
        /// </summary>
        [NotNull]
        UAPublisherId PublisherId
        {
            [Description("A unique identifier for a publisher within a message oriented middleware.")]
            get;
            set;
        }

        /// <summary>
        /// TransportParameters may be null, unlike the other connection properties.
        /// </summary>
        [CanBeNull]
        _UAConnectionTransportParameters TransportParameters
        {
            [Description("Transport mapping specific PubSub connection parameters.")]
            get;
            set;
        }

        /// <summary>
        /// TransportProfileUriString holds a URI as a string. The getter is non-null even though
        /// the setter accepts null.
        /// </summary>
        [NotNull]
        string TransportProfileUriString
        {
            [Description("Indicates the transport protocol mapping and the message mapping used. A URI string.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// The method takes no arguments and is annotated to always return a non-null
        /// UAPubSubConnectionDescriptor built from this element.
        /// </summary>
        [Description("Converts a PubSub connection element from a configuration to a UAPubSubConnectionDescriptor.")]
        [NotNull]
        UAPubSubConnectionDescriptor ToUAPubSubConnectionDescriptor();
    }
}
