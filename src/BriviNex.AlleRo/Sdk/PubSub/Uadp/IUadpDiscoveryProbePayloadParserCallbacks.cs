namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP discovery probe payload is parsed.
/// </summary>
internal interface IUadpDiscoveryProbePayloadParserCallbacks
{
	/// <summary>
	/// Queried by the parser, when it determines whether the message should be parsed, or skipped.
	/// </summary>
	bool ShouldParseBodies
	{
		// When false, probe bodies are skipped and only the headers are read.
		get;
	}
}
