using System.Runtime.InteropServices;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Specifies the interface for the callbacks that occur while the JSON message is processed.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface IJsonNetworkMessageGeneratorCallbacks
{
	/// <summary>
	/// Queried by the generator, when it determines the NetworkMessageContentMask to be used for generating the contents of the network message.
	/// </summary>
	JsonNetworkMessageContentMask NetworkMessageContentMask
	{
		// Read by the generator on each use; the mask decides which network message header fields
		// are written, so changing it between messages changes the JSON shape that subscribers
		// receive.
		get;
	}
}
