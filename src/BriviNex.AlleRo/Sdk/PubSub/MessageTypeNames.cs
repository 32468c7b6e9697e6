/*
 * Provides the two PubSub message type names as shared string constants.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

static class MessageTypeNames
{
    public const string Data = "Data";
    public const string Metadata = "Metadata";
}
