using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using Opc.Ua;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// "OPC UA PubSub" transport abstraction class.
    /// This object works as a combined client and server.
    /// Specific transports are represented by derived classes.
    /// </summary>
    [CLSCompliant(false)]
    [Designable]
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [SuppressMessage("ReSharper", "ThrowsStatementCompletionInspection")]
    [SuppressMessage("ReSharper", "ThrowsAttribute.WrongReason")]
    [SuppressMessage("ReSharper", "AccessToDisposedClosure", Justification = "Timers in publishing interval groups are canceled before the associated connection is disposed.")]
    public abstract class Transport : TransportBase
    {
        #region 'Properties' region

        /// <summary>
        /// Number of messages produced by the transport.
        /// </summary>
        [DefaultValue(0L)]
        [Description("Number of messages produced  by the transport.")]
        [DisplayName("Produced Message Count")]
        [ThrowsNothing]
        public abstract long ProducedMessageCount { get; }

        /// <summary>
        /// This sink is optional and may be null. When it is null, capture failures are simply not
        /// reported to it.
        /// </summary>
        [CanBeNull]
        [DefaultValue((string)null)]
        [Description("The sink for the captures received by the transport.")]
        [DisplayName("Capture Sink")]
        [ThrowsNothing]
        public ICaptureSink CaptureSink { get; set; }

        /// <summary>
        /// When this is null, data set readers and reader groups are not joined.
        /// </summary>
        [CanBeNull]
        [DefaultValue((string)null)]
        [Description("The sink for the data received by the transport.")]
        [DisplayName("Data Sink")]
        [ThrowsNothing]
        public IDataSink DataSink { get; set; }

        /// <summary>
        /// When this is null, writer groups and data set writers are not joined.
        /// </summary>
        [CanBeNull]
        [DefaultValue((string)null)]
        [Description("The source of the data sent by the transport.")]
        [DisplayName("Data Source")]
        [ThrowsNothing]
        public IDataSource DataSource { get; set; }

        [CanBeNull]
        [DefaultValue((string)null)]
        [Description("The sink for the discovery information received by the transport.")]
        [DisplayName("Discovery Sink")]
        [ThrowsNothing]
        public IDiscoverySink DiscoverySink { get; set; }

        [CanBeNull]
        [DefaultValue((string)null)]
        [Description("The sink for the metadata information received by the transport.")]
        [DisplayName("Metadata Sink")]
        [ThrowsNothing]
        public IMetaDataSink MetaDataSink { get; set; }

        [CanBeNull]
        [DefaultValue((string)null)]
        [Description("The source of the metadata sent by the transport.")]
        [DisplayName("Metadata Source")]
        [ThrowsNothing]
        public IMetaDataSource MetaDataSource { get; set; }

        [CanBeNull]
        [DefaultValue((string)null)]
        [Description("The source for the metadata information used by the transport.")]
        [DisplayName("Metadata Provider")]
        [ThrowsNothing]
        public IMetaDataProvider MetaDataProvider { get; set; }

        /// <summary>
        /// This handler is optional and may be null.
        /// </summary>
        [CanBeNull]
        [DefaultValue((string)null)]
        [Description("Handles error transitions of the reader.")]
        [DisplayName("Reader Error")]
        [ThrowsNothing]
        public IReaderError ReaderError { get; set; }

        #endregion

        #region 'Constructor' region

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="timing"> Provider of time queues. </param>
        /// <param name="systemClock"> Provider of the current date and time. </param>
        /// <param name="dataTypeSchemaHeader"> Schema for the encodeable data types. </param>
        /// <param name="pubSubConnectionData"> The connection data. </param>
        /// <param name="publishedDataSetDataCollection"> The published data sets in the connection. </param>
        /// <param name="serviceProvider"> Provider of services. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4")]
        [Throws(typeof(ArgumentNullException))]
        protected Transport([NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] [ItemCanBeNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection, [NotNull] IServiceProvider serviceProvider)
            : base(dataTypeSchemaHeader: Always.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)), pubSubConnectionData: Always.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                publishedDataSetDataCollection: Always.PassThroughNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)), serviceProvider: Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
            // Null checks of arguments
            Always.RequiresNotNull(timing, nameof(timing));
            // Timing and the system clock must be set before any group is joined; the timer
            // callback and the failure handlers read both without null checks.
            Always.RequiresNotNull(systemClock, nameof(systemClock));

            SystemClock = systemClock;
            Timing = timing;
        }

        #endregion

        #region 'Public services' region

        /// <summary>
        /// Register an existing data set reader for information retrieval.
        /// </summary>
        /// <param name="readerGroupData"> The reader group containing the specified data set reader. </param>
        /// <param name="dataSetReaderData"> The data set reader to be added. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void AddDataSetReader([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData)
        {
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
            // Disabled readers are rejected with an exception, not ignored.
            Always.Requires(dataSetReaderData.Enabled, "dataSetReaderData.Enabled");
            // The state must be started, which gives InvalidOperationException otherwise; all add
            // and remove calls share this rule.
            Always.RequiresState(IsStarted);

            // All join and disjoin calls are serialized on one lock, so the publishing timer
            // dictionary, which is not thread-safe, is only changed by one caller at a time. The
            // timer callback does not take this lock.
            lock (_serialize)
            {
                // Without a data sink the reader is silently not joined, and the preconditions
                // above have already passed.
                if (DataSink != null)
                {
                    JoinDataSetReader(readerGroupData, dataSetReaderData);
                }
            }
        }

        /// <summary>
        /// Register an existing data set writer for publishing.
        /// </summary>
        /// <param name="writerGroupData"> The writer group containing the specified data set writer. </param>
        /// <param name="dataSetWriterData"> The data set writer to be added. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void AddDataSetWriter([NotNull] WriterGroupDataType writerGroupData, [NotNull] DataSetWriterDataType dataSetWriterData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));
            // Disabled writers are rejected with an exception before the lock is taken.
            Always.Requires(dataSetWriterData.Enabled, "dataSetWriterData.Enabled");
            Always.RequiresState(IsStarted);

            lock (_serialize)
            {
                // Without a data source the writer is silently not joined, so no error is raised
                // when publishing is not configured.
                if (DataSource != null)
                {
                    JoinDataSetWriter(writerGroupData, dataSetWriterData);
                }
            }
        }

        /// <summary>
        /// Register an existing reader group for information retrieval.
        /// </summary>
        /// <param name="readerGroupData"> The reader group to be added. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void AddReaderGroup([NotNull] ReaderGroupDataType readerGroupData)
        {
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            // Only enabled reader groups can be added.
            Always.Requires(readerGroupData.Enabled, "readerGroupData.Enabled");
            Always.RequiresState(IsStarted);

            lock (_serialize)
            {
                // A reader group is joined only when a data sink is set, as for data set readers.
                // With DataSink null the call returns without joining anything.
                if (DataSink != null)
                {
                    JoinReaderGroup(readerGroupData);
                }
            }
        }

        /// <summary>
        /// Register an existing writer group for publishing.
        /// </summary>
        /// <param name="writerGroupData"> The writer group to be added. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void AddWriterGroup([NotNull] WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            // Only enabled writer groups can be added; a disabled group throws instead of being
            // skipped.
            Always.Requires(writerGroupData.Enabled, "writerGroupData.Enabled");
            Always.RequiresState(IsStarted);

            lock (_serialize)
            {
                // Without a data source no publishing timer is created for the group, and no
                // failure is reported.
                if (DataSource != null)
                {
                    JoinWriterGroup(writerGroupData);
                }
            }
        }

        /// <summary>
        /// Preprocess the data set.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        public virtual bool PreprocessDataSet([NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties, [NotNull] string messageMappingName,
            [NotNull] ref DataSetNotification newDataSetNotification)
        {
            // Null checks of arguments
            Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
            Always.RequiresNotNull(toolkitDataSetReaderDataCustomProperties, nameof(toolkitDataSetReaderDataCustomProperties));
            Always.RequiresNotNull(messageMappingName, nameof(messageMappingName));
            Always.RequiresNotNull(newDataSetNotification, nameof(newDataSetNotification));

            // The base accepts every data set unchanged. A false return from an override is meant
            // to let it drop the notification, and the ref lets it replace the notification.
            return true;
        }

        /// <summary>
        /// Preprocess the PublisherId and WriterGroupId.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        public virtual bool PreprocessPubSubLocators([NotNull] ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties,
            [NotNull] object origin, [NotNull] string expectedMessageMappingName, [NotNull] string expectedMessageTypeName, [NotNull] ref PubSubLocators pubSubLocators)
        {
            // Null checks of arguments
            Always.RequiresNotNull(toolkitDataSetReaderDataCustomProperties, nameof(toolkitDataSetReaderDataCustomProperties));
            Always.RequiresNotNull(origin, nameof(origin));
            Always.RequiresNotNull(expectedMessageMappingName, nameof(expectedMessageMappingName));
            Always.RequiresNotNull(expectedMessageTypeName, nameof(expectedMessageTypeName));
            Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));

            // The base keeps the locators as they are and accepts them. Overrides may rewrite them
            // through the ref.
            return true;
        }

        /// <summary>
        /// Preprocess metadata.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        public virtual bool PreprocessMetaData([NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties, [NotNull] string messageMappingName,
            [NotNull] ref MetaDataNotification newMetaDataNotification)
        {
            // Null checks of arguments
            Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
            Always.RequiresNotNull(toolkitDataSetReaderDataCustomProperties, nameof(toolkitDataSetReaderDataCustomProperties));
            Always.RequiresNotNull(messageMappingName, nameof(messageMappingName));
            Always.RequiresNotNull(newMetaDataNotification, nameof(newMetaDataNotification));

            // The base accepts metadata unchanged; overrides can replace it or refuse it.
            return true;
        }

        /// <summary>
        /// Unregister an existing data set reader from information retrieval.
        /// </summary>
        /// <param name="readerGroupData"> The reader group containing the specified data set reader. </param>
        /// <param name="dataSetReaderData"> The data set reader to be removed. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void RemoveDataSetReader([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData)
        {
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
            Always.RequiresState(IsStarted);

            lock (_serialize)
            {
                // Removal runs whether or not a sink is set, so the override has to handle a
                // reader that was never joined.
                DisjoinDataSetReader(readerGroupData, dataSetReaderData);
            }
        }

        /// <summary>
        /// Unregister an existing data set writer from publishing.
        /// </summary>
        /// <param name="writerGroupData"> The writer group containing the specified data set writer. </param>
        /// <param name="dataSetWriterData"> The data set writer to be removed. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void RemoveDataSetWriter([NotNull] WriterGroupDataType writerGroupData, [NotNull] DataSetWriterDataType dataSetWriterData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));
            Always.RequiresState(IsStarted);

            lock (_serialize)
            {
                // Removal runs whether or not a data source is set; the base implementation
                // accepts writers that were never joined.
                DisjoinDataSetWriter(writerGroupData, dataSetWriterData);
            }
        }

        /// <summary>
        /// Unregister a reader group for information retrieval.
        /// </summary>
        /// <param name="readerGroupData"> The reader group to be removed. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void RemoveReaderGroup([NotNull] ReaderGroupDataType readerGroupData)
        {
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            Always.RequiresState(IsStarted);

            lock (_serialize)
            {
                // Removal does not depend on a data sink being set.
                DisjoinReaderGroup(readerGroupData);
            }
        }

        /// <summary>
        /// Unregister a writer group for publishing.
        /// </summary>
        /// <param name="writerGroupData"> The writer group to be removed. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void RemoveWriterGroup([NotNull] WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresState(IsStarted);

            lock (_serialize)
            {
                // Removal is unconditional, so a group whose timer was never created, because no
                // source was set or timer creation failed, is handled as a no-op.
                DisjoinWriterGroup(writerGroupData);
            }
        }

        #endregion

        #region 'Agents' region

        /// <summary>
        /// Provider of the current date and time.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected ISystemClock SystemClock { get; }

        /// <summary>
        /// Provider of time queues.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected ITiming Timing { get; }

        #endregion

        #region 'Protected services' region

        /// <summary>
        /// Unregister an existing data set reader from information retrieval.
        /// </summary>
        /// <param name="readerGroupData"> The reader group containing the specified data set reader. </param>
        /// <param name="dataSetReaderData"> The data set reader to be removed. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected virtual void DisjoinDataSetReader([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData)
        {
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
            // The base only checks the preconditions; overrides that release reader resources
            // should call it, or repeat these checks.
            Always.RequiresState(IsStarted);
        }

        /// <summary>
        /// Unregister an existing data set writer from publishing.
        /// </summary>
        /// <param name="writerGroupData"> The writer group containing the specified data set writer. </param>
        /// <param name="dataSetWriterData"> The data set writer to be removed. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected virtual void DisjoinDataSetWriter([NotNull] WriterGroupDataType writerGroupData, [NotNull] DataSetWriterDataType dataSetWriterData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));
            // The base keeps no per-writer state, so it has nothing to release.
            Always.RequiresState(IsStarted);
        }

        /// <summary>
        /// Unregister a reader group for information retrieval.
        /// </summary>
        /// <param name="readerGroupData"> The reader group to be removed. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected virtual void DisjoinReaderGroup([NotNull] ReaderGroupDataType readerGroupData)
        {
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            Always.RequiresState(IsStarted);

            // Base does nothing.
        }

        /// <summary>
        /// Unregister a writer group for publishing.
        /// </summary>
        /// <param name="writerGroupData"> The writer group to be removed. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected virtual void DisjoinWriterGroup([NotNull] WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresState(IsStarted);

            // The lookup is by reference, because the dictionary uses a reference equality
            // comparer. The same WriterGroupDataType instance that was passed to JoinWriterGroup
            // must be passed here, or the timer keeps running. Removing a group that was never
            // joined is a no-op.
            if (_publishingTimerDictionary.TryGetValue(writerGroupData, out var timer))
            {
                // The timer is disposed before its entry is removed, so that once this method
                // returns no further publishing is started for the group. A callback that is
                // already running may still finish its SendDataSets call.
                timer.Dispose();
                _publishingTimerDictionary.Remove(writerGroupData);
            }
        }

        /// <summary>
        /// Register an existing data set reader for information retrieval.
        /// </summary>
        /// <param name="readerGroupData"> The reader group to be added. </param>
        /// <param name="dataSetReaderData"> The data set reader to be added. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected virtual void JoinDataSetReader([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData)
        {
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
            Always.Requires(dataSetReaderData.Enabled, "dataSetReaderData.Enabled");
            // The base keeps nothing per reader; transports that receive data override this
            // method.
            Always.RequiresState(IsStarted);

            // Base does nothing.
        }

        /// <summary>
        /// Register an existing data set writer for publishing.
        /// </summary>
        /// <param name="writerGroupData"> The writer group to be added. </param>
        /// <param name="dataSetWriterData"> The data set writer to be added. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected virtual void JoinDataSetWriter([NotNull] WriterGroupDataType writerGroupData, [NotNull] DataSetWriterDataType dataSetWriterData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));
            Always.Requires(dataSetWriterData.Enabled, "dataSetWriterData.Enabled");
            // Data set writers need no per-writer timer, because publishing is timed per writer
            // group.
            Always.RequiresState(IsStarted);

            // Base does nothing.
        }

        /// <summary>
        /// Register an existing reader group for information retrieval.
        /// </summary>
        /// <param name="readerGroupData"> The reader group to be added. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected virtual void JoinReaderGroup([NotNull] ReaderGroupDataType readerGroupData)
        {
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            Always.Requires(readerGroupData.Enabled, "readerGroupData.Enabled");
            Always.RequiresState(IsStarted);

            // Base does nothing.
        }

        /// <summary>
        /// Register an existing writer group for publishing.
        /// </summary>
        /// <param name="writerGroupData"> The writer group to be added. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected virtual void JoinWriterGroup([NotNull] WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.Requires(writerGroupData.Enabled, "writerGroupData.Enabled");
            Always.RequiresState(IsStarted);

            // The clamp bounds a double interval into the long range before the cast, so an
            // out-of-range value saturates instead of being undefined. Fractions are truncated
            // toward zero: a publishing interval of 100.7 gives a period of 100 milliseconds, and
            // a value below 1 gives 0. The clamp does not reject zero or negative periods; how
            // those behave is left to the timer created next.
            var periodMilliseconds = (long)Math.Min(Math.Max(writerGroupData.PublishingInterval, long.MinValue), long.MaxValue);
            // The timer is created with a due time of 0, so the first publish happens right away
            // and then once per period. The writer group itself is passed as timer state and is
            // handed back to PublishingTimerCallback on each tick. A non-null result from
            // TryCreateTimer is the failure, and in that case the out timer is not used.
            if (Timing.TryCreateTimer(PublishingTimerCallback, writerGroupData, 0L, periodMilliseconds, out var timer) is { } exception)
            {
                // A timer failure is reported with code 21001 and the connection and group names,
                // and the inner exception is kept as the cause.
                OperationResult operationResult = OperationResult.Failure(new UAEngineException(21001, 
                    $"Transport failure creating timer with period {periodMilliseconds} milliseconds for PubSub connection '{PubSubConnectionData.Name}' and writer group '{writerGroupData.Name}'.",
                    exception));
                // The failure goes to the data and metadata sources rather than being thrown, so
                // AddWriterGroup returns normally even though the group will never publish. No
                // dictionary entry is made, so a later DisjoinWriterGroup for this group finds
                // nothing and does nothing.
                SourceFailure(operationResult, writerGroupData, null);
                return;
            }

            // The timer is stored only after it was created successfully. AddNew on a group that
            // already has a timer is where a duplicate join surfaces; callers should not add the
            // same group twice. Groups are keyed by reference, so two equal-looking group objects
            // each get their own timer.
            _publishingTimerDictionary.AddNew(writerGroupData, timer);
        }

        /// <summary>
        /// Instruct the sink to handle the error.
        /// </summary>
        /// <param name="operationResult"> The operation result of the failure. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        protected internal virtual void SinkFailure([NotNull] OperationResult operationResult,
            [CanBeNull] ReaderGroupDataType readerGroupData = null, [CanBeNull] DataSetReaderDataType dataSetReaderData = null)
        {
            // Null checks of arguments
            Always.RequiresNotNull(operationResult, nameof(operationResult));

            // Each sink is optional and is skipped when null. The same failure goes to every sink
            // that is set, with no locators, because the failure is not tied to one received
            // message.
            CaptureSink?.OnError(operationResult, PubSubConnectionData, PubSubLocators.Null);

            DataSink?.OnError(operationResult, PubSubConnectionData, readerGroupData, dataSetReaderData, PubSubLocators.Null);

            // The metadata sink also receives the tick count and the UTC time taken at the moment
            // of the failure.
            MetaDataSink?.OnError(Timing.GetTickCount64(), SystemClock.UtcNow, operationResult, PubSubConnectionData, PubSubLocators.Null);
        }

        /// <summary>
        /// Instruct the source to handle the error.
        /// </summary>
        /// <param name="operationResult"> The operation result of the failure. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.PhysicalAndDocumentationMismatch")]
        [SuppressMessage("ReSharper", "ThrowsAttribute.WrongThrows")]
        [Throws(typeof(ArgumentNullException))]
        protected internal virtual void SourceFailure([NotNull] OperationResult operationResult,
            [CanBeNull] WriterGroupDataType writerGroupData = null, [CanBeNull] DataSetWriterDataType dataSetWriterData = null)
        {
            // Null checks of arguments
            Always.RequiresNotNull(operationResult, nameof(operationResult));

            // Both sources are optional. The writer group and writer may be null when the failure
            // concerns the whole connection.
            DataSource?.OnError(operationResult, PubSubConnectionData, writerGroupData, dataSetWriterData);

            MetaDataSource?.OnError(operationResult, PubSubConnectionData, writerGroupData, dataSetWriterData);
        }

        /// <summary>
        /// Sends data sets.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [Throws(typeof(ArgumentNullException))]
        protected abstract void SendDataSets(long currentTick, DateTimeOffset dateTimeOffset, [NotNull] WriterGroupDataType writerGroupData);

        #endregion

        #region Implementation of timers

        /// <summary>
        /// Publishing timers, by writer group.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<WriterGroupDataType, ITimerAbstraction> _publishingTimerDictionary = new(ReferenceEqualityComparer<WriterGroupDataType>.Default);

        /// <summary>
        /// Synchronization object for joining and disjoining groups, readers and writers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new ();

        /// <summary>
        /// Timer callback performing the publishing
        /// </summary>
        /// <param name="state"> The writer group to publish. </param>
        [ThrowsNothing]
        private void PublishingTimerCallback([NotNull] object state)
        {
            // The tick count and wall-clock time are read once, before sending, so every data set
            // in one publishing cycle carries the same timestamp pair.
            var currentTick = Timing.GetTickCount64();
            var currentDateTimeOffset = SystemClock.UtcNow;
            // The cast holds because the only state given to this callback is the writer group
            // passed when its timer was created in JoinWriterGroup.
            WriterGroupDataType writerGroupData = (WriterGroupDataType)state;
            // The callback is marked as throwing nothing, so derived SendDataSets implementations
            // are expected to report their own errors through SourceFailure and not throw out of
            // the timer thread.
            SendDataSets(currentTick, currentDateTimeOffset, writerGroupData);
        }

        #endregion
    }
}
