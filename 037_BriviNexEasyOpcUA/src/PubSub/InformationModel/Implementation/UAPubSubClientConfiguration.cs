/*
 * Exposes the publish-subscribe configuration of one server endpoint, reached through an
 * EasyUAPublishSubscribeClient, through the writable IUAPubSubConfiguration interface. Reading is
 * inherited from UAReadOnlyPubSubClientConfiguration, which receives the client and the endpoint
 * descriptor from the constructor. Every mutating member calls the inherited CheckModelPresence
 * before doing anything else, so that check is the common first step of each write.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation
{
    using BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// Implements a UA publish-subscribe memory configuration object utilizing the server configuration object
    /// through the client object.
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    internal sealed class UAPubSubClientConfiguration : UAReadOnlyPubSubClientConfiguration, IUAPubSubConfiguration
    {
        #region Construction

        /// <summary>
        /// Both arguments go through Check.PassThroughNonNull inside the base-constructor call, so
        /// the argument checks run before UAReadOnlyPubSubClientConfiguration is initialized.
        /// </summary>
        public UAPubSubClientConfiguration(
            [NotNull] BriviNex.EasyOpc.UA.PubSub.InformationModel.EasyUAPublishSubscribeClient publishSubscribeClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
            : base(Check.PassThroughNonNull(publishSubscribeClient, nameof(publishSubscribeClient)),
                Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)))
        { }
        #endregion


        #region IUAPubSubConfiguration Members

        /// <summary>
        /// Creates a folder named dataSetFolderName under the folder given by dataSetFolderPath;
        /// SimulatedEasyUAPublishSubscribeClient passes an empty path to address the root.
        /// </summary>
        public void
        AddDataSetFolder(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string dataSetFolderName)
        {
            // CheckModelPresence is inherited and runs ahead of any other work in every mutator of
            // this class, so keep it first when adding logic here.
            CheckModelPresence();

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Adds a published data set of data items; each tuple gives a field name, its
        /// UADataSetFieldFlags and the published variable data, and the result pairs a
        /// UAConfigurationVersion with a UAStatusCode array.
        /// </summary>
        public System.ValueTuple<BriviNex.EasyOpc.UA.PubSub.Configuration.UAConfigurationVersion, UAStatusCode[]>
        AddPublishedDataItems(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName, System.Collections.Generic.IReadOnlyList<
                (
                    string fieldName,
                    BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetFieldFlags flags,
                    BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableData data
                )> dataItemsToAdd)
        {
            CheckModelPresence();

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Template variant: the field descriptions come from dataSetMetaData, variableToAdd
        /// supplies the variables, and only status codes are returned.
        /// </summary>
        public UAStatusCode[]
        AddPublishedDataItemsTemplate(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName,
            BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData dataSetMetaData, 
            System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableData> variableToAdd)
        {
            CheckModelPresence();

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Adds a published data set of events raised by eventNotifier, with one named
        /// UASimpleAttributeOperand per field and contentFilter applied; returns a
        /// UAConfigurationVersion.
        /// </summary>
        public BriviNex.EasyOpc.UA.PubSub.Configuration.UAConfigurationVersion
        AddPublishedEvents(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName, BriviNex.EasyOpc.UA.AddressSpace.UANodeId eventNotifier,
            System.Collections.Generic.IReadOnlyList<(
                string fieldName,
                BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand attributeOperand)> eventsToAdd, UAEventFilter contentFilter)
        {
            CheckModelPresence();

            throw new System.NotImplementedException();
        }

        public void
        AddPublishedEventsTemplate(
            System.Collections.Generic.IReadOnlyList<string> dataSetFolderPath,
            string publishedDataSetName,
            BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData dataSetMetaData, 
            BriviNex.EasyOpc.UA.AddressSpace.UANodeId eventNotifier,
            System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperand> selectedFields, UAEventFilter contentFilter)
        {
            CheckModelPresence();

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The connection is the top of the writer hierarchy: AddWriterGroupElement and
        /// AddDataSetWriterElement find their parent by pubSubConnectionName.
        /// </summary>
        public void
        AddPubSubConnectionElement(
            BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConnectionElement pubSubConnectionElement)
        {
            CheckModelPresence();

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Finds its parent by both connection name and writer group name, so
        /// SimulatedEasyUAPublishSubscribeClient adds each writer group before its data set
        /// writers.
        /// </summary>
        public void
        AddDataSetWriterElement(string pubSubConnectionName, string writerGroupName,
            BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement dataSetWriterElement)
        {
            CheckModelPresence();

            throw new System.NotImplementedException();
        }

        public void
        AddWriterGroupElement(string pubSubConnectionName,
            BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement writerGroupElement)
        {
            CheckModelPresence();

            throw new System.NotImplementedException();
        }

        #endregion
    }
}
