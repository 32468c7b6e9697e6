/*
 * Recovers a libpcap return code from a PcapException by parsing the text after the last " Return
 * code: " in its message, yielding 0 when that marker is missing or unparsable.
 */
using BriviNex.BaseLib.Extensions.Internal;
using SharpPcap;
using PacketDotNet.Utils;

namespace BriviNex.Pcap.SharpPcap;

internal static class PcapExceptionExtension
{
    public static int GetReturnCode(this PcapException pcapException)
    {
        var message = pcapException.Message;

        var startIndex = message.LastIndexOf(" Return code: ", StringComparison.InvariantCulture);
        if (startIndex < 0)
        {
            // Not found
            return 0; // Generic error code
        }

        // For a message ending " Return code: -8", the parsed remainder gives -8.
        if (!int.TryParse(message.Mid(startIndex + " Return code: ".Length), out var returnCode))
        {
            return 0; // Generic error code
        }
        return returnCode;
    }
}
