using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation;

/// <summary>
/// Interface representing (potentially read-write) PubSub configuration.
/// </summary>
[PublicAPI]
internal interface IUAPubSubConfiguration : IUAReadOnlyPubSubConfiguration
{
    /// <summary>
    /// Adds a dataset folder to the specified dataset path.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="dataSetFolderName">Dataset folder name.</param>
    [Throws(typeof(UAException))]
    void AddDataSetFolder([NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string dataSetFolderName);

    /// <summary>
    /// Adds a dataset writer element to the configuration.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the connection parent element of the group element.</param>
    /// <param name="writerGroupName">Name of the writer group element.</param>
    /// <param name="dataSetWriterElement">Element containing configuration settings of the dataset writer.</param>
    [Throws(typeof(UAException))]
    void AddDataSetWriterElement(
        [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName,
        [NotNull] UADataSetWriterElement dataSetWriterElement);

    /// <summary>
    /// Adds a PublishedDataItems to element within the configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to find.</param>
    /// <param name="dataItemsToAdd">New dataset field definition list to be added to existing fields.</param>
    /// <returns>
    /// New value of the dataset configuration version and StatusCodeArray element for result of adding each new field.
    /// </returns>
    [Throws(typeof(UAException))]
    (UAConfigurationVersion, UAStatusCode[]) AddPublishedDataItems(
        [NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName,
        [NotNull] IReadOnlyList<(string, UADataSetFieldFlags, UAPublishedVariableData)> dataItemsToAdd);

    /// <summary>
    /// Adds a PublishedDataItems template to element within the configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to find.</param>
    /// <param name="dataSetMetaData">Template metadata for the dataset to be used on publisher side.</param>
    /// <param name="variableToAdd">Variables that have to be published for this PublishedDataItems object.</param>
    /// <returns>
    /// StatusCodeArray element for result of adding each new field.
    /// </returns>
    [NotNull]
    [Throws(typeof(UAException))]
    UAStatusCode[] AddPublishedDataItemsTemplate(
        [NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName,
        [NotNull] UADataSetMetaData dataSetMetaData,
        [NotNull] IReadOnlyList<UAPublishedVariableData> variableToAdd);

    /// <summary>
    /// Adds a PublishedEvents to element within the configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to find.</param>
    /// <param name="eventNotifier">Event notifier for which events are mapped.</param>
    /// <param name="eventsToAdd">New event selectClause definition list to be added to existing fields.</param>
    /// <param name="contentFilter">Event filter for this single event notifier.</param>
    /// <returns>
    /// New value of the dataset configuration version.
    /// </returns>
    [Throws(typeof(UAException))]
    UAConfigurationVersion AddPublishedEvents(
        [NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName,
        [NotNull] UANodeId eventNotifier,
        [NotNull] IReadOnlyList<(string, UASimpleAttributeOperand)> eventsToAdd,
        [NotNull] UAEventFilter contentFilter);

    /// <summary>
    /// Adds a PublishedEvents template to element within the configuration.
    /// </summary>
    /// <param name="dataSetFolderPath">Path (list of pre-order sequence of folder names) to the folder used to organize datasets.</param>
    /// <param name="publishedDataSetName">Name of the published dataset element to find.</param>
    /// <param name="dataSetMetaData">Template metadata for the dataset to be used on publisher side.</param>
    /// <param name="eventNotifier">Event notifier for which events are mapped.</param>
    /// <param name="selectedFields">Selected event field definition list.</param>
    /// <param name="contentFilter">Event filter for this single event notifier.</param>
    [Throws(typeof(UAException))]
    void AddPublishedEventsTemplate(
        [NotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName,
        [NotNull] UADataSetMetaData dataSetMetaData, [NotNull] UANodeId eventNotifier,
        [NotNull] IReadOnlyList<UASimpleAttributeOperand> selectedFields,
        [NotNull] UAEventFilter contentFilter);

    /// <summary>
    /// Adds a PubSub connection element to the configuration.
    /// </summary>
    /// <param name="pubSubConnectionElement">
    /// Element containing configuration settings for the PubSub connection.
    /// </param>
    [Throws(typeof(UAException))]
    void AddPubSubConnectionElement([NotNull] UAPubSubConnectionElement pubSubConnectionElement);

    /// <summary>
    /// Adds a writer group element to the configuration.
    /// </summary>
    /// <param name="pubSubConnectionName">Name of the connection parent element of the group element.</param>
    /// <param name="writerGroupElement">
    /// Element containing configuration settings for the writer group.
    /// </param>
    [Throws(typeof(UAException))]
    void AddWriterGroupElement(
        [NotNull] string pubSubConnectionName, [NotNull] UAWriterGroupElement writerGroupElement);
}
