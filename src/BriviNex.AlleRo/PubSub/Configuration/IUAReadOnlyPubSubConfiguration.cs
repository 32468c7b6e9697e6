using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
#if DESIGN
#endif
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

using BriviNex.BaseLib.OperationModel;

#pragma warning disable 419 // SEE ALSO references in comments can't be resolved.

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Provides read-only access to OPC UA PubSub configuration.
    /// </summary>
    [ComVisible(false)]
    [Description("Provides read-only access to OPC UA PubSub configuration.")]
    public interface IUAReadOnlyPubSubConfiguration
    {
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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="pubSubConnectionName"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        UAPubSubConnectionElement FindConnectionElement([NotNull] string pubSubConnectionName);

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="pubSubConnectionName"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        UADataSetWriterElement FindDataSetWriterElement([NotNull] string pubSubConnectionName, [NotNull] string writerGroupName,
            [NotNull] string dataSetWriterName);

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="publishedDataSetName"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        UAPublishedDataSetElement FindPublishedDataSetElement([NotNull] string publishedDataSetName,
            [CanBeNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="pubSubConnectionName"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        UAWriterGroupElement FindWriterGroupElement([NotNull] string pubSubConnectionName,
            [NotNull] string writerGroupName);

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="publishedDataSetName"/> or <paramref name="extensionFieldQualifiedNameList"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        [PublicAPI]
        [NotNull]
        [ItemNotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException))]
        ValueResult[] GetMultipleExtensionFieldValues([NotNull] string publishedDataSetName,
            [CanBeNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath,
            [NotNull, ItemNotNull] IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList);

        /// <summary>
        /// Gets the element representing the root of the PubSub configuration.
        /// </summary>
        ///
        /// <returns>
        /// The root PubSub configuration element.
        /// </returns>
        ///
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [NotNull]
        [Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        UAPubSubConfigurationElement GetPubSubConfigurationElement();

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="publishedDataSetName"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement([NotNull] string publishedDataSetName,
            [CanBeNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="dataSetFolderPath"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        bool HasDataSetFolder([ItemNotNull, NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string dataSetFolderName);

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
        ///
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        bool HasExtensionField([NotNull] string publishedDataSetName, [CanBeNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath,
            [NotNull] UAQualifiedName extensionFieldQualifiedName);

        /// <summary>
        /// Gets names of the PubSub connections in the configuration.
        /// </summary>
        ///
        /// <returns>
        /// String collection containing connection names.
        /// </returns>
        ///
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        StringCollection ListConnectionNames();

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="dataSetFolderPath"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        StringCollection ListDataSetFolderNames([NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="pubSubConnectionName"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        StringCollection ListDataSetWriterNames([NotNull] string pubSubConnectionName, [NotNull] string writerGroupName);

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
        /// Array of dataset writer locators.
        /// </returns>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="publishedDataSetName"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        UADataSetWriterLocator[] ListDataSetWriterLocators([NotNull] string publishedDataSetName,
            [CanBeNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

        /// <summary>
        /// Gets the qualified names of the extension fields on the specified published dataset.
        /// </summary>
        ///
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to work on.
        /// </param>
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder to work with. <b>null</b> for root level.
        /// </param>
        ///
        /// <returns>
        /// UA qualified name set.
        /// </returns>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="publishedDataSetName"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        UAQualifiedNameSet ListExtensionFieldQualifiedNames([NotNull] string publishedDataSetName,
            [CanBeNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="dataSetFolderPath"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        StringCollection ListPublishedDataSetNames([NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, bool recursive);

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
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="pubSubConnectionName"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        /// <exception cref="UALogicalException">
        /// Logical exception caused by OPC-UA status code.
        /// <seealso cref="UAException"/>
        /// </exception>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(UAException)), Throws(typeof(UALogicalException))]
        StringCollection ListWriterGroupNames([NotNull] string pubSubConnectionName);
    }
}
