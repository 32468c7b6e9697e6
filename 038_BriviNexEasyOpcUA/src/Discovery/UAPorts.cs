/*
 * Holds port numbers for UA endpoint schemes; Default and OpcTcp share the value 4840.
 */
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Discovery
{
    static class UAPorts
    {
        public const int Default = 4840;

        public const int Http = 52601;

        public const int Https = 4843;

        public const int OpcTcp = 4840;
    }
}
