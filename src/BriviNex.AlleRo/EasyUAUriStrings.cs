#region Using Directives

using System.Runtime.InteropServices;
#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Contains URI strings that identify plug-ins of the OPC-UA client.
    /// </summary>
    [ComVisible(false)]
    public static class EasyUAUriStrings
    {
        /// <summary>The URI string of the complex data client plug-in.</summary>
        public const string ComplexDataClientPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAComplexDataClient";

        /// <summary>The URI string of the complex data subscriber plug-in.</summary>
        public const string ComplexDataSubscriberPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAComplexDataSubscriber";

        /// <summary>The URI string of the console interaction plug-in.</summary>
        public const string ConsoleInteractionPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction";

        /// <summary>The URI string of the OPC binary data type system plug-in.</summary>
        public const string OpcBinaryDtsPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAOpcBinaryDts";

        /// <summary>The URI string of the optimizer plug-in.</summary>
        public const string OptimizerPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAOptimizer";

        /// <summary>The URI string of the server data type model provider plug-in.</summary>
        public const string ServerDtmpPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAServerDtmp";

        /// <summary>The URI string of the telemetry plug-in.</summary>
        public const string TelemetryPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UATelemetry";

        /// <summary>The URI string of the XML schema data type system plug-in.</summary>
        public const string XmlSchemaDtsPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAXmlSchemaDts";

        /// <summary>The URI string of the Windows Forms interaction plug-in.</summary>
        public const string WindowsFormsInteractionPlugin = "http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction";
    }
}
