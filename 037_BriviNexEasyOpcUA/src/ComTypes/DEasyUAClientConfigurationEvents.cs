namespace BriviNex.EasyOpc.UA.ComTypes;

#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Instrumentation;

#endregion

/// <summary>
/// Exposes static events of the EasyUAClient object.
/// </summary>
[Description("Exposes static events of the EasyUAClient object.")]
[ComVisible(true)]
[Guid("06F4301F-D43B-414F-8E93-A8B96D64FA93")]
[InterfaceKind(ComInterfaceKind.EventInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[VBScriptCompatible(false)]
public interface DEasyUAClientConfigurationEvents
{
    /// <summary>
    /// Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.
    /// </summary>
    [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.")]
    [DispId(1001)]
    [SuppressMessage("ReSharper", "ParameterHidesMember")]
    void LogEntry(
        [NotNull] object sender0,
        [NotNull] LogEntryEventArgs eventArgs);
}
