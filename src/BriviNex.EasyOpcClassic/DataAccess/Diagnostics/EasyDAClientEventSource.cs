using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Diagnostics;

/// <summary>
/// Event source for EasyDAClient.dll.
/// </summary>
/// <remarks>
/// <para>
/// For .NET API documentation, see <see cref="System.Diagnostics.Tracing.EventSource"/>.
/// </para>
/// </remarks>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public sealed class EasyDAClientEventSource : NotifyingEventSource
{
    #region Public Constants

    /// <summary>EventSource name.</summary>
    public const string Name = "BriviNex-EasyDAClient";

    #endregion // Public Constants

    #region Construction

    /// <summary>
    /// Private so that the static ALog field holds the only instance; the base receives Name as the
    /// event source name.
    /// </summary>
    private EasyDAClientEventSource()
        : base(Name)
    {
    }

    #endregion // Construction

    #region Public Static Properties

    /// <summary>
    /// Gets the event source.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    public static EasyDAClientEventSource Log => ALog;

    #endregion

    #region Invariant

    /// <summary>
    /// Checked by tooling rather than called from this class; Log must never return null.
    /// </summary>
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        // Holds once the static initializer of ALog has run, which happens before any static
        // member is first used.
        Debug.Assert(ALog != null);
    }

    #endregion

    #region Integer (1000..1999) LogEntry event identifiers (last used: 1104)

    #region Implementation of CallbackEnqueuerOverflow

    /// <summary>
    /// Represents the event identifier for <see cref="CallbackEnqueuerOverflow"/>.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///   Assigning a contiguous block of values to public constants containing event identifiers,
    ///   since the ETW provider allows "bit coding" of tags (although not used like that here).
    ///   </para>
    /// </remarks>
    // ReSharper disable InconsistentNaming
    public const int EventIdCallbackEnqueuerOverflow = 1101;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// A callback enqueuer overflow.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
    public void CallbackEnqueuerOverflow(int capacity)
    {
        // Zero is accepted as a capacity; only negative values throw, and they throw before
        // anything is logged.
        Always.Requires<ArgumentOutOfRangeException>(capacity >= 0, nameof(capacity));
        // Formatted with the current culture, so the digits in the message may differ between
        // machines reading the same log.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture,
                "Callback enqueuer overflow. The bounded queue capacity is {0}.", capacity),
            LogEntryType.Error, EventIdCallbackEnqueuerOverflow);
    }

    #endregion Implementation of CallbackEnqueuerOverflow

    #region Implementation of CallbackEnqueuerOverflowClearing

    /// <summary>
    /// Represents the event identifier for <see cref="CallbackEnqueuerOverflowClearing"/>.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///   Assigning a contiguous block of values to public constants containing event identifiers,
    ///   since the ETW provider allows "bit coding" of tags (although not used like that here).
    ///   </para>
    /// </remarks>
    // ReSharper disable InconsistentNaming
    public const int EventIdCallbackEnqueuerOverflowClearing = 1102;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// A callback enqueuer overflow clearing.
    /// </summary>
    public void CallbackEnqueuerOverflowClearing(long count)
    {
        // The count is a long, so totals beyond the int range can be reported; negative counts
        // throw.
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        // Logged as Information rather than Error, because it marks the end of the condition
        // reported under 1101.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture,
                "The overflow condition of the callback enqueuer is clearing. The overflow count was {0}.", count),
            LogEntryType.Information, EventIdCallbackEnqueuerOverflowClearing);
    }

    #endregion Implementation of CallbackEnqueuerOverflowClearing

    #region Implementation of CallbackError

    /// <summary>
    /// Represents the event identifier for <see cref="CallbackError"/>.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///   Assigning a contiguous block of values to public constants containing event identifiers,
    ///   since the ETW provider allows "bit coding" of tags (although not used like that here).
    ///   </para>
    /// </remarks>
    // ReSharper disable InconsistentNaming
    public const int EventIdCallbackError = 101;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// A callback error.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
    public void CallbackError([NotNull] string name, [NotNull] string type, [NotNull] string source, [NotNull] string descend)
    {
        // All four strings are checked before the message is built, so a null never reaches
        // string.Format as an empty placeholder.
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(descend, nameof(descend));
        // Placeholder order differs from argument order: {0} is name, {1} type, {2} source, {3}
        // descend. The descend text follows a CR LF pair on a line of its own. The identifier 101
        // lies outside the 1000..1999 block named by the region.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture,
                "CALLBACK ERROR. An exception of type \"{1}\" from source \"{2}\" " +
                    "has occurred in callback '{0}'. The exception descend follows.\r\n{3}", name, type,
                source, descend),
            LogEntryType.Error, EventIdCallbackError);
    }

    #endregion Implementation of CallbackError

    #region Implementation of EnqueuingItemChangedOverflow

    /// <summary>
    /// Represents the event identifier for <see cref="EnqueuingItemChangedOverflow"/>.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///   Assigning a contiguous block of values to public constants containing event identifiers,
    ///   since the ETW provider allows "bit coding" of tags (although not used like that here).
    ///   </para>
    /// </remarks>
    // ReSharper disable InconsistentNaming
    public const int EventIdEnqueuingItemChangedOverflow = 1103;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// An internal queue of item changed events overflow.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
    public void EnqueuingItemChangedOverflow(int capacity)
    {
        // Same rule as CallbackEnqueuerOverflow: zero passes, negatives throw; the message adds
        // the word events after the capacity.
        Always.Requires<ArgumentOutOfRangeException>(capacity >= 0, nameof(capacity));
        // Identifier 1103 is the last but one in the block; the region header records 1104 as the
        // last used, so a new event should take 1105.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture,
                "Overflow of the item changed queue. The bounded queue capacity is {0} events.", capacity),
            LogEntryType.Error, EventIdEnqueuingItemChangedOverflow);
    }

    #endregion Implementation of EnqueuingItemChangedOverflow

    #region Implementation of EnqueuingItemChangedOverflowClearing

    /// <summary>
    /// Represents the event identifier for <see cref="EnqueuingItemChangedOverflowClearing"/>.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///   Assigning a contiguous block of values to public constants containing event identifiers,
    ///   since the ETW provider allows "bit coding" of tags (although not used like that here).
    ///   </para>
    /// </remarks>
    // ReSharper disable InconsistentNaming
    public const int EventIdEnqueuingItemChangedOverflowClearing = 1104;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// An internal queue of item changed events overflow clearing.
    /// </summary>
    public void EnqueuingItemChangedOverflowClearing(long count)
    {
        // Negative counts throw before logging; zero is a valid count.
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        // Pairs with 1103 in the same way that 1102 pairs with 1101, and is logged at Information
        // level.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture,
                "The overflow condition of the item changed queue is clearing. " +
                    "The overflow event count was {0}.", count),
            LogEntryType.Information, EventIdEnqueuingItemChangedOverflowClearing);
    }

    #endregion Implementation of EnqueuingItemChangedOverflowClearing

    #region Implementation of SendCallbackError

    /// <summary>
    /// Represents the event identifier for <see cref="SendCallbackError"/>.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///   Assigning a contiguous block of values to public constants containing event identifiers,
    ///   since the ETW provider allows "bit coding" of tags (although not used like that here).
    ///   </para>
    /// </remarks>
    // ReSharper disable InconsistentNaming
    public const int EventIdSendCallbackError = 102;
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// A send callback error.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
    public void SendCallbackError([NotNull] string name, [NotNull] string type, [NotNull] string source, [NotNull] string descend)
    {
        // Validation mirrors CallbackError so that both error events reject null input alike.
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(descend, nameof(descend));
        // Same argument order as CallbackError ({0} name, {3} descend after CR LF); the identifier
        // 102 also lies outside the 1000..1999 block.
        this.RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture,
                "SEND CALLBACK ERROR. An exception of type \"{1}\" from source \"{2}\" " +
                    "has occurred while sending callback '{0}'. The exception descend follows.\r\n{3}", name,
                type, source, descend),
            LogEntryType.Error, EventIdSendCallbackError);
    }

    #endregion Implementation of SendCallbackError

    #endregion Integer (1000..1999) LogEntry event identifiers

    #region ActualEventSource (singleton internal instance) class

    /// <summary>
    /// Created during static initialization and never replaced, so every caller of Log shares this
    /// one source.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private static readonly EasyDAClientEventSource ALog = new EasyDAClientEventSource();

    #endregion
}
