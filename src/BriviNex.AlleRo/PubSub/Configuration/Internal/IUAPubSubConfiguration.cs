using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

#if DESIGN
#endif
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.OperationModel;

#pragma warning disable 419 // SEE ALSO references in comments can't be resolved.

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Internal
{
    /// <summary>
    /// Provides read and write access to OPC UA PubSub configuration.
    /// </summary>
    [ComVisible(false)]
    public interface IUAPubSubConfiguration: IUAReadOnlyPubSubConfiguration
    {
        /// <summary>
        /// Adds a dataset folder to the configuration.
        /// </summary>
        ///
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder to add in.
        /// </param>
        /// <param name="dataSetFolderName">
        /// Name of the dataset folder to add.
        /// </param>
        ///
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        [Throws(typeof(UAException))]
        void AddDataSetFolder([NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string dataSetFolderName);

        /// <summary>
        /// Adds a dataset writer to the configuration.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">Name of the PubSub connection of the writer group containing the dataset writer to add.</param>
        /// <param name="writerGroupName">Name of the writer group containing the dataset writer to add.</param>
        /// <param name="dataSetWriterElement">Element of the dataset writer to add.</param>
        ///
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        [Throws(typeof(UAException))]
        void AddDataSetWriterElement([NotNull] string pubSubConnectionName, [NotNull] string writerGroupName,
            [NotNull] UADataSetWriterElement dataSetWriterElement);

        /// <summary>
        /// Adds published data items to a specified published dataset.
        /// </summary>
        ///
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset.
        /// </param>
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to work on.
        /// </param>
        /// <param name="dataItemsToAdd">
        /// Items to add: item identifiers (string), data set field flags and published variable data.
        /// </param>
        ///
        /// <returns>
        /// Configuration version and operation results.
        /// </returns>
        ///
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        [Throws(typeof(UAException))]
        [PublicAPI]
        (UAConfigurationVersion configurationVersion, UAStatusCode[] addResults) AddPublishedDataItems(
            [NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName,
            [NotNull] IReadOnlyList<(string fieldNameAlias, UADataSetFieldFlags dataSetFieldFlags,
            UAPublishedVariableData publishedVariableData)> dataItemsToAdd);

        /// <summary>
        /// Adds published events to a specified published dataset.
        /// </summary>
        ///
        /// <param name="dataSetFolderPath">
        /// Path to the dataset folder containing the published dataset.
        /// </param>
        /// <param name="publishedDataSetName">
        /// Name of the published dataset to work on.
        /// </param>
        /// <param name="eventNotifier">
        /// Node identifier of the event notifier to collect events from.
        /// This must match any event notifier on the event filter.
        /// </param>
        /// <param name="eventsToAdd">
        /// Display names and simple attribute operands of the event fields to add.
        /// </param>
        /// <param name="contentFilter">
        /// The event content filter.
        /// </param>
        ///
        /// <returns>
        /// Configuration version.
        /// </returns>
        ///
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        [Throws(typeof(UAException))]
        [PublicAPI]
        [NotNull]
        UAConfigurationVersion AddPublishedEvents(
            [NotNull, ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string publishedDataSetName,
            [NotNull] UANodeId eventNotifier, [NotNull] IReadOnlyList<(string fieldNameAlias,
                        UASimpleAttributeOperand browsePath)> eventsToAdd, [NotNull] UAEventFilter contentFilter);

        /// <summary>
        /// Adds a PubSub connection to the configuration.
        /// </summary>
        ///
        /// <param name="pubSubConnectionElement">
        /// UA PubSub connection element to add.
        /// </param>
        ///
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        [Throws(typeof(UAException))]
        void AddPubSubConnectionElement([NotNull] UAPubSubConnectionElement pubSubConnectionElement);

        /// <summary>
        /// Adds a writer group to the configuration.
        /// </summary>
        ///
        /// <param name="pubSubConnectionName">Name of the PubSub connection containing the writer group to add.</param>
        /// <param name="writerGroupElement">Element of writer group to add.</param>
        ///
        /// <exception cref="UAException">
        /// Operational exception.
        /// <seealso cref="UAException"/>
        /// </exception>
        [Throws(typeof(UAException))]
        void AddWriterGroupElement([NotNull] string pubSubConnectionName, [NotNull] UAWriterGroupElement writerGroupElement);
    }
}
