using System;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// String constants used in URIs that are used when configuring OPC-UA client capabilities of .NET applications.
    /// </summary>
    [ComVisible(false)]
    public static class EasyUAClientUriStrings
    {
        // uri
        public const string ComplexDataPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAComplexData";

        // uri
        public const string ConsoleInteractionPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction";

        // uri
        public const string OpcBinaryDtsPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAOpcBinaryDts";

        // uri
        public const string ServerDtmpPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAServerDtmp";

        // uri
        public const string XmlSchemaDtsPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAXmlSchemaDts";

        // uri
        public const string WindowsFormsInteractionPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction";
    }
}
