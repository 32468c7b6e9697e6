/*
 * Declares the COM-visible default interface through which COM clients read and edit the header of
 * a received PubSub dataset message. The header carries the writer and writer-group identity, the
 * publisher Id, the configuration version, the dataset class Id, the origin, the mapping names and
 * the Compressed, Encrypted, Signed and Retain flags. The interface only fixes the contract and
 * holds no state of its own. Most identifying values are paired with a read-only Has… property
 * that tells whether the value is actually carried in the dataset data. Because binding is
 * IUnknown-based, COM callers reach members by vtable slot in declaration order, so reordering or
 * inserting members breaks clients already compiled against it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using DispIdAttribute = System.Runtime.InteropServices.DispIdAttribute;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    #region _UADataSetHeader interface

    /// <summary>
    /// The fixed Guid is the interface ID that COM clients compile against, so changing it stops
    /// existing clients from obtaining this interface. MembersFrom names _UAPubSubHeader as a
    /// further source of this interface's members.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("4FA1A49E-CC33-40A1-8CF2-8DBE6E7F2E50")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Default)]
    [MembersFrom(typeof(_UAPubSubHeader))]
    [Description("Contains header information of the received dataset message.")]
    public interface _UADataSetHeader
    {
        #region Methods

        /// <summary>
        /// The object members are redeclared here so that COM clients, which see only this
        /// interface, can call them. ToString is annotated never to return null.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new System.Type GetType();

        #endregion

        #region Properties

        /// <summary>
        /// DispId 0 makes this the default member for callers that ask for an object's value
        /// without naming a member. ImplementedThrough declares that its value comes from ToString.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Other methods

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Writer identity is held both as a number and as a name. HasDataSetWriterId and
        /// HasDataSetWriterName report separately whether each one is present, so check them before
        /// relying on either value.
        /// </summary>
        int DataSetWriterId
        {
            [Description("Identifies the dataset writer.")]
            get;
            set;
        }

        /// <summary>
        /// The getter is annotated never to return null while the setter accepts null, so callers
        /// should not expect to read back the null they assigned. The same pairing holds for every
        /// string property in this interface.
        /// </summary>
        [NotNull]
        string DataSetWriterName
        {
            [Description("The name of the dataset writer.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// The Has… flags have no setters, so presence cannot be assigned directly through this
        /// interface.
        /// </summary>
        bool HasDataSetWriterId
        {
            [Description("Determines whether the dataset writer Id is included in the dataset data.")]
            get;
        }

        bool HasDataSetWriterName
        {
            [Description("Determines whether the dataset writer name is included in the dataset data.")]
            get;
        }

        bool HasPublisherId
        {
            [Description("Determines whether the publisher Id is included in the dataset data.")]
            get;
        }

        bool HasWriterGroupId
        {
            [Description("Determines whether the writer group Id is included in the dataset data.")]
            get;
        }

        bool HasWriterGroupName
        {
            [Description("Determines whether the writer group name is included in the dataset data.")]
            get;
        }

        /// <summary>
        /// Annotated non-null, so reading it gives an object even when no publisher Id is carried.
        /// Use HasPublisherId to tell the two cases apart.
        /// </summary>
        [NotNull]
        UAPublisherId PublisherId
        {
            [Description("Identifies the publisher.")]
            get;
            set;
        }

        int WriterGroupId
        {
            [Description("Identifies the writer group.")]
            get;
            set;
        }

        [NotNull]
        string WriterGroupName
        {
            [Description("The name of the writer group.")]
            get;
            [CanBeNull]
            set;
        }

        [Description("Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.")]
        int CompareTo([CanBeNull] object other);


        bool Compressed
        {
            [Description("Determines whether the data is compressed.")]
            get;
            set;
        }

        [NotNull]
        BriviNex.EasyOpc.UA.PubSub.Configuration.UAConfigurationVersion ConfigurationVersion
        {
            [Description("Version information about the configuration of the dataset metadata.")]
            get;
            set;
        }

        /// <summary>
        /// System.Guid is marked as unusable from VBScript. For such callers, DataSetClassIdString
        /// exposes the same identifier as a string.
        /// </summary>
        [VBScriptCompatible(false)]
        System.Guid DataSetClassId
        {
            [Description("The globally unique identifier of the class of the dataset.")]
            get;
            set;
        }

        [NotNull]
        string DataSetClassIdString
        {
            [Description("The globally unique identifier of the class of the dataset, expressed as a string.")]
            get;
            [CanBeNull]
            set;
        }

        bool Encrypted
        {
            [Description("Determines whether the data is encrypted.")]
            get;
            set;
        }

        /// <summary>
        /// Because ConfigurationVersion is annotated never null, this flag is the way to test for a
        /// missing version.
        /// </summary>
        bool HasConfigurationVersion
        {
            [Description("Determines whether there is a (non-null) configuration version in the dataset.")]
            get;
        }

        bool HasDataSetClassId
        {
            [Description("Determines whether the dataset class Id is included in the dataset data.")]
            get;
        }

        bool HasOrigin
        {
            [Description("Determines whether dataset origin is present.")]
            get;
        }

        [NotNull]
        string MessageMappingName
        {
            [Description("The name of the message mapping, if known.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Typed object because its type depends on the transport. It can be set through this
        /// property or through SetOrigin, and both are annotated to require a non-null value.
        /// </summary>
        [NotNull]
        object Origin
        {
            [Description("Indicates the origin of the dataset (the type and semantics depend on the transport used).")]
            get;
            set;
        }

        bool Retain
        {
            [Description("Determines whether the dataset message is retained by the server.")]
            get;
            set;
        }

        bool Signed
        {
            [Description("Determines whether the data is signed.")]
            get;
            set;
        }

        [NotNull]
        string TransportMappingName
        {
            [Description("The name of the transport mapping, if known.")]
            get;
            [CanBeNull]
            set;
        }

        [Description("Sets the origin of the dataset (the type and semantics depend on the transport used).")]
        void SetOrigin([NotNull] object value);
        #endregion
    }

    #endregion // UADataSetHeader interface
}
