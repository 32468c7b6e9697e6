using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP discovery probe payload is processed.
/// </summary>
internal interface IUadpDiscoveryProbePayloadProcessorCallbacks : IParsingErrorCallback
{
	/// <summary>
	/// Called when there is an FindApplicationsProbeMessage message.
	/// </summary>
	/// <param name="uadpNetworkMessage">Parent network message.</param>
	/// <param name="uadpFindApplicationsProbeMessage">Underlying parsed UADP find applications probe message.</param>
	void OnFindApplicationsMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpFindApplicationsProbeMessage uadpFindApplicationsProbeMessage);

	/// <summary>
	/// Called when there is a PublisherInformationProbe message.
	/// </summary>
	/// <param name="uadpNetworkMessage">Parent network message.</param>
	/// <param name="uadpPublisherInformationProbeMessage">Underlying parsed UADP publisher information probe message.</param>
	void OnPublisherInformationMessage([NotNull] UadpNetworkMessage uadpNetworkMessage,[NotNull] UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage);

	/// <summary>
	/// Called by the parser when a discovery probe (or some of its contents) was not parsed.
	/// </summary>
	/// <param name="uadpNetworkMessage">Underlying UadpNetworkMessage object that could not be parsed.</param>
	void OnUnparsedProbe([NotNull] UadpNetworkMessage uadpNetworkMessage);

	/// <summary>
	/// Called when there is a message of an unknown type (unknown function of the discovery message).
	/// </summary>
	/// <param name="messageType">Type of the unknown probe message.</param>
	void OnUnknownMessageType([NotNull] Type messageType);
}
