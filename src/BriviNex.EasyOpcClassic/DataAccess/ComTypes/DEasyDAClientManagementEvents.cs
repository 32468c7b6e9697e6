// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    #region Used Namespaces

    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Instrumentation;
    using BriviNex.EasyOpc.DataAccess.AddressSpace;
    using BriviNex.EasyOpc.DataAccess.Engine;
    using BriviNex.EasyOpc.DataAccess.OperationModel;

    #endregion


    /// <summary>
    ///   Event handler interface that handles the management events and logs.
    /// </summary>
    [Description("Allows static management and configuration of the EasyDAClient object.")]
    [ComVisible(true)]
    [Guid("DE3C7FD8-98F1-4CAB-A246-F629F3759A92")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [InterfaceKind(ComInterfaceKind.EventHandler)]
    [VBScriptCompatible(false)]
    public interface DEasyDAClientManagementEvents
    {
        /// <summary>
        ///   Raised for loggable entries originating in the OPC-UA client engine
        ///   and the EasyDAClient component.
        /// </summary>
        [DispId(1001)]
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyDAClient component.")]
        void LogEntry([NotNull] object sender0, [NotNull] LogEntryEventArgs eventArgs);
    }
}
