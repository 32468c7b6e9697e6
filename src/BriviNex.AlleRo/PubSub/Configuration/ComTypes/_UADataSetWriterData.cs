using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents the dataset writer parameters.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Represents the dataset writer parameters.")]
    [Guid("4BBFC129-C3EF-4684-8947-84EB6F97D54D")]
    [InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UADataSetWriterElement))]
    public interface _UADataSetWriterData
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
            // DispId 0 makes this the default member for late-bound clients.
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
        /// Gets or sets additional properties for the configured PubSub object.
        /// </summary>
        [NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary
        {
            // The dictionary is declared never to be null, even though a setter is provided.
            [Description("Specifies additional properties for the configured PubSub object.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the PubSub object.
        /// </summary>
        [NotNull]
        string Name
        {
            [Description("The name of the PubSub object.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Gets or sets the enabled state of the PubSub component.
        /// </summary>
        bool Enabled
        {
            [Description("The enabled state of the PubSub component.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets flags that include dataset field related information in the dataset message.
        /// </summary>
        UADataSetFieldContentMask DataSetFieldContentMask
        {
            // These flags select what is sent with each field value, such as status and timestamp.
            [Description("Defines flags to include dataset field related information like status and timestamp in addition to the field value in the dataset message.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the unique ID of the dataset writer for a published dataset.
        /// </summary>
        [ValueLimits(0, 65535)]
        int DataSetWriterId
        {
            // The writer ID must fit in 16 bits unsigned, from 0 to 65535; for example, 65536
            // raises ArgumentOutOfRangeException.
            [Description("Defines the unique ID of the dataset writer for a published dataset.")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// Gets or sets the multiplier of the publishing interval that defines how often a key frame message is sent.
        /// </summary>
        [VB6Compatible(false)]
        [VBScriptCompatible(false)]
        long KeyFrameCount
        {
            // This count is a multiplier of the publishing interval; with a count of 3, a key
            // frame containing all values is sent at the latest after 3 intervals. The value is a
            // long, so the property is hidden from VB6 and VBScript.
            [Description("The multiplier of the publishing interval that defines the maximum number of times the publishing interval expires before a key frame message with values for all published variables is sent.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the key frame count, as 32-bit signed integer.
        /// </summary>
        int KeyFrameCountInt32
        {
            // This property is the 32-bit view of KeyFrameCount, for clients that cannot use a
            // long.
            [Description("The multiplier of the publishing interval that defines the maximum number of times the publishing interval expires before a key frame message with values for all published variables is sent, as 32-bit signed integer.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the dataset message mapping specific dataset writer parameters.
        /// </summary>
        [CanBeNull]
        _UADataSetWriterMessageParameters MessageParameters
        {
            // The parameters may be null, meaning no message mapping specific settings are given.
            [Description("Dataset message mapping specific dataset writer parameters.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the corresponding published dataset.
        /// </summary>
        [NotNull]
        string PublishedDataSetName
        {
            [Description("The name of the corresponding published dataset.")]
            get;
            // The name links this writer to a published dataset; null is accepted on write, and
            // the getter never returns null.
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Gets or sets the transport mapping specific dataset writer parameters.
        /// </summary>
        [CanBeNull]
        _UADataSetWriterTransportParameters TransportParameters
        {
            // The parameters may be null, meaning no transport specific settings are given.
            [Description("Transport mapping specific dataset writer parameters.")]
            get;
            set;
        }

        /// <summary>
        /// Converts a dataset writer element from a configuration to a <see cref="UADataSetWriterDescriptor"/>.
        /// </summary>
        /// <returns>A <see cref="UADataSetWriterDescriptor"/> that is equivalent to this instance.</returns>
        [Description("Converts a dataset writer element from a configuration to a UADataSetWriterDescriptor.")]
        [NotNull]
        UADataSetWriterDescriptor ToUADataSetWriterDescriptor();
    }
}
