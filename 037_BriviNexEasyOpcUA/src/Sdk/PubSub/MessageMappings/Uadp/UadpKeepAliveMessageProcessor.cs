/*
 * Decodes the payload of keep-alive data set messages and passes the result to an overridable
 * hook. Process wraps MessageData in a read-only MemoryStream and parses it with a
 * UadpKeepAliveMessageParser that is obtained lazily. A failed result goes to OnParseFailure. A
 * successful one goes to ProcessMessage together with the network message and the data set
 * message. OnParseFailure and ProcessMessage do nothing unless overridden.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    ///// <summary>
    ///// Implement this class to create a custom processor of UADP KeepAlive messages.
    ///// </summary>
    internal class UadpKeepAliveMessageProcessor : UadpDataSetMessageProcessor
    {
        ///// <summary>
        ///// Constructor.
        ///// </summary>
        public UadpKeepAliveMessageProcessor()
        {
            // Binding the factory here defers the virtual CreateUadpKeepAliveMessageParser call
            // until the first parse, after any derived constructor has run. Lazy's default
            // thread-safe mode builds only one parser even when the first calls are concurrent.
            _lazyUadpKeepAliveMessageParser = new(CreateUadpKeepAliveMessageParser);
        }

        [global::JetBrains.Annotations.NotNullAttribute]
        private readonly System.Lazy<BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpKeepAliveMessageParser> _lazyUadpKeepAliveMessageParser;

        [return: global::JetBrains.Annotations.NotNullAttribute]
        protected virtual BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpKeepAliveMessageParser CreateUadpKeepAliveMessageParser()
        {
            return new UadpKeepAliveMessageParser();
        }


[return: global::JetBrains.Annotations.NotNullAttribute]
protected  BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpKeepAliveMessageParser GetUadpKeepAliveMessageParser()
{
return _lazyUadpKeepAliveMessageParser.Value;
}
protected virtual void OnParseFailure([global::JetBrains.Annotations.NotNullAttribute]  BriviNex.BaseLib.OperationModel.OperationResult operationResult)
{
}

protected override void Process( BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage uadpNetworkMessage,  BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetMessage uadpDataSetMessage)
{
// The stream is read-only and is disposed once parsing and the ProcessMessage call have finished.
using (var stream = new global::System.IO.MemoryStream(uadpDataSetMessage.MessageData, false))
{
 BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpKeepAliveMessage> uadpKeepAliveMessageResult = GetUadpKeepAliveMessageParser().Parse(stream);
if (!uadpKeepAliveMessageResult.Succeeded)
{
OnParseFailure(uadpKeepAliveMessageResult);
return;
}





BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpKeepAliveMessage uadpKeepAliveMessage = uadpKeepAliveMessageResult.Value;
ProcessMessage(uadpNetworkMessage, uadpDataSetMessage, uadpKeepAliveMessage);
}
}

protected virtual void ProcessMessage(
[global::JetBrains.Annotations.NotNullAttribute]
 BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpNetworkMessage uadpNetworkMessage,
[global::JetBrains.Annotations.NotNullAttribute]
 BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetMessage uadpDataSetMessage,
[global::JetBrains.Annotations.NotNullAttribute]
 BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpKeepAliveMessage uadpKeepAliveMessage)
{
}
}
}
