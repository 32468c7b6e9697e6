/*
 * Formats a keep-alive message: Format returns success without writing to the stream or reading
 * configuredSize.
 */
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

#region class UadpKeepAliveMessageFormatter

/// <summary>
/// Formatter for a UADP keep-alive message.
/// </summary>
internal class UadpKeepAliveMessageFormatter : UadpDataSetMessageFormatter
{
    [NotNull]
    public OperationResult Format(ushort configuredSize, [NotNull] Stream stream)
    {
        return OperationResult.Success;
    }
}

#endregion
