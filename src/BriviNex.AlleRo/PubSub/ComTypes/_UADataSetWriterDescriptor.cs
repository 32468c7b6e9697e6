/*
 * Declares the COM-visible default interface for a descriptor that names a dataset writer
 * physically, by a numeric Id, or logically, by name, along with a dictionary of custom
 * properties. HasDataSetWriterId and HasName report which forms are present. Logicalize removes
 * the physical Id and Physicalize removes the logical information. IsStrictlyPhysical and
 * RequiresResolution judge the descriptor for a given transport profile URI and topic-tree choice.
 * Members are also declared as drawn from _UAPubSubObjectDescriptor.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using DispIdAttribute = System.Runtime.InteropServices.DispIdAttribute;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    #region _UADataSetWriterDescriptor interface

    /// <summary>
    /// The Guid and the IUnknown binding fix the interface ID and the vtable order that COM clients
    /// depend on.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("B371E7E9-AF62-4F24-A74E-1660C93151C5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Default)]
    [MembersFrom(typeof(_UAPubSubObjectDescriptor))]
    [Description("Descriptor for a dataset writer (using a physical Id, or logical name).")]
    public interface _UADataSetWriterDescriptor
    {
        #region Methods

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
        /// These checks take the transport profile URI and assumeTopicTree as arguments, so each
        /// answer holds only for the transport and topic-tree choice passed in. The annotation
        /// allows a null URI.
        /// </summary>
        [Description("Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.")]
        bool IsStrictlyPhysical([CanBeNull] string transportProfileUriString, bool assumeTopicTree);

        /// <summary>
        /// Declared to throw InvalidOperationException. It takes the same transport and topic-tree
        /// arguments as the checks above, plus force.
        /// </summary>
        [Description("Physicalizes the PubSub object descriptor, by removing the logical information from it.")]
        [Throws(typeof(System.InvalidOperationException))]
        void Physicalize([CanBeNull] string transportProfileUriString, bool assumeTopicTree, bool force);

        [Description("Determines whether this PubSub object requires a resolution (in order to obtain the necessary physical information) with specified transport profile URI string.")]
        bool RequiresResolution([CanBeNull] string transportProfileUriString, bool assumeTopicTree);
        #endregion

        #region Other properties

        /// <summary>
        /// Annotated non-null in both directions, so assign an empty dictionary rather than null.
        /// </summary>
        [NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary
        {
            [Description("Specifies additional properties for the configured PubSub object.")]
            get;
            set;
        }

        bool HasName
        {
            [Description("Determines whether there is a logical name in this PubSub object descriptor.")]
            get;
        }

        bool IsNull
        {
            [Description("Determines whether this object represents a null PubSub object descriptor.")]
            get;
        }

        [NotNull]
        string Name
        {
            [Description("The logical name of the PubSub object, if available.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// ValueLimits restricts the Id to 0..65535 even though the type is int. The setter is
        /// declared to throw ArgumentOutOfRangeException, so values such as 65536 or -1 are
        /// declared to fail rather than be stored.
        /// </summary>
        [ValueLimits(ushort.MinValue, ushort.MaxValue)]
        int DataSetWriterId
        {
            [Description("The (physical, numerical) dataset writer Id, if available.")]
            get;
            [Throws(typeof(System.ArgumentOutOfRangeException))]
            set;
        }

        bool HasDataSetWriterId
        {
            [Description("Determines whether there is a physical dataset writer Id in this dataset writer descriptor.")]
            get;
        }

        /// <summary>
        /// Unlike Physicalize, Logicalize takes no arguments and declares no exception.
        /// </summary>
        [Description("Logicalizes the dataset writer descriptor, by removing the physical information from it.")]
        void Logicalize();
        #endregion
    }

    #endregion // UADataSetWriterDescriptor interface
}
