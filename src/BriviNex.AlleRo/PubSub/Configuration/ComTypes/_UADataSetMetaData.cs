using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents metadata that desdribes the content and semantic of a dataset.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Describes the content and semantic of a dataset.")]
    [Guid("FF5E42E9-C19F-4404-9F7E-440A30B77989")]
    [InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAHeaderDataTypeSchema))]
    public interface _UADataSetMetaData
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
        /// Finds data type descriptions for given data type IDs.
        /// </summary>
        /// <param name="dataTypeIdList">List of data type IDs of the data type descriptions to find.</param>
        /// <param name="searchSupertypes">Determines whether the method shall search supertypes as well.</param>
        /// <returns>
        /// An array of <see cref="BinarySchemaDataTypeDescription"/> describing
        /// the requested data type descriptions. If the requested data type description
        /// was not found, the corresponding element of the array will be null.
        /// </returns>
        [Description("Finds data type descriptions for given data type IDs.")]
        [NotNull, ItemNotNull]
        object[] FindDataTypeDescriptions([NotNull]object dataTypeIdList, bool searchSupertypes);

        /// <summary>
        /// Gets the collection of enumeration or option set data type descriptions, keyed by data type ID.
        /// </summary>
        [NotNull, ItemNotNull]
        ICollection EnumDescriptions
        {
            // The enumeration and option set descriptions are keyed by data type ID; the
            // collection is never null and holds no null items.
            [Description("Collection of enumeration or option set data type descriptions, keyed by data type ID.")]
            get;
        }

        /// <summary>
        /// Gets or sets the array of namespace URIs.
        /// </summary>
        [NotNull, ItemCanBeNull]
        object[] NamespaceArray
        {
            // The array itself is never null, but its elements may be null.
            [Description("Defines an array of namespace URIs.")]
            get;
            // The setter is hidden from VB6; VB6 clients use SetNamespaceArray instead.
            [VB6Compatible(false)]
            set;
        }

        /// <summary>
        /// Gets the collection of simple data type descriptions, keyed by data type ID.
        /// </summary>
        [NotNull, ItemNotNull]
        ICollection SimpleTypeDescriptions
        {
            [Description("Collection of simple data type descriptions, keyed by data type ID.")]
            get;
        }

        /// <summary>
        /// Gets the collection of structure (including union) data type descriptions, keyed by data type ID.
        /// </summary>
        [NotNull, ItemNotNull]
        ICollection StructureDescriptions
        {
            [Description("Collection of structure and union data type descriptions, keyed by data type ID.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Sets the array of namespace URIs.
        /// </summary>
        [Description("Defines an array of namespace URIs.")]
        [VBScriptCompatible(false)]
        void SetNamespaceArray([NotNull, ItemCanBeNull]ref string[] value);

        /// <summary>
        /// Gets or sets the configuration version for the current configuration of the dataset.
        /// </summary>
        [NotNull]
        UAConfigurationVersion ConfigurationVersion
        {
            // This property is never null, so a missing version is represented by an object whose
            // IsNull is true rather than by a null reference.
            [Description("The configuration version for the current configuration of the dataset.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the globally unique identifier of the class of dataset if the dataset is based on a dataset class.
        /// </summary>
        [VBScriptCompatible(false)]
        Guid DataSetClassId
        {
            // The Guid form is not available to VBScript; VBScript clients use
            // DataSetClassIdString.
            [Description("Provides the globally unique identifier of the class of dataset if the dataset is based on a dataset class.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the globally unique identifier of the class of dataset if the dataset is based on a dataset class, expressed as a string.
        /// </summary>
        [NotNull]
        string DataSetClassIdString
        {
            // This is the string form of DataSetClassId; null is accepted on write, and the getter
            // never returns null.
            [Description("Provides the globally unique identifier of the class of dataset if the dataset is based on a dataset class, expressed as a string.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Gets or sets the description of the dataset.
        /// </summary>
        [NotNull]
        string Description
        {
            [Description("Description of the dataset.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Gets the number of fields in the dataset metadata.
        /// </summary>
        int FieldCount
        {
            // FieldCount gives the number of fields in Fields, and PromotedFieldCount counts only
            // the promoted ones.
            [Description("Number of fields in the dataset.")]
            get;
        }

        /// <summary>
        /// Gets the fields of the dataset metadata.
        /// </summary>
        [NotNull, ItemNotNull]
        UAFieldMetaDataCollection Fields
        {
            [Description("The metadata for the fields in the dataset.")]
            get;
        }

        /// <summary>
        /// Determines whether data set class Id is provided with the dataset metadata.
        /// </summary>
        bool HasDataSetClassId
        {
            // This value is computed rather than stored, and the interface offers no setter for
            // it.
            [Description("Determines whether data set class Id is provided with the dataset metadata.")]
            get;
        }

        /// <summary>
        /// Determines whether any promoted fields are provided with the dataset metadata.
        /// </summary>
        bool HasPromotedFields
        {
            // This property is true exactly when PromotedFieldCount is greater than zero.
            [Description("Determines whether any promoted fields are provided with the dataset metadata.")]
            get;
        }

        /// <summary>
        /// Gets or sets the name of the dataset.
        /// </summary>
        [NotNull]
        string Name
        {
            [Description("Name of the dataset.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Gets the number of promoted fields in the dataset metadata.
        /// </summary>
        int PromotedFieldCount
        {
            [Description("Number of promoted fields in the dataset.")]
            get;
        }

        /// <summary>
        /// Adds a field metadata.
        /// </summary>
        [Description("Adds a field metadata.")]
        void Add([NotNull]object fieldMetaData);
    }
}
