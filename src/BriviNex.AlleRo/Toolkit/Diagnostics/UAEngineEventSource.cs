namespace BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;

/// <summary>
/// General engine event source (ETW provider).
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public abstract class UAEngineEventSource : NotifyingEventSource
{
    /// <summary></summary>
    protected UAEngineEventSource([NotNull] string sourceName)
        : base(sourceName.PassThrough(!string.IsNullOrEmpty(sourceName), nameof(sourceName)))
    {
    }


    /// <summary>
    /// Logs a failure casting an engine configuration section.
    /// </summary>
    internal void ConfigurationCastFailure([NotNull] string section, [NotNull] string type)
    {
        // Event IDs are fixed numbers per message; changing one separates the message from log
        // filters built on the old number.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "Failure casting the OPC-UA engine configuration section \"{0}\" to type \"{1}\".", section, type),
            LogEntryType.Warning, 122
        );
    }


    /// <summary>
    /// Logs errors loading an engine configuration section.
    /// </summary>
    internal void ConfigurationSectionErrors([NotNull] string section, [NotNull] string error)
    {
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "The OPC-UA engine configuration file for section \"{0}\" could not be loaded.\r\n{1}.", section, error),
            LogEntryType.Warning, 121
        );
    }


    /// <summary>
    /// Logs engine application info.
    /// </summary>
    internal void EngineApplicationInfo([NotNull] string name, [NotNull] string dataString)
    {
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "OPC-UA engine application info '{0}' -> {1}.", name, dataString),
            LogEntryType.Information, 111
        );
    }


    /// <summary>
    /// Logs a failure of the engine to connect.
    /// </summary>
    internal void EngineConnectFailure([NotNull] string error)
    {
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "The OPC-UA engine failed to connect to the underlying subsystems.\r\n  {0}.", error),
            LogEntryType.Error, 102
        );
    }


    /// <summary>
    /// Logs details of an engine connect failure.
    /// </summary>
    internal void EngineConnectFailureDetails([NotNull] string name, [CanBeNull] object? value)
    {
        // The value may be null; string.Format prints null as an empty string.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "OPC-UA engine failure details. {0}: {1}", name, value),
            LogEntryType.Information, 107
        );
    }


    /// <summary>
    /// Logs that the engine is connecting.
    /// </summary>
    internal void EngineConnecting()
    {
        this.RaiseLogEntry(
            "The OPC-UA engine is connecting to the underlying subsystems.",
            LogEntryType.Information, 101
        );
    }


    /// <summary>
    /// Logs that the engine has connected.
    /// </summary>
    internal void EngineConnectSuccess()
    {
        this.RaiseLogEntry(
            "The OPC-UA engine has successfully connected to the underlying subsystems.",
            LogEntryType.Information, 103
        );
    }


    /// <summary>
    /// Logs that the engine has disconnected.
    /// </summary>
    internal void EngineDisconnected()
    {
        this.RaiseLogEntry(
            "The OPC-UA engine has disconnected from the underlying subsystems.",
            LogEntryType.Information, 105
        );
    }


    /// <summary>
    /// Logs that the engine is disconnecting.
    /// </summary>
    internal void EngineDisconnecting()
    {
        this.RaiseLogEntry(
            "The OPC-UA engine is disconnecting from the underlying subsystems.",
            LogEntryType.Information, 104
        );
    }


    /// <summary>
    /// Logs an engine internal error.
    /// </summary>
    internal void EngineInternalError([NotNull] string message)
    {
        // ID 1 is the internal error; internal warning uses 2 and the engine messages use the
        // 100s.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "INTERNAL ERROR. The OPC-UA engine might be in an unstable state. \r\n  {0}", message),
            LogEntryType.Error, 1
        );
    }


    /// <summary>
    /// Logs an engine internal warning.
    /// </summary>
    internal void EngineInternalWarning([NotNull] string message)
    {
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "INTERNAL WARNING. The OPC-UA engine has encountered an unexpected situation. \r\n  {0}", message),
            LogEntryType.Warning, 2
        );
    }


    /// <summary>
    /// Logs the engine reconnection plan.
    /// </summary>
    internal void EngineReconnectionPlan(long failureTick, int retrialDelay)
    {
        // The delay is logged in milliseconds; failureTick is printed as a raw number.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "The OPC-UA engine failed at tick {0} and will retry in {1} milliseconds.", failureTick, retrialDelay),
            LogEntryType.Information, 106
        );
    }
}
