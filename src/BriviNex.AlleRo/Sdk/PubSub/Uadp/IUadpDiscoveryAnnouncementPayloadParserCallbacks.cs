namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP discovery announcement payload is parsed.
/// </summary>
internal interface IUadpDiscoveryAnnouncementPayloadParserCallbacks
{
	/// <summary>
	/// Queried by the processor, when it determines whether the unknown message types must be allowed and ignored while parsed.
	/// </summary>
	bool AllowUnknownMessageTypes
	{
		// When false, an unknown announcement type is not silently skipped; when true,
		// OnUnknownMessageType on the processor side can still observe it.
		get;
	}

	/// <summary>
	/// Queried by the parser, when it determines whether the message should be parsed, or skipped.
	/// </summary>
	bool ShouldParseBodies
	{
		// When false, only the announcement headers are read and the bodies are skipped.
		get;
	}
}
