namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Wrapper class for well-known objects IDs.
/// </summary>
public static partial class UAObjectIds
{
    /// <summary>
    /// Standard "UnsignedRationalNumber_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>UnsignedRationalNumber – XML Encoding.</para>
    /// <para>The default encoding for the UnsignedRationalNumber DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId UnsignedRationalNumber_Encoding_DefaultXml { get { return LazyUnsignedRationalNumber_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DataSetMetaDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DataSetMetaDataType – XML Encoding.</para>
    /// <para>The default encoding for the DataSetMetaDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DataSetMetaDataType_Encoding_DefaultXml { get { return LazyDataSetMetaDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "FieldMetaData_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>FieldMetaData – XML Encoding.</para>
    /// <para>The default encoding for the FieldMetaData DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId FieldMetaData_Encoding_DefaultXml { get { return LazyFieldMetaData_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ConfigurationVersionDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ConfigurationVersionDataType – XML Encoding.</para>
    /// <para>The default encoding for the ConfigurationVersionDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ConfigurationVersionDataType_Encoding_DefaultXml { get { return LazyConfigurationVersionDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PublishedDataSetDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PublishedDataSetDataType – XML Encoding.</para>
    /// <para>The default encoding for the PublishedDataSetDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PublishedDataSetDataType_Encoding_DefaultXml { get { return LazyPublishedDataSetDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PublishedDataSetSourceDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PublishedDataSetSourceDataType – XML Encoding.</para>
    /// <para>The default encoding for the PublishedDataSetSourceDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PublishedDataSetSourceDataType_Encoding_DefaultXml { get { return LazyPublishedDataSetSourceDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PublishedVariableDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PublishedVariableDataType – XML Encoding.</para>
    /// <para>The default encoding for the PublishedVariableDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PublishedVariableDataType_Encoding_DefaultXml { get { return LazyPublishedVariableDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PublishedDataItemsDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PublishedDataItemsDataType – XML Encoding.</para>
    /// <para>The default encoding for the PublishedDataItemsDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PublishedDataItemsDataType_Encoding_DefaultXml { get { return LazyPublishedDataItemsDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PublishedEventsDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PublishedEventsDataType – XML Encoding.</para>
    /// <para>The default encoding for the PublishedEventsDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PublishedEventsDataType_Encoding_DefaultXml { get { return LazyPublishedEventsDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PublishedDataSetCustomSourceDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PublishedDataSetCustomSourceDataType – XML Encoding.</para>
    /// <para>The default encoding for the PublishedDataSetCustomSourceDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PublishedDataSetCustomSourceDataType_Encoding_DefaultXml { get { return LazyPublishedDataSetCustomSourceDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DataSetWriterDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DataSetWriterDataType – XML Encoding.</para>
    /// <para>The default encoding for the DataSetWriterDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DataSetWriterDataType_Encoding_DefaultXml { get { return LazyDataSetWriterDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DataSetWriterTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DataSetWriterTransportDataType – XML Encoding.</para>
    /// <para>The default encoding for the DataSetWriterTransportDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DataSetWriterTransportDataType_Encoding_DefaultXml { get { return LazyDataSetWriterTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DataSetWriterMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DataSetWriterMessageDataType – XML Encoding.</para>
    /// <para>The default encoding for the DataSetWriterMessageDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DataSetWriterMessageDataType_Encoding_DefaultXml { get { return LazyDataSetWriterMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PubSubGroupDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PubSubGroupDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the PubSubGroupDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PubSubGroupDataType_Encoding_DefaultXml { get { return LazyPubSubGroupDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "WriterGroupDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>WriterGroupDataType – XML Encoding.</para>
    /// <para>The default encoding for the WriterGroupDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId WriterGroupDataType_Encoding_DefaultXml { get { return LazyWriterGroupDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "WriterGroupTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>WriterGroupTransportDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the WriterGroupTransportDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId WriterGroupTransportDataType_Encoding_DefaultXml { get { return LazyWriterGroupTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "WriterGroupMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>WriterGroupMessageDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the WriterGroupMessageDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId WriterGroupMessageDataType_Encoding_DefaultXml { get { return LazyWriterGroupMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PubSubConnectionDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PubSubConnectionDataType – XML Encoding.</para>
    /// <para>The default encoding for the PubSubConnectionDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PubSubConnectionDataType_Encoding_DefaultXml { get { return LazyPubSubConnectionDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ConnectionTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ConnectionTransportDataType – XML Encoding.</para>
    /// <para>The default encoding for the ConnectionTransportDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ConnectionTransportDataType_Encoding_DefaultXml { get { return LazyConnectionTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "NetworkAddressDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>NetworkAddressDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the NetworkAddressDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId NetworkAddressDataType_Encoding_DefaultXml { get { return LazyNetworkAddressDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "NetworkAddressUrlDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>NetworkAddressUrlDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the NetworkAddressUrlDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId NetworkAddressUrlDataType_Encoding_DefaultXml { get { return LazyNetworkAddressUrlDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReaderGroupDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReaderGroupDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the ReaderGroupDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReaderGroupDataType_Encoding_DefaultXml { get { return LazyReaderGroupDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReaderGroupTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReaderGroupTransportDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the ReaderGroupTransportDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReaderGroupTransportDataType_Encoding_DefaultXml { get { return LazyReaderGroupTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReaderGroupMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReaderGroupMessageDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the ReaderGroupMessageDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReaderGroupMessageDataType_Encoding_DefaultXml { get { return LazyReaderGroupMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DataSetReaderDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DataSetReaderDataType – XML Encoding.</para>
    /// <para>The default encoding for the DataSetReaderDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DataSetReaderDataType_Encoding_DefaultXml { get { return LazyDataSetReaderDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DataSetReaderTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DataSetReaderTransportDataType – XML Encoding.</para>
    /// <para>The default encoding for the DataSetReaderTransportDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DataSetReaderTransportDataType_Encoding_DefaultXml { get { return LazyDataSetReaderTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DataSetReaderMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DataSetReaderMessageDataType – XML Encoding.</para>
    /// <para>The default encoding for the DataSetReaderMessageDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DataSetReaderMessageDataType_Encoding_DefaultXml { get { return LazyDataSetReaderMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "SubscribedDataSetDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>SubscribedDataSetDataType – XML Encoding.</para>
    /// <para>The default encoding for the SubscribedDataSetDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId SubscribedDataSetDataType_Encoding_DefaultXml { get { return LazySubscribedDataSetDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "TargetVariablesDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>TargetVariablesDataType – XML Encoding.</para>
    /// <para>The default encoding for the TargetVariablesDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId TargetVariablesDataType_Encoding_DefaultXml { get { return LazyTargetVariablesDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "FieldTargetDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>FieldTargetDataType – XML Encoding.</para>
    /// <para>The default encoding for the FieldTargetDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId FieldTargetDataType_Encoding_DefaultXml { get { return LazyFieldTargetDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "SubscribedDataSetMirrorDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>SubscribedDataSetMirrorDataType – XML Encoding.</para>
    /// <para>The default encoding for the SubscribedDataSetMirrorDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId SubscribedDataSetMirrorDataType_Encoding_DefaultXml { get { return LazySubscribedDataSetMirrorDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PubSubConfigurationDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PubSubConfigurationDataType – XML Encoding.</para>
    /// <para>The default encoding for the PubSubConfigurationDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PubSubConfigurationDataType_Encoding_DefaultXml { get { return LazyPubSubConfigurationDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "StandaloneSubscribedDataSetRefDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>StandaloneSubscribedDataSetRefDataType – XML Encoding.</para>
    /// <para>The default encoding for the StandaloneSubscribedDataSetRefDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId StandaloneSubscribedDataSetRefDataType_Encoding_DefaultXml { get { return LazyStandaloneSubscribedDataSetRefDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "StandaloneSubscribedDataSetDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>StandaloneSubscribedDataSetDataType – XML Encoding.</para>
    /// <para>The default encoding for the StandaloneSubscribedDataSetDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId StandaloneSubscribedDataSetDataType_Encoding_DefaultXml { get { return LazyStandaloneSubscribedDataSetDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "SecurityGroupDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>SecurityGroupDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the SecurityGroupDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId SecurityGroupDataType_Encoding_DefaultXml { get { return LazySecurityGroupDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PubSubKeyPushTargetDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PubSubKeyPushTargetDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the PubSubKeyPushTargetDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PubSubKeyPushTargetDataType_Encoding_DefaultXml { get { return LazyPubSubKeyPushTargetDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PubSubConfiguration2DataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PubSubConfiguration2DataType – XML Encoding.</para>
    /// <para>The default encoding for the PubSubConfiguration2DataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PubSubConfiguration2DataType_Encoding_DefaultXml { get { return LazyPubSubConfiguration2DataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "UadpWriterGroupMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>UadpWriterGroupMessageDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the UadpWriterGroupMessageDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId UadpWriterGroupMessageDataType_Encoding_DefaultXml { get { return LazyUadpWriterGroupMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "UadpDataSetWriterMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>UadpDataSetWriterMessageDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the UadpDataSetWriterMessageDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId UadpDataSetWriterMessageDataType_Encoding_DefaultXml { get { return LazyUadpDataSetWriterMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "UadpDataSetReaderMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>UadpDataSetReaderMessageDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the UadpDataSetReaderMessageDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId UadpDataSetReaderMessageDataType_Encoding_DefaultXml { get { return LazyUadpDataSetReaderMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "JsonWriterGroupMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>JsonWriterGroupMessageDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the JsonWriterGroupMessageDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId JsonWriterGroupMessageDataType_Encoding_DefaultXml { get { return LazyJsonWriterGroupMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "JsonDataSetWriterMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>JsonDataSetWriterMessageDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the JsonDataSetWriterMessageDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId JsonDataSetWriterMessageDataType_Encoding_DefaultXml { get { return LazyJsonDataSetWriterMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "JsonDataSetReaderMessageDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>JsonDataSetReaderMessageDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the JsonDataSetReaderMessageDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId JsonDataSetReaderMessageDataType_Encoding_DefaultXml { get { return LazyJsonDataSetReaderMessageDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "QosDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>QosDataType – XML Encoding.</para>
    /// <para>The default encoding for the QosDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId QosDataType_Encoding_DefaultXml { get { return LazyQosDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "TransmitQosDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>TransmitQosDataType – XML Encoding.</para>
    /// <para>The default encoding for the TransmitQosDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId TransmitQosDataType_Encoding_DefaultXml { get { return LazyTransmitQosDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "TransmitQosPriorityDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>TransmitQosPriorityDataType – XML Encoding.</para>
    /// <para>The default encoding for the TransmitQosPriorityDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId TransmitQosPriorityDataType_Encoding_DefaultXml { get { return LazyTransmitQosPriorityDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReceiveQosDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReceiveQosDataType – XML Encoding.</para>
    /// <para>The default encoding for the ReceiveQosDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReceiveQosDataType_Encoding_DefaultXml { get { return LazyReceiveQosDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReceiveQosPriorityDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReceiveQosPriorityDataType – XML Encoding.</para>
    /// <para>The default encoding for the ReceiveQosPriorityDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReceiveQosPriorityDataType_Encoding_DefaultXml { get { return LazyReceiveQosPriorityDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DatagramConnectionTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DatagramConnectionTransportDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the DatagramConnectionTransportDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DatagramConnectionTransportDataType_Encoding_DefaultXml { get { return LazyDatagramConnectionTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DatagramConnectionTransport2DataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DatagramConnectionTransport2DataType – XML Encoding.</para>
    /// <para>The default XML encoding for the DatagramConnectionTransport2DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DatagramConnectionTransport2DataType_Encoding_DefaultXml { get { return LazyDatagramConnectionTransport2DataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DatagramWriterGroupTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DatagramWriterGroupTransportDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the DatagramWriterGroupTransportDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DatagramWriterGroupTransportDataType_Encoding_DefaultXml { get { return LazyDatagramWriterGroupTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DatagramWriterGroupTransport2DataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DatagramWriterGroupTransport2DataType – XML Encoding.</para>
    /// <para>The default XML encoding for the DatagramWriterGroupTransport2DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DatagramWriterGroupTransport2DataType_Encoding_DefaultXml { get { return LazyDatagramWriterGroupTransport2DataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DatagramDataSetReaderTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DatagramDataSetReaderTransportDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the DatagramDataSetReaderTransportDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DatagramDataSetReaderTransportDataType_Encoding_DefaultXml { get { return LazyDatagramDataSetReaderTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "BrokerConnectionTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>BrokerConnectionTransportDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the BrokerConnectionTransportDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId BrokerConnectionTransportDataType_Encoding_DefaultXml { get { return LazyBrokerConnectionTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "BrokerWriterGroupTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>BrokerWriterGroupTransportDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the BrokerWriterGroupTransportDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId BrokerWriterGroupTransportDataType_Encoding_DefaultXml { get { return LazyBrokerWriterGroupTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "BrokerDataSetWriterTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>BrokerDataSetWriterTransportDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the BrokerDataSetWriterTransportDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId BrokerDataSetWriterTransportDataType_Encoding_DefaultXml { get { return LazyBrokerDataSetWriterTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "BrokerDataSetReaderTransportDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>BrokerDataSetReaderTransportDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the BrokerDataSetReaderTransportDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId BrokerDataSetReaderTransportDataType_Encoding_DefaultXml { get { return LazyBrokerDataSetReaderTransportDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PubSubConfigurationRefDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PubSubConfigurationRefDataType – XML Encoding.</para>
    /// <para>The default encoding for the PubSubConfigurationRefDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PubSubConfigurationRefDataType_Encoding_DefaultXml { get { return LazyPubSubConfigurationRefDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PubSubConfigurationValueDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PubSubConfigurationValueDataType – XML Encoding.</para>
    /// <para>The default encoding for the PubSubConfigurationValueDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PubSubConfigurationValueDataType_Encoding_DefaultXml { get { return LazyPubSubConfigurationValueDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "AliasNameDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>AliasNameDataType – XML Encoding.</para>
    /// <para>The default encoding for the AliasNameDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId AliasNameDataType_Encoding_DefaultXml { get { return LazyAliasNameDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "UserManagementDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>UserManagementDataType – XML Encoding.</para>
    /// <para>The default encoding for the UserManagementDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId UserManagementDataType_Encoding_DefaultXml { get { return LazyUserManagementDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "PriorityMappingEntryType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>PriorityMappingEntryType – XML Encoding.</para>
    /// <para>The default encoding for the PriorityMappingEntryType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId PriorityMappingEntryType_Encoding_DefaultXml { get { return LazyPriorityMappingEntryType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReferenceDescriptionDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReferenceDescriptionDataType – XML Encoding.</para>
    /// <para>The default encoding for the ReferenceDescriptionDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReferenceDescriptionDataType_Encoding_DefaultXml { get { return LazyReferenceDescriptionDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReferenceListEntryDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReferenceListEntryDataType – XML Encoding.</para>
    /// <para>The default encoding for the ReferenceListEntryDataType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReferenceListEntryDataType_Encoding_DefaultXml { get { return LazyReferenceListEntryDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "RolePermissionType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>RolePermissionType – XML Encoding.</para>
    /// <para>The default encoding for the RolePermissionType DataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId RolePermissionType_Encoding_DefaultXml { get { return LazyRolePermissionType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DataTypeDefinition_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DataTypeDefinition – XML Encoding.</para>
    /// <para>The default XML encoding for the DataTypeDefinition.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DataTypeDefinition_Encoding_DefaultXml { get { return LazyDataTypeDefinition_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "StructureField_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>StructureField – XML Encoding.</para>
    /// <para>The default XML encoding for the StructureField.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId StructureField_Encoding_DefaultXml { get { return LazyStructureField_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "StructureDefinition_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>StructureDefinition – XML Encoding.</para>
    /// <para>The default XML encoding for the StructureDefinition.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId StructureDefinition_Encoding_DefaultXml { get { return LazyStructureDefinition_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "EnumDefinition_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>EnumDefinition – XML Encoding.</para>
    /// <para>The default XML encoding for the EnumDefinition.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId EnumDefinition_Encoding_DefaultXml { get { return LazyEnumDefinition_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "Node_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>Node – XML Encoding.</para>
    /// <para>The default XML encoding for the Node.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId Node_Encoding_DefaultXml { get { return LazyNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "InstanceNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>InstanceNode – XML Encoding.</para>
    /// <para>The default XML encoding for the InstanceNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId InstanceNode_Encoding_DefaultXml { get { return LazyInstanceNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "TypeNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>TypeNode – XML Encoding.</para>
    /// <para>The default XML encoding for the TypeNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId TypeNode_Encoding_DefaultXml { get { return LazyTypeNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ObjectNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ObjectNode – XML Encoding.</para>
    /// <para>The default XML encoding for the ObjectNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ObjectNode_Encoding_DefaultXml { get { return LazyObjectNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ObjectTypeNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ObjectTypeNode – XML Encoding.</para>
    /// <para>The default XML encoding for the ObjectTypeNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ObjectTypeNode_Encoding_DefaultXml { get { return LazyObjectTypeNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "VariableNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>VariableNode – XML Encoding.</para>
    /// <para>The default XML encoding for the VariableNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId VariableNode_Encoding_DefaultXml { get { return LazyVariableNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "VariableTypeNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>VariableTypeNode – XML Encoding.</para>
    /// <para>The default XML encoding for the VariableTypeNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId VariableTypeNode_Encoding_DefaultXml { get { return LazyVariableTypeNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReferenceTypeNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReferenceTypeNode – XML Encoding.</para>
    /// <para>The default XML encoding for the ReferenceTypeNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReferenceTypeNode_Encoding_DefaultXml { get { return LazyReferenceTypeNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "MethodNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>MethodNode – XML Encoding.</para>
    /// <para>The default XML encoding for the MethodNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId MethodNode_Encoding_DefaultXml { get { return LazyMethodNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ViewNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ViewNode – XML Encoding.</para>
    /// <para>The default XML encoding for the ViewNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ViewNode_Encoding_DefaultXml { get { return LazyViewNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DataTypeNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DataTypeNode – XML Encoding.</para>
    /// <para>The default XML encoding for the DataTypeNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DataTypeNode_Encoding_DefaultXml { get { return LazyDataTypeNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReferenceNode_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReferenceNode – XML Encoding.</para>
    /// <para>The default XML encoding for the ReferenceNode.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReferenceNode_Encoding_DefaultXml { get { return LazyReferenceNode_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "Argument_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>Argument – XML Encoding.</para>
    /// <para>The default XML encoding for the Argument.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId Argument_Encoding_DefaultXml { get { return LazyArgument_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "EnumValueType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>EnumValueType – XML Encoding.</para>
    /// <para>The default XML encoding for the EnumValueType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId EnumValueType_Encoding_DefaultXml { get { return LazyEnumValueType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "EnumField_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>EnumField – XML Encoding.</para>
    /// <para>The default XML encoding for the EnumField.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId EnumField_Encoding_DefaultXml { get { return LazyEnumField_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "OptionSet_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>OptionSet – XML Encoding.</para>
    /// <para>The default XML encoding for the OptionSet.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId OptionSet_Encoding_DefaultXml { get { return LazyOptionSet_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "TimeZoneDataType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>TimeZoneDataType – XML Encoding.</para>
    /// <para>The default XML encoding for the TimeZoneDataType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId TimeZoneDataType_Encoding_DefaultXml { get { return LazyTimeZoneDataType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ApplicationDescription_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ApplicationDescription – XML Encoding.</para>
    /// <para>The default XML encoding for the ApplicationDescription.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ApplicationDescription_Encoding_DefaultXml { get { return LazyApplicationDescription_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "RequestHeader_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>RequestHeader – XML Encoding.</para>
    /// <para>The default XML encoding for the RequestHeader.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId RequestHeader_Encoding_DefaultXml { get { return LazyRequestHeader_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ResponseHeader_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ResponseHeader – XML Encoding.</para>
    /// <para>The default XML encoding for the ResponseHeader.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ResponseHeader_Encoding_DefaultXml { get { return LazyResponseHeader_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ServiceFault_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ServiceFault – XML Encoding.</para>
    /// <para>The default XML encoding for the ServiceFault.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ServiceFault_Encoding_DefaultXml { get { return LazyServiceFault_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "SessionlessInvokeRequestType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>SessionlessInvokeRequestType – XML Encoding.</para>
    /// <para>The default XML encoding for the SessionlessInvokeRequestType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId SessionlessInvokeRequestType_Encoding_DefaultXml { get { return LazySessionlessInvokeRequestType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "SessionlessInvokeResponseType_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>SessionlessInvokeResponseType – XML Encoding.</para>
    /// <para>The default XML encoding for the SessionlessInvokeResponseType.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId SessionlessInvokeResponseType_Encoding_DefaultXml { get { return LazySessionlessInvokeResponseType_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "FindServersRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>FindServersRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the FindServersRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId FindServersRequest_Encoding_DefaultXml { get { return LazyFindServersRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "FindServersResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>FindServersResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the FindServersResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId FindServersResponse_Encoding_DefaultXml { get { return LazyFindServersResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ServerOnNetwork_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ServerOnNetwork – XML Encoding.</para>
    /// <para>The default XML encoding for the ServerOnNetwork.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ServerOnNetwork_Encoding_DefaultXml { get { return LazyServerOnNetwork_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "FindServersOnNetworkRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>FindServersOnNetworkRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the FindServersOnNetworkRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId FindServersOnNetworkRequest_Encoding_DefaultXml { get { return LazyFindServersOnNetworkRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "FindServersOnNetworkResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>FindServersOnNetworkResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the FindServersOnNetworkResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId FindServersOnNetworkResponse_Encoding_DefaultXml { get { return LazyFindServersOnNetworkResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "UserTokenPolicy_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>UserTokenPolicy – XML Encoding.</para>
    /// <para>The default XML encoding for the UserTokenPolicy.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId UserTokenPolicy_Encoding_DefaultXml { get { return LazyUserTokenPolicy_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "EndpointDescription_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>EndpointDescription – XML Encoding.</para>
    /// <para>The default XML encoding for the EndpointDescription.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId EndpointDescription_Encoding_DefaultXml { get { return LazyEndpointDescription_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "GetEndpointsRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>GetEndpointsRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the GetEndpointsRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId GetEndpointsRequest_Encoding_DefaultXml { get { return LazyGetEndpointsRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "GetEndpointsResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>GetEndpointsResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the GetEndpointsResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId GetEndpointsResponse_Encoding_DefaultXml { get { return LazyGetEndpointsResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "RegisteredServer_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>RegisteredServer – XML Encoding.</para>
    /// <para>The default XML encoding for the RegisteredServer.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId RegisteredServer_Encoding_DefaultXml { get { return LazyRegisteredServer_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "RegisterServerRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>RegisterServerRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the RegisterServerRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId RegisterServerRequest_Encoding_DefaultXml { get { return LazyRegisterServerRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "RegisterServerResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>RegisterServerResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the RegisterServerResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId RegisterServerResponse_Encoding_DefaultXml { get { return LazyRegisterServerResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "DiscoveryConfiguration_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>DiscoveryConfiguration – XML Encoding.</para>
    /// <para>The default XML encoding for the DiscoveryConfiguration.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId DiscoveryConfiguration_Encoding_DefaultXml { get { return LazyDiscoveryConfiguration_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "MdnsDiscoveryConfiguration_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>MdnsDiscoveryConfiguration – XML Encoding.</para>
    /// <para>The default XML encoding for the MdnsDiscoveryConfiguration.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId MdnsDiscoveryConfiguration_Encoding_DefaultXml { get { return LazyMdnsDiscoveryConfiguration_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "RegisterServer2Request_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>RegisterServer2Request – XML Encoding.</para>
    /// <para>The default XML encoding for the RegisterServer2Request.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId RegisterServer2Request_Encoding_DefaultXml { get { return LazyRegisterServer2Request_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "RegisterServer2Response_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>RegisterServer2Response – XML Encoding.</para>
    /// <para>The default XML encoding for the RegisterServer2Response.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId RegisterServer2Response_Encoding_DefaultXml { get { return LazyRegisterServer2Response_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ChannelSecurityToken_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ChannelSecurityToken – XML Encoding.</para>
    /// <para>The default XML encoding for the ChannelSecurityToken.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ChannelSecurityToken_Encoding_DefaultXml { get { return LazyChannelSecurityToken_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "OpenSecureChannelRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>OpenSecureChannelRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the OpenSecureChannelRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId OpenSecureChannelRequest_Encoding_DefaultXml { get { return LazyOpenSecureChannelRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "OpenSecureChannelResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>OpenSecureChannelResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the OpenSecureChannelResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId OpenSecureChannelResponse_Encoding_DefaultXml { get { return LazyOpenSecureChannelResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "CloseSecureChannelRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>CloseSecureChannelRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the CloseSecureChannelRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId CloseSecureChannelRequest_Encoding_DefaultXml { get { return LazyCloseSecureChannelRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "CloseSecureChannelResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>CloseSecureChannelResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the CloseSecureChannelResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId CloseSecureChannelResponse_Encoding_DefaultXml { get { return LazyCloseSecureChannelResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "SignedSoftwareCertificate_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>SignedSoftwareCertificate – XML Encoding.</para>
    /// <para>The default XML encoding for the SignedSoftwareCertificate.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId SignedSoftwareCertificate_Encoding_DefaultXml { get { return LazySignedSoftwareCertificate_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "SignatureData_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>SignatureData – XML Encoding.</para>
    /// <para>The default XML encoding for the SignatureData.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId SignatureData_Encoding_DefaultXml { get { return LazySignatureData_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "CreateSessionRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>CreateSessionRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the CreateSessionRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId CreateSessionRequest_Encoding_DefaultXml { get { return LazyCreateSessionRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "CreateSessionResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>CreateSessionResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the CreateSessionResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId CreateSessionResponse_Encoding_DefaultXml { get { return LazyCreateSessionResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "UserIdentityToken_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>UserIdentityToken – XML Encoding.</para>
    /// <para>The default XML encoding for the UserIdentityToken.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId UserIdentityToken_Encoding_DefaultXml { get { return LazyUserIdentityToken_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "AnonymousIdentityToken_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>AnonymousIdentityToken – XML Encoding.</para>
    /// <para>The default XML encoding for the AnonymousIdentityToken.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId AnonymousIdentityToken_Encoding_DefaultXml { get { return LazyAnonymousIdentityToken_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "UserNameIdentityToken_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>UserNameIdentityToken – XML Encoding.</para>
    /// <para>The default XML encoding for the UserNameIdentityToken.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId UserNameIdentityToken_Encoding_DefaultXml { get { return LazyUserNameIdentityToken_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "X509IdentityToken_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>X509IdentityToken – XML Encoding.</para>
    /// <para>The default XML encoding for the X509IdentityToken.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId X509IdentityToken_Encoding_DefaultXml { get { return LazyX509IdentityToken_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "IssuedIdentityToken_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>IssuedIdentityToken – XML Encoding.</para>
    /// <para>The default XML encoding for the IssuedIdentityToken.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId IssuedIdentityToken_Encoding_DefaultXml { get { return LazyIssuedIdentityToken_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ActivateSessionRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ActivateSessionRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the ActivateSessionRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ActivateSessionRequest_Encoding_DefaultXml { get { return LazyActivateSessionRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ActivateSessionResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ActivateSessionResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the ActivateSessionResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ActivateSessionResponse_Encoding_DefaultXml { get { return LazyActivateSessionResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "CloseSessionRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>CloseSessionRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the CloseSessionRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId CloseSessionRequest_Encoding_DefaultXml { get { return LazyCloseSessionRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "CloseSessionResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>CloseSessionResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the CloseSessionResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId CloseSessionResponse_Encoding_DefaultXml { get { return LazyCloseSessionResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "CancelRequest_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>CancelRequest – XML Encoding.</para>
    /// <para>The default XML encoding for the CancelRequest.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId CancelRequest_Encoding_DefaultXml { get { return LazyCancelRequest_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "CancelResponse_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>CancelResponse – XML Encoding.</para>
    /// <para>The default XML encoding for the CancelResponse.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId CancelResponse_Encoding_DefaultXml { get { return LazyCancelResponse_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "NodeAttributes_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>NodeAttributes – XML Encoding.</para>
    /// <para>The default XML encoding for the NodeAttributes.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId NodeAttributes_Encoding_DefaultXml { get { return LazyNodeAttributes_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ObjectAttributes_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ObjectAttributes – XML Encoding.</para>
    /// <para>The default XML encoding for the ObjectAttributes.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ObjectAttributes_Encoding_DefaultXml { get { return LazyObjectAttributes_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "VariableAttributes_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>VariableAttributes – XML Encoding.</para>
    /// <para>The default XML encoding for the VariableAttributes.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId VariableAttributes_Encoding_DefaultXml { get { return LazyVariableAttributes_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "MethodAttributes_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>MethodAttributes – XML Encoding.</para>
    /// <para>The default XML encoding for the MethodAttributes.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId MethodAttributes_Encoding_DefaultXml { get { return LazyMethodAttributes_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ObjectTypeAttributes_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ObjectTypeAttributes – XML Encoding.</para>
    /// <para>The default XML encoding for the ObjectTypeAttributes.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ObjectTypeAttributes_Encoding_DefaultXml { get { return LazyObjectTypeAttributes_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "VariableTypeAttributes_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>VariableTypeAttributes – XML Encoding.</para>
    /// <para>The default XML encoding for the VariableTypeAttributes.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId VariableTypeAttributes_Encoding_DefaultXml { get { return LazyVariableTypeAttributes_Encoding_DefaultXml.Value; } }

    /// <summary>
    /// Standard "ReferenceTypeAttributes_Encoding_DefaultXml" object Node ID.
    /// </summary>
    /// <remarks>
    /// <para>ReferenceTypeAttributes – XML Encoding.</para>
    /// <para>The default XML encoding for the ReferenceTypeAttributes.</para>
    /// </remarks>
    [JetBrains.Annotations.NotNullAttribute]
    public static UANodeId ReferenceTypeAttributes_Encoding_DefaultXml { get { return LazyReferenceTypeAttributes_Encoding_DefaultXml.Value; } }
}
