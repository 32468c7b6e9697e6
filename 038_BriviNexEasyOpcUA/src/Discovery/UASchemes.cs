/*
 * Holds URL scheme names as lowercase string constants, including the dotted forms opc.tcp,
 * net.tcp and net.pipe.
 */
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Discovery
{
    static class UASchemes
    {
        public const string Http = "http";
        public const string Https = "https";
        public const string NoSecurityHttp = "nosecurityhttp";
        public const string OpcTcp = "opc.tcp";
        public const string NetTcp = "net.tcp";
        public const string NetPipe = "net.pipe";
    }
}
