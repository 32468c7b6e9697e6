using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel;

/// <summary>
/// Interface representing read-only PubSub configuration and variables that can be
/// accessed via this configuration.
/// </summary>
[PublicAPI]
public interface IUAReadOnlyPubSubConfiguration
{
    /// <summary>
    /// Finds connection element within the configuration, by the connection name.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the connection element to find.</param>
    /// <returns>
    /// The <see cref="UAPubSubConnectionElement"/> corresponding to the connection name.
    /// If no such element exists, returns <c>null</c>.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    UAPubSubConnectionElement FindConnectionElement([NotNull] string pubSubConnectionName);

    /// <summary>
    /// Finds dataset writer element within the configuration, by its connection and group name and dataset writer name.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the connection parent element of the group element to find.</param>
    /// <param name="writerGroupName">Name of the group parent element of the dataset writer element to find.</param>
    /// <param name="dataSetWriterName">Name of the dataset writer element to find.</param>
    /// <returns>
    /// The <see cref="UADataSetWriterElement"/> corresponding to the specified names.
    /// If no such element exists, returns <c>null</c>.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    UADataSetWriterElement FindDataSetWriterElement(
        [NotNull] string pubSubConnectionName,
        [NotNull] string writerGroupName,
        [NotNull] string dataSetWriterName);

    /// <summary>
    /// Finds PublishedDataSet element within the configuration, by its folder path and dataset name.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to find.</param>
    /// <returns>
    /// The <see cref="UAPublishedDataSetElement"/> corresponding to the specified names.
    /// If no such element exists, returns <c>null</c>.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    UAPublishedDataSetElement FindPublishedDataSetElement(
        [CanBeNull] IReadOnlyList<string> dataSetFolderPath,
        [NotNull] string publishedDataSetName);

    /// <summary>
    /// Finds writer group element within the configuration, by its connection and group name.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the connection parent element of the group element to find.</param>
    /// <param name="writerGroupName">Name of the group element to find.</param>
    /// <returns>
    /// The <see cref="UAWriterGroupElement"/> corresponding to the specified names.
    /// If no such element exists, returns <c>null</c>.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    UAWriterGroupElement FindWriterGroupElement([NotNull] string pubSubConnectionName, [NotNull] string writerGroupName);

    /// <summary>
    /// Gets the dataset folder names for given folder path within the configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <returns>
    /// All the names of dataset folders within the specified dataset folder.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    StringCollection GetDataSetFolderNames([NotNull] IReadOnlyList<string> dataSetFolderPath);

    /// <summary>
    /// Gets the dataset writer names for dataset within the configuration.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the connection parent element of the group element.</param>
    /// <param name="writerGroupName">Name of the writer group element.</param>
    /// <returns>
    /// All the names of dataset writers within specified writer group.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    StringCollection GetDataSetWriterNames([NotNull] string pubSubConnectionName, [NotNull] string writerGroupName);

    /// <summary>
    /// Gets the locators of the dataset writers for the published dataset within the configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to find.</param>
    /// <returns>
    /// The locators of the dataset writers for the specified published dataset.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    (string, string, string)[] GetDataSetWriterLocators(
        [CanBeNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName);

    /// <summary>
    /// Gets all <see cref="ExtensionField"/> element QualifiedNames within the configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to find.</param>
    /// <returns>
    /// All qualified names of extension fields.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    UAQualifiedNameSet GetExtensionFieldQualifiedNames(
        [CanBeNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName);

    /// <summary>
    /// Gets multiple extension field values from configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to read from.</param>
    /// <param name="extensionFieldQualifiedNameList">
    /// Extension field qualified names to get values for. A null value gets into the output array in place of an exception.
    /// </param>
    /// <returns>
    /// The resulting array of <see cref="ValueResult"/>.
    /// In case of a failed <see cref="ValueResult"/>, the exception details are contained in its
    /// <see cref="OperationResult.Exception"/> property.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    ValueResult[] GetMultipleExtensionFieldValues(
        [CanBeNull] IReadOnlyList<string> dataSetFolderPath,
        [NotNull] string publishedDataSetName,
        [NotNull] IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList);

    /// <summary>
    /// Gets published dataset names within given dataset folder.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="recursive">Indication whether the search for datasets should be recursive.</param>
    /// <returns>
    /// All the names of published datasets within specified dataset folder
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    StringCollection GetPublishedDataSetNames([NotNull] IReadOnlyList<string> dataSetFolderPath, bool recursive);

    /// <summary>
    /// Gets the dataset source element within the configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to find.</param>
    /// <returns>
    /// <see cref="UAPublishedDataSetSourceElement"/> of the referenced <see cref="UAPublishedDataSetElement"/>.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement(
        [CanBeNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName);

    /// <summary>
    /// Gets the <see cref="UAPubSubConfigurationElement"/>.
    /// </summary>
    /// <returns>
    /// The <see cref="UAPubSubConfigurationElement"/> of this configuration.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    UAPubSubConfigurationElement GetPubSubConfigurationElement();

    /// <summary>
    /// Gets the PubSub connection names.
    /// </summary>
    /// <returns>
    /// A <see cref="StringCollection"/> of names of all connections.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    StringCollection GetPubSubConnectionNames();

    /// <summary>
    /// Gets the writer group names for connection within the configuration.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the connection parent element of the group element.</param>
    /// <returns>
    /// All the names of writer groups within specified connection.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    StringCollection GetWriterGroupNames([NotNull] string pubSubConnectionName);

    /// <summary>
    /// Gets whether dataset folder exists within dataset folder.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="dataSetFolderName">Dataset folder name.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    bool HasDataSetFolder([NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string dataSetFolderName);

    /// <summary>
    /// Gets whether extension field with specified qualified name exists within the configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to find.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    bool HasExtensionField(
        [CanBeNull] IReadOnlyList<string> dataSetFolderPath,
        [NotNull] string publishedDataSetName,
        [NotNull] UAQualifiedName extensionFieldQualifiedName);
}
