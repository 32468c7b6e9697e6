#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

#endregion

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    #region _UADataSetFieldDescriptor Interface

    /// <summary>
    /// Descriptor for a dataset field (using a dataset field Id, or field name).
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("2ECD7F80-C6A5-4EFE-BE12-75B351A230E8")]
    [InterfaceKind(ComInterfaceKind.ClassLike)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(ComTypes._UAPubSubObjectDescriptor))]
    [Description("Descriptor for a dataset field (using a dataset field Id, or field name).")]
    public interface _UADataSetFieldDescriptor
    {
        //// Method from Object --------------------------------------------------

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equality for COM callers goes through this member; descriptors are compared by their
        /// field Id, their name and their custom properties.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// The hash code should stay consistent with Equals, so that descriptors used as dictionary
        /// keys are found again.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Declared again on the COM interface so that script clients can query the runtime type;
        /// the contract marks it as throwing nothing.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        //// Properties ----------------------------------------------------------

        #region Property DisplayString

        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion

        //// Methods -------------------------------------------------------------

        #region Method Clone

        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        //// ---------------------------------------------------------------------

        #region Property CustomPropertyValueDictionary (Read/Write/Modify)

        /// <summary>
        /// Specifies additional properties for the configured PubSub object.
        /// </summary>
        [NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary { [Description("Specifies additional properties for the configured PubSub object.")] get; set; }

        #endregion

        #region Property HasName

        /// <summary>
        /// Determines whether there is a logical name in this PubSub object descriptor.
        /// </summary>
        bool HasName { [Description("Determines whether there is a logical name in this PubSub object descriptor.")] get; }

        #endregion

        #region Property IsNull

        /// <summary>
        /// Determines whether this object represents a null PubSub object descriptor.
        /// </summary>
        bool IsNull { [Description("Determines whether this object represents a null PubSub object descriptor.")] get; }

        #endregion

        #region Property Name (Read/Write)

        /// <summary>
        /// The logical name of the PubSub object, if available.
        /// </summary>
        [NotNull]
        string Name { [Description("The logical name of the PubSub object, if available.")] get; [CanBeNull]set; }

        #endregion

        #region Method IsStrictlyPhysical

        /// <summary>
        /// Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.
        /// </summary>
        [Description("Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.")]
        bool IsStrictlyPhysical([CanBeNull]string transportProfileUriString, bool assumeTopicTree);

        #endregion

        #region Method Physicalize

        /// <summary>
        /// Physicalizes the PubSub object descriptor, by removing the logical information from it.
        /// </summary>
        [Description("Physicalizes the PubSub object descriptor, by removing the logical information from it.")]
        [Throws(typeof(InvalidOperationException))]
        void Physicalize([CanBeNull]string transportProfileUriString, bool assumeTopicTree, bool force);

        #endregion

        #region Method RequiresResolution

        /// <summary>
        /// Determines whether this PubSub object requires a resolution (in order to obtain
        /// the necessary physical information) with specified transport profile URI string.
        /// </summary>
        [Description("Determines whether this PubSub object requires a resolution (in order to obtain the necessary physical information) " +
            "with specified transport profile URI string.")]
        bool RequiresResolution([CanBeNull]string transportProfileUriString, bool assumeTopicTree);

        #endregion

        #region Property DataSetFieldId (Read/Write)

        /// <summary>
        /// The dataset field Id, if available.
        /// </summary>
        Guid DataSetFieldId { [Description("The dataset field Id, if available.")] get; set; }

        #endregion

        #region Property DataSetFieldIdString (Read/Write)

        /// <summary>
        /// The dataset field Id string, if available.
        /// </summary>
        [NotNull]
        string DataSetFieldIdString { [Description("The dataset field Id string, if available.")] get; [CanBeNull]set; }

        #endregion

        #region Property HasDataSetFieldId

        /// <summary>
        /// Determines whether there is a dataset field Id in this dataset field descriptor.
        /// </summary>
        bool HasDataSetFieldId { [Description("Determines whether there is a dataset field Id in this dataset field descriptor.")] get; }

        #endregion

        #region Method Logicalize

        /// <summary>
        /// Logicalizes the dataset field descriptor, by removing the physical information from it.
        /// </summary>
        [Description("Logicalizes the dataset field descriptor, by removing the physical information from it.")]
        void Logicalize();

        #endregion
    }

    #endregion
}
