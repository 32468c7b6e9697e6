/*
 * A keep-alive message has no payload, so the stream is never read and every call succeeds with a
 * new message.
 */
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpKeepAliveMessageParser
    {
        [NotNull]
        public ValueResult<UadpKeepAliveMessage> Parse([NotNull] Stream stream)
        {
            return ValueResult.Success<UadpKeepAliveMessage>(new UadpKeepAliveMessage());
        }
    }
}
