/*
 * Declares a vtable-only COM interface for one dataset writer in a PubSub configuration, with
 * members drawn from _UAPubSubComponentElement. Besides name, enabled state and custom properties,
 * it carries the writer id, the key frame count in long and int forms, and the field content mask.
 * It also names the published dataset being written and holds optional message and transport
 * parameter objects. ToUADataSetWriterDescriptor turns the configured element into a
 * UADataSetWriterDescriptor.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    #region Interface _UADataSetWriterElement

    /// <summary>
    /// Represents a dataset writer element in the PubSub configuration.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.ComponentModel.Description("Represents a dataset writer element in the PubSub configuration.")]
    [Guid("62E37EEA-59BE-4E48-B423-4D5598B347B2")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAPubSubComponentElement))]
    public interface _UADataSetWriterElement
    {
        #region Standard methods - for COM visibility

        // Methods that do not need specific language mapping

        [NotNull, System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// The comparand may be null per the CanBeNull annotation.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Annotated CanBeNull and ThrowsNothing.
        /// </summary>
        [CanBeNull, System.ComponentModel.Description("Gets the Type of the current instance."), ThrowsNothing]
        Type GetType();

        // Properties
        // Don't automatically remap "DisplayString" to "ToString()" because of
        // specifics of Visual Basic porting, see https://github.com/dotnet/docs/issues/37586
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        #endregion

        #region Standard methods and properties on this level

        /// <summary>
        /// Returns object, so callers cast the copy back to the element type.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        #endregion

        #region Parameters

        /// <summary>
        /// NotNull on the property with no CanBeNull on the setter.
        /// </summary>
        [NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary { [System.ComponentModel.Description("Specifies additional properties for the configured PubSub object.")] get; set; }

        /// <summary>
        /// The getter is non-null while the setter accepts null.
        /// </summary>
        [NotNull]
        string Name { [System.ComponentModel.Description("The name of the PubSub object.")] [NotNull] get; [param: CanBeNull] set; }

        bool Enabled { [System.ComponentModel.Description("The enabled state of the PubSub component.")] get; set; }

        /// <summary>
        /// An enum-typed mask, so several kinds of extra per-field content can be combined.
        /// </summary>
        UADataSetFieldContentMask DataSetFieldContentMask
        {
            [System.ComponentModel.Description("Defines flags to include dataset field related information like status and timestamp in addition to the field value in the dataset message.")]
            get;
            set;
        }

        /// <summary>
        /// An int that holds an unsigned 16-bit range: 0 to 65535 per ValueLimits, so 65536 already
        /// falls outside.
        /// </summary>
        [ValueLimits(UInt16.MinValue, UInt16.MaxValue)]
        int DataSetWriterId
        {
            [System.ComponentModel.Description("Defines the unique ID of the dataset writer for a published dataset.")]
            get;
            // Annotated to throw ArgumentOutOfRangeException, for example on -1 or 70000.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// The range 0 to 4294967295 (UInt32) is held in a long because int stops at 2147483647;
        /// this form is flagged as neither VB6 nor VBScript compatible.
        /// </summary>
        [ValueLimits( UInt32.MinValue, UInt32.MaxValue )]
        [BriviNex.BaseLib.Annotations.VB6Compatible(false)]
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long KeyFrameCount
        {
            [System.ComponentModel.Description("The multiplier of the publishing interval that defines the maximum number of times the publishing interval expires before a key frame message with values for all published variables is sent.")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// A 32-bit signed form capped at int.MaxValue, without the compatibility flags of the long
        /// form.
        /// </summary>
        [ValueLimits(0, int.MaxValue)]
        int KeyFrameCountInt32
        {
            [System.ComponentModel.Description("The multiplier of the publishing interval that defines the maximum number of times the publishing interval expires before a key frame message with values for all published variables is sent, as 32-bit signed integer.")]
            get;
            // Annotated to throw ArgumentOutOfRangeException, for example on -5.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// May be null per CanBeNull; it is typed as the base message parameters interface, so any
        /// object implementing that interface fits.
        /// </summary>
        [CanBeNull]
        _UADataSetWriterMessageParameters MessageParameters { [System.ComponentModel.Description("Dataset message mapping specific dataset writer parameters.")] get; set; }

        /// <summary>
        /// Same null handling as Name: the getter is non-null and the setter accepts null.
        /// </summary>
        [NotNull]
        string PublishedDataSetName { [System.ComponentModel.Description("The name of the corresponding published dataset.")] [NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// Nullable like MessageParameters, and typed as the transport parameters base interface.
        /// </summary>
        [CanBeNull]
        _UADataSetWriterTransportParameters TransportParameters { [System.ComponentModel.Description("Transport mapping specific dataset writer parameters.")] get; set; }

        #endregion

        #region Conversion to a UADataSetWriterDescriptor
        /// <summary>
        /// The NotNull annotation promises the conversion always yields a descriptor object.
        /// </summary>
        [NotNull,
         System.ComponentModel.Description(
             "Converts a dataset writer element from a configuration to a UADataSetWriterDescriptor."
         )
        ]
        UADataSetWriterDescriptor ToUADataSetWriterDescriptor();

        #endregion
    }
    #endregion
}
