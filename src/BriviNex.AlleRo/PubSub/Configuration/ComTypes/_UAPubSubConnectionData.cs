/*
 * Declares the COM primary interface for a configured PubSub connection. It repeats the object
 * members, cloning, and the members of the object and component elements. It then adds the
 * connection element's network address, publisher id, transport parameters, transport profile URI
 * and conversion to a connection descriptor. It ends with a read-only writer group collection. The
 * regions mirror the layers the members come from, and their order is the vtable layout that COM
 * clients compile against.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Networking.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Members from the MembersFrom type are declared again here in the same sequence as in that
    /// interface, so both interfaces begin with matching members.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Represents a PubSub connection in the PubSub configuration.")]
    [Guid("57492A54-EC53-40BB-BFCE-E34EF63E366C")]
    [InterfaceKind(ComInterfaceKind.Primary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAPubSubConnectionElement))]
    public interface _UAPubSubConnectionData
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
        /// DispId 0 gives late-bound callers DisplayString as the default member, and its text
        /// comes from object.ToString.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        #region Clone

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        #endregion

        #region _UAPubSubObjectElement members

        /// <summary>
        /// The dictionary is never null, and clients may replace it as a whole through the setter.
        /// </summary>
        [NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary
        {
            [Description("Specifies additional properties for the configured PubSub object.")]
            get;
            set;
        }

        /// <summary>
        /// The setter accepts null, yet the getter is annotated never to return null.
        /// </summary>
        [NotNull]
        string Name { [Description("The name of the PubSub object.")] get; [param: CanBeNull] set; }

        #endregion

        #region _UAPubSubComponentElement members

        /// <summary>
        /// Enabled is the only member added by the component element layer.
        /// </summary>
        bool Enabled
        {
            [Description("The enabled state of the PubSub component.")]
            get;
            set;
        }

        #endregion

        #region UAPubSubConnectionData

        // Properties.

        [NotNull]
        _NetworkAddress NetworkAddress
        {
            [Description("Contains the network address information for the communication middleware.")]
            get;
            set;
        }

        /// <summary>
        /// PublisherId never returns null.
        /// </summary>
        [NotNull]
        UAPublisherId PublisherId
        {
            [Description("A unique identifier for a publisher within a message oriented middleware.")]
            get;
            set;
        }

        /// <summary>
        /// TransportParameters is the one connection property that may be null, so callers must
        /// check it before use.
        /// </summary>
        [CanBeNull]
        _UAConnectionTransportParameters TransportParameters
        {
            [Description("Transport mapping specific PubSub connection parameters.")]
            get;
            set;
        }

        /// <summary>
        /// The getter never returns null, although null may be assigned. The value is a URI given
        /// as a string.
        /// </summary>
        [NotNull]
        string TransportProfileUriString
        {
            [Description("Indicates the transport protocol mapping and the message mapping used.")]
            get;
            [param: CanBeNull]
            set;
        }

        // Methods.

        [Description("Converts a PubSub connection element from a configuration to a UAPubSubConnectionDescriptor.")]
        [NotNull]
        UAPubSubConnectionDescriptor ToUAPubSubConnectionDescriptor();

        #endregion

        #region COM-visible members of the base class

        /// <summary>
        /// The collection is read-only. Writer groups are added or removed on the returned object,
        /// and neither it nor its items are null.
        /// </summary>
        [NotNull, ItemNotNull]
        UAWriterGroupDataCollection WriterGroups
        {
            [Description("The writer groups contained in the PubSub connection.")]
            get;
        }
        #endregion
    }
}
