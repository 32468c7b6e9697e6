using System.Linq;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Utilities;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.OperationModel.Implementation;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation
{
    /// <summary>
    /// Implementation of the <see cref="IUAPubSubConfiguration"/> functionality (in-memory version).
    /// </summary>
    // ReSharper disable once MemberCanBeInternal
    internal class UAPubSubMemoryConfiguration : UAReadOnlyPubSubMemoryConfiguration, IUAPubSubConfiguration
    {
        /// <summary>
        /// Creates an object; default constructor.
        /// </summary>
        public UAPubSubMemoryConfiguration()
        {
        }

        /// <summary>
        /// Creates an object; constructor using <see cref="ConfigurationData"/>.
        /// </summary>
        /// <param name="configurationData">The configuration data.</param>
        public UAPubSubMemoryConfiguration([NotNull] UAPubSubConfigurationData configurationData)
            : base(Check.PassThroughNonNull(configurationData, nameof(configurationData)))
        {
        }

        /// <summary>
        /// Adds a new subfolder.
        /// </summary>
        /// <param name="dataSetFolderPath">The path to the folder where the folder is to be added to.</param>
        /// <param name="dataSetFolderName">The name of the new subfolder.</param>
        /// <exception cref="UALogicalException">The required connection does not exist.</exception>
        [Throws(typeof(UALogicalException))]
        public void AddDataSetFolder([NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath, string dataSetFolderName)
        {
            // The folder lookup runs first, so an unresolved path throws before anything is
            // changed.
            var dataSetFolderData = GetDataSetFolderData(dataSetFolderPath);
            dataSetFolderData.Subfolders.AddNew(new UADataSetFolderData(dataSetFolderName));
        }

        /// <summary>
        /// Configures PublishedDataItems in the specified <see cref="PublishedDataSet">PublishedDataSet</see>.
        /// </summary>
        /// <param name="dataSetFolderPath">The path to the folder where the PublishedDataSet is located.</param>
        /// <param name="publishedDataSetName">The name of the PublishedDataSet.</param>
        /// <param name="dataItemsToAdd">The PublishedDataItems to add.</param>
        /// <exception cref="UALogicalException">The required PublishedDataSet does not exist.</exception>
        [Throws(typeof(UALogicalException))]
        public (UAConfigurationVersion ConfigurationVersion, UAStatusCode[] AddResults) AddPublishedDataItems(
            [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName,
            [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<(
                string fieldNameAlias,
                UADataSetFieldFlags flags,
                UAPublishedVariableData publishedVariableData
            )> dataItemsToAdd
        )
        {
            // The folder is resolved before the data set is built, so a bad path throws
            // UALogicalException and leaves the configuration unchanged.
            var dataSetFolderData = GetDataSetFolderData(dataSetFolderPath);
            // A new data set is always created, so this call cannot extend a data set that already
            // exists under the same name.
            var publishedDataSetData = new UAPublishedDataSetData(publishedDataSetName);
            var fieldMetaDataCollection = publishedDataSetData.DataSetMetaData.Fields;
            foreach (var dataItemToAdd in dataItemsToAdd)
            {
                // Only the alias is used here; the flags and the published variable data of each
                // item are not stored in the field metadata.
                var (fieldNameAlias, _, _) = dataItemToAdd;
                // Field metadata is unique by alias: a repeated alias in dataItemsToAdd adds one
                // field only, yet still gets its own status entry in the result. For example,
                // aliases "A", "B", "A" give two fields and three statuses.
                if (!fieldMetaDataCollection.Any(data => data.Name == fieldNameAlias))
                {
                    fieldMetaDataCollection.AddNew(new UAFieldMetaData(fieldNameAlias));
                }
            }
            // The data set is attached to the folder before its path is recorded, so a lookup
            // through the recorded path finds a data set that is already in place.
            dataSetFolderData.PublishedDataSets.AddNew(publishedDataSetData);
            // The folder path is recorded under the data set name so the data set can be found
            // again by name alone. The path is copied with ToArray so later changes to the
            // caller's list do not alter the stored path.
            PublishedDataSetFolderPathDictionary.AddNew(publishedDataSetName, dataSetFolderPath.ToArray());

            // Every data item is reported as succeeded with one status per input item, in input
            // order, so the array length equals dataItemsToAdd.Count; a fresh
            // UAConfigurationVersion is returned rather than one derived from the stored data set.
            return (new UAConfigurationVersion(), ArrayUtilities.Repeat((UAStatusCode)UASeverity.GoodOrSuccess, dataItemsToAdd.Count));
        }

        /// <summary>
        /// Configures PublishedEvents in the specified <see cref="PublishedDataSet">PublishedDataSet</see>.
        /// </summary>
        /// <param name="dataSetFolderPath">The path to the folder where the PublishedDataSet is located.</param>
        /// <param name="publishedDataSetName">The name of the PublishedDataSet.</param>
        /// <param name="eventNotifier">The event notifier for the added events.</param>
        /// <param name="eventsToAdd">The PublishedEvents to add. The item is composed of field name alias and <see cref="UASimpleAttributeOperand"/>.</param>
        /// <param name="contentFilter">The event content filter.</param>
        /// <exception cref="UALogicalException">The required PublishedDataSet does not exist.</exception>
        [Throws(typeof(UALogicalException))]
        public UAConfigurationVersion AddPublishedEvents(
            [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName,
            UANodeId eventNotifier,
            [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<(string fieldNameAlias, UASimpleAttributeOperand selectedField)> eventsToAdd,
            UAEventFilter contentFilter
            )
        {
            var dataSetFolderData = GetDataSetFolderData(dataSetFolderPath);
            // Only an empty data set is created; the event notifier, the selected event fields and
            // the content filter are not stored.
            dataSetFolderData.PublishedDataSets.AddNew(new UAPublishedDataSetData(publishedDataSetName));
            // As with data items, the path is copied and stored under the data set name.
            PublishedDataSetFolderPathDictionary.AddNew(publishedDataSetName, dataSetFolderPath.ToArray());
            return new UAConfigurationVersion();
        }

        /// <summary>
        /// Adds a new <see cref="PubSubConnection">PubSubConnection</see>.
        /// </summary>
        /// <param name="pubSubConnectionElement">The new <see cref="PubSubConnection">PubSubConnection</see>'s element.</param>
        public void AddPubSubConnectionElement([NotNull] UAPubSubConnectionElement pubSubConnectionElement)
        {
            // Connections hang directly off the root configuration data, so no lookup is needed
            // and no exception is declared.
            ConfigurationData.Connections.AddNew(new UAPubSubConnectionData(pubSubConnectionElement));
        }

        /// <summary>
        /// Adds a new <see cref="DataSetWriter">DataSetWriter</see>.
        /// </summary>
        /// <param name="pubSubConnectionName">The <see cref="PubSubConnection">PubSubConnection</see>'s name.</param>
        /// <param name="writerGroupName">The <see cref="WriterGroup">WriterGroup</see>'s name.</param>
        /// <param name="dataSetWriterElement">The new <see cref="DataSetWriter">DataSetWriter</see>'s element.</param>
        /// <exception cref="UALogicalException">The required connection does not exist.</exception>
        [Throws(typeof(UALogicalException))]
        public void AddDataSetWriterElement(string pubSubConnectionName, string writerGroupName, [NotNull] UADataSetWriterElement dataSetWriterElement)
        {
            // The lookup needs both the connection and the writer group; if either cannot be
            // found, nothing is added.
            var data = GetWriterGroupData(pubSubConnectionName, writerGroupName);
            data.DataSetWriters.AddNew(new UADataSetWriterData(dataSetWriterElement));
        }

        /// <summary>
        /// Adds a new <see cref="WriterGroup">WriterGroup</see>.
        /// </summary>
        /// <param name="pubSubConnectionName">The <see cref="PubSubConnection">PubSubConnection</see>'s name.</param>
        /// <param name="writerGroupElement">The new <see cref="WriterGroup">WriterGroup</see>'s element.</param>
        /// <exception cref="UALogicalException">The required connection does not exist.</exception>
        [Throws(typeof(UALogicalException))]
        public void AddWriterGroupElement(string pubSubConnectionName, [NotNull] UAWriterGroupElement writerGroupElement)
        {
            // The connection is looked up by name; the new writer group is appended to that
            // connection's own list.
            var data = GetPubSubConnectionData(pubSubConnectionName);
            data.WriterGroups.AddNew(new UAWriterGroupData(writerGroupElement));
        }
    }
}
