/*
 * A single shared log source writes error entries for failures in callbacks. Each method formats
 * the exception details into one message and passes it to the base class with the Error level and
 * its own event number.
 */
using System.Diagnostics;
using System.Globalization;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Diagnostics;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class EasyUAServerEventSource : NotifyingEventSource
{
    #region Name & Log
    /// <summary>
    /// This is passed to the base constructor as the source name.
    /// </summary>
    public const string Name = "BriviNex-EasyUAServer";

    /// <summary>
    /// Created once when the class is initialized; Log hands out this one instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly EasyUAServerEventSource ALog = new EasyUAServerEventSource();

    [NotNull]
    public static EasyUAServerEventSource Log { get { return ALog; } }
    #endregion

    #region Construction
    public EasyUAServerEventSource()
        : base(Name)
    {
    }
    #endregion

    #region Object Invariant
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }
    #endregion

    #region Level 1: Error
    #region Callback error
    internal void CallbackError(
        [NotNull] string name,
        [NotNull] string type,
        [NotNull] string source,
        [NotNull] string descend)
    {
        // The message is a header line, then a CRLF, then the exception text. The arguments fill
        // {0} with the callback name, {1} with the exception type, {2} with the source and {3}
        // with that text, formatted with the current culture. Event number 101 tells this entry
        // apart from the send-callback one.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                @"CALLBACK ERROR. An exception of type ""{1}"" from source ""{2}"" has occurred in callback '{0}'. The exception descend follows." + "\r\n" +
                @"{3}",
                name, type, source, descend),
            LogEntryType.Error, 101);
    }
    #endregion

    #region Send-callback error
    internal void SendCallbackError(
        [NotNull] string name,
        [NotNull] string type,
        [NotNull] string source,
        [NotNull] string descend)
    {
        // Same layout as CallbackError, but raised when sending the callback fails, and with event
        // number 102.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                @"SEND CALLBACK ERROR. An exception of type ""{1}"" from source ""{2}"" has occurred while sending callback '{0}'. The exception descend follows." + "\r\n" +
                @"{3}",
                name, type, source, descend),
            LogEntryType.Error, 102);
    }
    #endregion
    #endregion
}
