using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Net;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Represents a registry of URI strings of the well-known EasyOPC UA plug-ins.
    /// </summary>
    [ComVisible(false)]
    public static class AlleRoUriStrings
    {
        /// <summary>
        /// The string with the URI of the UA .NET Complex Data Client plug-in.
        /// </summary>
        public const string ComplexDataClientPlugin =
            "http://brivinex.com/Plugins/EasyOpc/UA/UAComplexDataClient";

        /// <summary>
        /// The string with the URI of the UA .NET Complex Data Subscriber plug-in.
        /// </summary>
        public const string ComplexDataSubscriberPlugin =
            "http://brivinex.com/Plugins/EasyOpc/UA/UAComplexDataSubscriber";

        /// <summary>
        /// The string with the URI of the UA Console Interaction plug-in.
        /// </summary>
        public const string ConsoleInteractionPlugin =
            "http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction";

        /// <summary>
        /// The string with the URI of the UA OPC Binary DTS plug-in.
        /// </summary>
        public const string OpcBinaryDtsPlugin =
            "http://brivinex.com/Plugins/EasyOpc/UA/UAOpcBinaryDts";

        /// <summary>
        /// The string with the URI of the UA .NET Optimizer plug-in.
        /// </summary>
        public const string OptimizerPlugin =
            "http://brivinex.com/Plugins/EasyOpc/UA/UAOptimizer";

        /// <summary>
        /// The string with the URI of the UA Server DTMP plug-in.
        /// </summary>
        public const string ServerDtmpPlugin =
            "http://brivinex.com/Plugins/EasyOpc/UA/UAServerDtmp";

        /// <summary>
        /// The string with the URI of the UA Telemetry plug-in.
        /// </summary>
        public const string TelemetryPlugin =
            "http://brivinex.com/Plugins/EasyOpc/UA/UATelemetry";

        /// <summary>
        /// The string with the URI of the UA XML Schema DTS plug-in.
        /// </summary>
        public const string XmlSchemaDtsPlugin =
            "http://brivinex.com/Plugins/EasyOpc/UA/UAXmlSchemaDts";

        /// <summary>
        /// The string with the URI of the UA Windows Forms Interaction plug-in.
        /// </summary>
        public const string WindowsFormsInteractionPlugin =
            "http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction";
    }
}
