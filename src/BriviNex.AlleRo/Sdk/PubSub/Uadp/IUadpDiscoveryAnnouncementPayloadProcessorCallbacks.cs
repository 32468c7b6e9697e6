using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP discovery announcement payload is processed.
/// </summary>
internal interface IUadpDiscoveryAnnouncementPayloadProcessorCallbacks : IParsingErrorCallback
{
	/// <summary>
	/// Called when there is a DataSetMetaDataAnnouncementMessage message.
	/// </summary>
	/// <param name="uadpNetworkMessage">Parent network message.</param>
	/// <param name="uadpDataSetMetaDataAnnouncementMessage">underlying parsed UADP DataSet metadata announcement message.</param>
	void OnDataSetMetaDataMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMetaDataAnnouncementMessage uadpDataSetMetaDataAnnouncementMessage);

	/// <summary>
	/// Called when there is a DataSetWriterConfigurationAnnouncementMessage message.
	/// </summary>
	/// <param name="uadpNetworkMessage">Parent network message.</param>
	/// <param name="uadpDataSetWriterConfigurationAnnouncementMessage">underlying parsed UADP DataSet writer configuration announcement message.</param>
	void OnDataSetWriterConfigurationMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetWriterConfigurationAnnouncementMessage uadpDataSetWriterConfigurationAnnouncementMessage);

	/// <summary>
	/// Called when there is an OpcUaApplicationInformationMessage message.
	/// </summary>
	/// <param name="uadpNetworkMessage">Parent network message.</param>
	/// <param name="opcUAApplicationInformationAnnouncementMessage">underlying parsed UADP OPC UA application information announcement message.</param>
	void OnOpcUAApplicationInformationMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpOpcUAApplicationInformationAnnouncementMessage opcUAApplicationInformationAnnouncementMessage);

	/// <summary>
	/// Called when there is a ServerEndpointsMessage message.
	/// </summary>
	/// <param name="uadpNetworkMessage">Parent network message.</param>
	/// <param name="uadpServerEndpointsAnnouncementMessage">Underlying parsed UADP server endpoints announcement message.</param>
	void OnServerEndpointsMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpServerEndpointsAnnouncementMessage uadpServerEndpointsAnnouncementMessage);

	/// <summary>
	/// Called when there is a PubSubConnectionConfigurationMessage message.
	/// </summary>
	/// <param name="uadpNetworkMessage">Parent network message.</param>
	/// <param name="uadpPubSubConnectionConfigurationAnnouncementMessage">Underlying parsed UADP PubSub connection configuration announcement message.</param>
	void OnPubSubConnectionConfigurationMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpPubSubConnectionConfigurationAnnouncementMessage uadpPubSubConnectionConfigurationAnnouncementMessage);

	/// <summary>
	/// Called when there is a message of an unknown type (unknown function of the discovery message).
	/// </summary>
	/// <param name="messageType">Type of the unknown announcement message.</param>
	void OnUnknownMessageType([NotNull] Type messageType);

	/// <summary>
	/// Called by the parser when a discovery announcement (or some of its contents) was not parsed.
	/// </summary>
	/// <param name="uadpNetworkMessage">Underlying UadpNetworkMessage object that could not be parsed.</param>
	void OnUnparsedAnnouncement([NotNull] UadpNetworkMessage uadpNetworkMessage);
}
