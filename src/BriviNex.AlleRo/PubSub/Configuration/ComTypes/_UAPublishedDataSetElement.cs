/*
 * Declares the COM-visible contract for the descriptive part of a published dataset: its name,
 * metadata, class identifier, configuration version and extension fields. It takes its members
 * from _Info through MembersFrom. Its own member list is the one that _UAPublishedDataSetData
 * reuses before adding a source and a folder path. Object members, DisplayString and Clone are
 * declared again so that COM clients can reach them.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
#pragma warning disable 1591

    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAPublishedDataSetElement"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("B5C6FE9E-40ED-45F5-8D2E-56C24DB99C95")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("Represents a published dataset element in the PubSub configuration.")]
    public interface _UAPublishedDataSetElement
    {
        /// <summary>
        /// System.Object members are not passed on through COM interfaces, so each one is listed
        /// here.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        System.Type GetType();

        /// <summary>
        /// Default automation member (DispId 0), with its value taken from ToString.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(object.ToString))]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The copy comes back typed object and is marked non-null.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Null may be assigned, but reading is promised to give a non-null name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string Name { [System.ComponentModel.Description("Name of the published dataset.")] get; [JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// Marked non-null when read, so callers can use the metadata without a null check.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        UADataSetMetaData DataSetMetaData { [System.ComponentModel.Description("Describes the content and semantic of a dataset.")] get; set; }

        /// <summary>
        /// A read-only flag; test it before trusting DataSetClassId, because no setter lets a
        /// caller change it directly.
        /// </summary>
        bool HasDataSetClassId { [System.ComponentModel.Description("Determines whether data set class Id is provided with the published dataset.")] get; }

        /// <summary>
        /// The Guid form is flagged as not usable from VBScript; script clients use
        /// DataSetClassIdString instead.
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.Guid DataSetClassId { [System.ComponentModel.Description("The globally unique identifier of the class of the dataset.")] get; set; }

        /// <summary>
        /// String form of the same identifier; null is accepted on assignment, and the value read
        /// back is never null.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string DataSetClassIdString { [System.ComponentModel.Description("The globally unique identifier of the class of the dataset, expressed as a string.")] get; [JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// Non-null when read; assigning replaces the configuration version object.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        UAConfigurationVersion ConfigurationVersion { [System.ComponentModel.Description("The configuration version for the current configuration of the dataset.")] get; set; }

        /// <summary>
        /// Non-null when read; a set replaces the whole dictionary of extension field values.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        UAKeyValueDictionary ExtensionFieldValueDictionary
        {
            [System.ComponentModel.Description("Allows the configuration of fields with values to be included in the dataset when the existing address space o" +
                "f the publisher does not provide the necessary information.")]
            get;
            set;
        }
    }
#pragma warning restore 1591
}
