/*
 * Declares the COM-visible contract for a complete published dataset: its name, metadata, class
 * identifier, configuration version, extension fields, folder path and the source that produces
 * its values. It takes the member list of _UAPublishedDataSetElement through MembersFrom and adds
 * DataSetSourceElement and DataSetFolderPath. The source is held through
 * _UAPublishedDataSetSourceElement, whose As... methods let a client find out whether it lists
 * variables or events. The class identifier is offered three ways: a presence flag, a Guid, and a
 * string form.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
#pragma warning disable 1591

    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAPublishedDataSetData"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("453E8464-E93B-413F-B99D-C95F34F8CCA6")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAPublishedDataSetElement))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("Represents a published dataset in the PubSub configuration.")]
    public interface _UAPublishedDataSetData
    {
        /// <summary>
        /// Declared again for COM clients, because a COM interface does not pass on System.Object
        /// members.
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
        /// DispId 0 makes this the automation default member, and its value is tied to ToString.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(object.ToString))]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// The setter accepts null while the getter promises a non-null name, so implementations
        /// must map null to a value.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string Name { [System.ComponentModel.Description("Name of the published dataset.")] get; [JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// Getter is marked non-null; the setter has no null annotation.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        UADataSetMetaData DataSetMetaData { [System.ComponentModel.Description("Describes the content and semantic of a dataset.")] get; set; }

        /// <summary>
        /// Unlike the metadata and version properties, this one is marked as possibly null, so a
        /// dataset may have no source and readers have to handle null.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        _UAPublishedDataSetSourceElement DataSetSourceElement { [System.ComponentModel.Description("The dataset source element for this published dataset.")] get; set; }

        /// <summary>
        /// The folder path is held as a collection of strings, one item per entry, rather than as
        /// one delimited string; no item may be null.
        /// </summary>
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.Collections.Specialized.StringCollection DataSetFolderPath { [System.ComponentModel.Description("Path of the dataset folder in which this published dataset resides.")] get; set; }

        /// <summary>
        /// Has no setter: callers can test it before reading DataSetClassId but cannot change it
        /// directly.
        /// </summary>
        bool HasDataSetClassId { [System.ComponentModel.Description("Determines whether data set class Id is provided with the published dataset.")] get; }

        /// <summary>
        /// VBScriptCompatible(false) marks the Guid form as unusable from VBScript;
        /// DataSetClassIdString carries the same identifier as a string for those clients.
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.Guid DataSetClassId { [System.ComponentModel.Description("The globally unique identifier of the class of the dataset.")] get; set; }

        /// <summary>
        /// A null assignment is allowed on input, but reading always yields a non-null string.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string DataSetClassIdString { [System.ComponentModel.Description("The globally unique identifier of the class of the dataset, expressed as a string.")] get; [JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// Non-null on read; assigning replaces the version object.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        UAConfigurationVersion ConfigurationVersion { [System.ComponentModel.Description("The configuration version for the current configuration of the dataset.")] get; set; }

        /// <summary>
        /// Non-null on read; assigning replaces the whole dictionary of extension fields.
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
