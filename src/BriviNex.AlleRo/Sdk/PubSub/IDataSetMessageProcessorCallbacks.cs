namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Callbacks of a dataset message processor, common to all message mappings: the processor reports the failures to
/// parse a dataset message through them (the mapping-specific outcomes go to the callbacks of the mapping).
/// </summary>
internal interface IDataSetMessageProcessorCallbacks : IParsingErrorCallback
{
}
