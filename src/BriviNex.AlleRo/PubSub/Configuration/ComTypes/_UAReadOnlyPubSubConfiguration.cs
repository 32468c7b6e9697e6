using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
#if DESIGN
#endif
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Provides read-only access to OPC UA PubSub configuration.
    /// </summary>
    [Guid("FB78014B-B3E9-49D8-9D69-B235BB4A168E"), CLSCompliant(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    [Description("Provides read-only access to OPC UA PubSub configuration.")]
    [InterfaceKind(ComInterfaceKind.NewDesign)]
    public interface _UAReadOnlyPubSubConfiguration
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull, ThrowsNothing, Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        /// Returns string representation of this object that fully identifies the type and the value.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(Object), nameof(Object.ToString)), CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Finds a PubSub connection by its name.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">
        /// Name of the PubSub connection to look for.
        /// </param>
        ///
        /// <returns>
        /// PubSub connection element if found, <b>null</b> otherwise.
        /// </returns>
        [CanBeNull, Throws(typeof(Exception))]
        [Description("Finds a PubSub connection by its name.")]
        UAPubSubConnectionElement FindConnectionElement([CanBeNull] string pubSubConnectionName);

        /// <summary>
        /// Finds a dataset writer by its name.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">
        /// Name of the PubSub connection to look for.
        /// </param>
        /// <param name="writerGroupName">
        /// Name of the writer group to look for.
        /// </param>
        /// <param name="dataSetWriterName">
        /// Name of the dataset writer to look for.
        /// </param>
        ///
        /// <returns>
        /// Dataset writer element if found, <b>null</b> otherwise.
        /// </returns>
        [CanBeNull, Throws(typeof(Exception))]
        [Description("Finds a dataset writer by its name.")]
        UADataSetWriterElement FindDataSetWriterElement([CanBeNull] string pubSubConnectionName, [CanBeNull] string writerGroupName,
            [CanBeNull] string dataSetWriterName);

        /// <summary>
        /// Finds a published dataset by its name in an optionally specified dataset folder.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to look for.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder to search for the published dataset in.
        /// </param>
        ///
        /// <returns>
        /// Published dataset element if found, <b>null</b> otherwise.
        /// </returns>
        [CanBeNull, Throws(typeof(Exception))]
        [Description("Finds a published dataset by its name in an optionally specified dataset folder.")]
        UAPublishedDataSetElement FindPublishedDataSetElement([CanBeNull] string publishedDataSetName,
            [CanBeNull] object dataSetFolderPath);

        /// <summary>
        /// Finds a writer group by its name.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">
        /// Name of the PubSub connection to look for.
        /// </param>
        /// <param name="writerGroupName">
        /// Name of the writer group to look for.
        /// </param>
        ///
        /// <returns>
        /// Writer group element if found, <b>null</b> otherwise.
        /// </returns>
        [CanBeNull, Throws(typeof(Exception))]
        [Description("Finds a writer group by its name.")]
        UAWriterGroupElement FindWriterGroupElement([CanBeNull] string pubSubConnectionName, [CanBeNull] string writerGroupName);

        /// <summary>
        /// Gets locators of all dataset writers in the PubSub configuration.
        /// </summary>
        ///
        /// <returns>
        /// Array of dataset writer locators.
        /// </returns>
        [NotNull, ItemNotNull]
        [Description("Gets locators of all dataset writers in the PubSub configuration.")]
        object[] ListAllDataSetWriterLocators();

        /// <summary>
        /// Gets the element for the PubSub connection with specified name.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">
        /// Name of the PubSub connection to get the element of.
        /// </param>
        ///
        /// <returns>
        /// Element for the PubSub connection.
        /// </returns>
        [NotNull, Throws(typeof(Exception))]
        [PublicAPI]
        [Description("Gets the element for the PubSub connection with specified name.")]
        UAPubSubConnectionElement GetConnectionElement([CanBeNull] string pubSubConnectionName);

        /// <summary>
        /// Gets the element for specified dataset writer.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">
        /// Name of the PubSub connection containing the dataset writer.
        /// </param>
        /// <param name="writerGroupName">
        /// Name of the writer group containing the dataset writer.
        /// </param>
        /// <param name="dataSetWriterName">
        /// Name of the dataset writer to get the element for.
        /// </param>
        ///
        /// <returns>
        /// Dataset writer element.
        /// </returns>
        [NotNull, Throws(typeof(Exception))]
        [PublicAPI]
        [Description("Gets the element for specified dataset writer.")]
        UADataSetWriterElement GetDataSetWriterElement([CanBeNull] string pubSubConnectionName,
            [CanBeNull] string writerGroupName, [CanBeNull] string dataSetWriterName);

        /// <summary>
        /// Gets the value of an extension field in specified published dataset.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to work on.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset. <b>null</b> for root level.
        /// </param>
        /// <param name="extensionFieldQualifiedName">
        /// Qualified name of the extension field to get the value of.
        /// </param>
        ///
        /// <returns>
        /// Extension field value.
        /// </returns>
        [CanBeNull, Throws(typeof(Exception))]
        [PublicAPI]
        [Description("Gets the value of an extension field in specified published dataset.")]
        object GetExtensionFieldValue([CanBeNull] string publishedDataSetName, [CanBeNull] object dataSetFolderPath,
            [NotNull] object extensionFieldQualifiedName);

        /// <summary>
        /// Gets values of multiple extension fields on a published dataset.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to work on.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset. <b>null</b> for root level.
        /// </param>
        /// <param name="extensionFieldQualifiedNameList">
        /// Qualified name list of the extension fields whose values to obtain.
        /// </param>
        ///
        /// <returns>
        /// Array of <see cref="ValueResult"/> instances encapsulating the value and any possible operation error status.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [PublicAPI]
        [Description("Gets values of multiple extension fields on a published dataset.")]
        object[] GetMultipleExtensionFieldValues([CanBeNull] string publishedDataSetName, [CanBeNull] object dataSetFolderPath,
            [NotNull] object extensionFieldQualifiedNameList);

        /// <summary>
        /// Gets published data items elements on the specified published dataset.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to get the published data items elements of.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset. <b>null</b> for root level.
        /// </param>
        ///
        /// <returns>
        /// Published data items elements.
        /// </returns>
        [NotNull, Throws(typeof(Exception))]
        [Description("Gets published data items elements on the specified published dataset.")]
        UAPublishedDataItemsElement GetPublishedDataItemsElement([CanBeNull] string publishedDataSetName,
            [CanBeNull] object dataSetFolderPath);

        /// <summary>
        /// Get the element for the specified published dataset.
        /// </summary>
        ///
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset. <b>null</b> for root level.
        /// </param>
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to get the element for.
        /// </param>
        ///
        /// <returns>
        /// Published dataset element.
        /// </returns>
        [NotNull, Throws(typeof(Exception))]
        [PublicAPI]
        [Description("Get the element for the specified published dataset.")]
        UAPublishedDataSetElement GetPublishedDataSetElement([CanBeNull] object dataSetFolderPath,
            [CanBeNull] string publishedDataSetName);

        /// <summary>
        /// Gets the published dataset source element for a specified published dataset.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to get the source element for.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset. <b>null</b> for root level.
        /// </param>
        ///
        /// <returns>
        /// The published dataset source element.
        /// </returns>
        [CanBeNull, Throws(typeof(Exception))]
        [Description("Gets the published dataset source element for a specified published dataset.")]
        _UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement([CanBeNull] string publishedDataSetName,
            [CanBeNull] object dataSetFolderPath);

        /// <summary>
        /// Gets the published events elements for the specified published dataset.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder. <b>null</b> or empty for root level.
        /// </param>
        ///
        /// <returns>
        /// Published events elements.
        /// </returns>
        [NotNull, Throws(typeof(ArgumentNullException)), Throws(typeof(Exception))]
        [Description("Gets the published events elements for the specified published dataset.")]
        UAPublishedEventsElement GetPublishedEventsElement([CanBeNull] string publishedDataSetName, [CanBeNull] object dataSetFolderPath);

        /// <summary>
        /// Gets the PubSub configuration element.
        /// </summary>
        ///
        /// <returns>
        /// PubSub configuration element.
        /// </returns>
        [NotNull, Throws(typeof(Exception))]
        [Description("Gets the PubSub configuration element.")]
        UAPubSubConfigurationElement GetPubSubConfigurationElement();

        /// <summary>
        /// Gets the element for the specified writer group.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">
        /// Name of the PubSub connection containing the writer group.
        /// </param>
        /// <param name="writerGroupName">
        /// Name of the writer group to get the element for.
        /// </param>
        ///
        /// <returns>
        /// Writer group element.
        /// </returns>
        [NotNull, Throws(typeof(Exception))]
        [PublicAPI]
        [Description("Gets the element for the specified writer group.")]
        UAWriterGroupElement GetWriterGroupElement([CanBeNull] string pubSubConnectionName, [CanBeNull] string writerGroupName);

        /// <summary>
        /// Determines whether the specified dataset folder exists.
        /// </summary>
        ///
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the looked up dataset folder. <b>null</b> for root level.
        /// </param>
        /// <param name="dataSetFolderName">
        /// Name of the dataset folder to look up. Can be <b>null</b> to test the dataset folder path itself.
        /// </param>
        ///
        /// <returns>
        /// <b>true</b> if the specified dataset folder exists, <b>false</b> otherwise.
        /// </returns>
        [Throws(typeof(Exception))]
        [Description("Determines whether the specified dataset folder exists.")]
        bool HasDataSetFolder([NotNull] object dataSetFolderPath, [CanBeNull] string dataSetFolderName);

        /// <summary>
        /// Determines whether the published dataset has a specified extension field.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to work on.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset. <b>null</b> for root level.
        /// </param>
        /// <param name="extensionFieldQualifiedName">
        /// Qualified name of the extension field to look up.
        /// </param>
        ///
        /// <returns>
        /// <b>true</b> if the extension field exists, <b>false</b> otherwise.
        /// </returns>
        [Throws(typeof(Exception))]
        [PublicAPI]
        [Description("Determines whether the published dataset has a specified extension field.")]
        bool HasExtensionField([CanBeNull] string publishedDataSetName, [CanBeNull] object dataSetFolderPath,
            [NotNull] object extensionFieldQualifiedName);

        /// <summary>
        /// Gets locators of all dataset writers on specified PubSub connection.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">
        /// Name of the PubSub connection to work with. <b>null</b> to use first connection (if any).
        /// </param>
        ///
        /// <returns>
        /// Array of dataset writer locators.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [Description("Gets locators of all dataset writers on specified PubSub connection.")]
        object[] ListAllConnectionDataSetWriterLocators([CanBeNull] string pubSubConnectionName);

        /// <summary>
        /// Gets names of all published datasets in the PubSub configuration.
        /// </summary>
        ///
        /// <returns>
        /// String collection.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [PublicAPI]
        [Description("Gets names of all published datasets in the PubSub configuration.")]
        StringCollection ListAllPublishedDataSetNames();

        /// <summary>
        /// Gets the names of dataset folders in the PubSub configuration.
        /// </summary>
        ///
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder to work with. <b>null</b> for root level.
        /// </param>
        ///
        /// <returns>
        /// String collection containing the dataset folder names.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [Description("Gets the names of dataset folders in the PubSub configuration.")]
        StringCollection ListDataSetFolderNames([NotNull] object dataSetFolderPath);

        /// <summary>
        /// Gets the names of dataset writers on the specified PubSub connection.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">
        /// Name of the PubSub connection to work with. <b>null</b> to use first connection (if any).
        /// </param>
        /// <param name="writerGroupName">
        /// Name of the writer group to work with. <b>null</b> to use all writer groups.
        /// </param>
        ///
        /// <returns>
        /// String collection containing the dataset writer names.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [Description("Gets the names of dataset writers on the specified PubSub connection.")]
        StringCollection ListDataSetWriterNames([CanBeNull] string pubSubConnectionName, [CanBeNull] string writerGroupName);

        /// <summary>
        /// Gets the dataset writer locators for the specified published dataset.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to list the dataset writer locators for.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset. <b>null</b> for root level.
        /// </param>
        ///
        /// <returns>
        /// Dataset writer locators.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [Description("Gets the dataset writer locators for the specified published dataset.")]
        object[] ListDataSetWriterLocators([CanBeNull] string publishedDataSetName, [CanBeNull] object dataSetFolderPath);

        /// <summary>
        /// Gets the qualified names of the extension fields on the specified published dataset.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to list the extension field qualified names for.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset. <b>null</b> for root level.
        /// </param>
        ///
        /// <returns>
        /// UA qualified name set.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [PublicAPI]
        [Description("Gets the qualified names of the extension fields on the specified published dataset.")]
        UAQualifiedNameSet ListExtensionFieldQualifiedNames([CanBeNull] string publishedDataSetName, [CanBeNull] object dataSetFolderPath);

        /// <summary>
        /// Gets names of published datasets in a specified dataset folder.
        /// </summary>
        ///
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder to work with. <b>null</b> for root level.
        /// </param>
        /// <param name="recursive">
        /// <b>true</b> to recursively iterate through all subfolders. Otherwise, only immediate subfolders (if any) are iterated.
        /// </param>
        ///
        /// <returns>
        /// String collection.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [Description("Gets names of published datasets in a specified dataset folder.")]
        StringCollection ListPublishedDataSetNames([NotNull] object dataSetFolderPath, bool recursive);

        /// <summary>
        /// Gets names of the PubSub connections in the configuration.
        /// </summary>
        ///
        /// <returns>
        /// String collection containing connection names.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [Description("Gets names of the PubSub connections in the configuration.")]
        StringCollection ListConnectionNames();

        /// <summary>
        /// Gets names of the writer groups in the PubSub configuration.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">
        /// Name of the PubSub connection to work with. <b>null</b> to use first connection (if any).
        /// </param>
        ///
        /// <returns>
        /// String collection containing the writer group names.
        /// </returns>
        [NotNull, ItemNotNull, Throws(typeof(Exception))]
        [Description("Gets names of the writer groups in the PubSub configuration.")]
        StringCollection ListWriterGroupNames([CanBeNull] string pubSubConnectionName);

        /// <summary>
        /// Searches for the published dataset in the specified dataset folder and its subfolders (recursively),
        /// and returns the dataset folder path it is in.
        /// </summary>
        ///
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset. <b>null</b> for root level.
        /// </param>
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to search for.
        /// </param>
        ///
        /// <returns>
        /// Dataset folder path if found, <b>null</b> otherwise.
        /// </returns>
        [CanBeNull, ItemNotNull, Throws(typeof(Exception))]
        [Description("Searches for the published dataset in the specified dataset folder and its subfolders (recursively), " +
             "and returns the dataset folder path it is in.")]
        object[] SearchPublishedDataSet([NotNull] object dataSetFolderPath, [CanBeNull] string publishedDataSetName);
    }
}
