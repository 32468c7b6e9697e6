/*
 * Captures the arguments of one TraceListener call (Fail, TraceData, TraceEvent, TraceTransfer,
 * Write or WriteLine) as properties of a TraceEntry, so the call can be stored, shown as a table
 * row and replayed later. TraceEntryType picks the listener method and TraceEntrySubtype picks its
 * overload; OutputTo reads both and forwards the stored values to a listener. Read-only properties
 * such as FormattedMessage, Details and CategoryOrSourceShort work out display values from the
 * stored ones on each read, with nothing cached. GetObjectData and the protected constructor write
 * and read the same seventeen keys, and Clone goes through the copy constructor.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics
{
/// <summary>
/// Contains information about a single diagnostic object or event, which is external to the context of .NET's TraceListener.
/// </summary>
[Serializable]
[ComVisible(false)]
[Designable(false)]
public class TraceEntry : Info
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="TraceEntry"/> class.
    /// </summary>
    /// <param name="tick">
    /// The tick number.
    /// </param>
    /// <param name="time">
    /// The instant of the event.
    /// </param>
    public TraceEntry(long tick, DateTimeOffset time)
    {
        // Tick and Time are get-only, so constructors are the only place they can be set. Every
        // other property is settable and keeps its default here: EventId 0, TraceEntrySubtype 0, a
        // null Arguments, and so on.
        Tick = tick;
        Time = time;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TraceEntry"/> class.
    /// </summary>
    /// <param name="traceEntry">
    /// The trace log entry that serves as a prototype.
    /// </param>
    public TraceEntry([NotNull] TraceEntry traceEntry)
        : this(Always.PassThroughNonNull(traceEntry, nameof(traceEntry)).Tick,
            Always.PassThroughNonNull(traceEntry, nameof(traceEntry)).Time)
    {
        // The chained call has already taken Tick and Time from the prototype, passing it through
        // PassThroughNonNull in each argument because that call runs before this body. The
        // remaining fifteen settable properties are copied by assignment, so Arguments, DataArray,
        // Data and TraceEventCache refer to the same objects as the prototype's. Nothing from the
        // prototype's Info part is passed on; that part comes from the parameterless base
        // constructor reached through the chain.
        this.Arguments = traceEntry.Arguments;
        this.Category = traceEntry.Category;
        this.Data = traceEntry.Data;
        this.DataArray = traceEntry.DataArray;
        this.DetailMessage = traceEntry.DetailMessage;
        this.EventId = traceEntry.EventId;
        this.Format = traceEntry.Format;
        this.IndentLevel = traceEntry.IndentLevel;
        this.Message = traceEntry.Message;
        this.RelatedActivityId = traceEntry.RelatedActivityId;
        this.Source = traceEntry.Source;
        this.TraceEntrySubtype = traceEntry.TraceEntrySubtype;
        this.TraceEntryType = traceEntry.TraceEntryType;
        this.TraceEventType = traceEntry.TraceEventType;
        this.TraceEventCache = traceEntry.TraceEventCache;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TraceEntry"/>
    /// class with serialized data.
    /// </summary>
    protected TraceEntry([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Each key read here is the one written by GetObjectData, so renaming a key on only one
        // side breaks deserialization for it. Tick and Time are read from the stream too, because
        // this constructor chains to the base serialization constructor and not to the (tick,
        // time) one. Assigning those get-only properties is allowed because this is a constructor.
        // GetString, GetInt32 and GetInt64 are the standard SerializationInfo getters, which throw
        // SerializationException when a key is absent.
        this.Arguments = info.GetObject<object[]>("Arguments");
        this.Category = info.GetString("Category");
        this.Data = info.GetObject("Data");
        this.DataArray = info.GetObject<object[]>("DataArray");
        this.DetailMessage = info.GetString("DetailMessage");
        this.EventId = info.GetInt32("EventId");
        this.Format = info.GetString("Format");
        this.IndentLevel = info.GetInt32("IndentLevel");
        this.Message = info.GetString("Message");
        this.RelatedActivityId = info.GetObject<Guid>("RelatedActivityId");
        this.Source = info.GetString("Source");
        this.Tick = info.GetInt64("Tick");
        this.Time = info.GetObject<DateTimeOffset>("Time");
        this.TraceEntrySubtype = info.GetInt32("TraceEntrySubtype");
        this.TraceEntryType = info.GetObject<TraceEntryType>("TraceEntryType");
        this.TraceEventType = info.GetObject<TraceEventType>("TraceEventType");
        this.TraceEventCache = info.GetObject<TraceEventCache>("TraceEventCache");
    }

    #endregion

    #region "operator==" and related functionality
    // =============================================================================================
    /// <summary>
    /// Is comparison operator equals.
    /// </summary>
    /// <param name="left">
    /// The left operand.
    /// </param>
    /// <param name="right">
    /// The right operand.
    /// </param>
    public static bool operator ==([CanBeNull] TraceEntry left, [CanBeNull] TraceEntry right)
    {
        // The static object.Equals returns true when both operands are the same reference or both
        // are null. It returns false when exactly one is null and otherwise calls the
        // Equals(object) override below, so a null operand is never dereferenced.
        return Equals(left, right);
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Is comparison operator not equals.
    /// </summary>
    public static bool operator !=([CanBeNull] TraceEntry left, [CanBeNull] TraceEntry right)
    {
        // Defined as the exact negation of the same static Equals call, so == and != can never
        // disagree.
        return !Equals(left, right);
    }
    // =============================================================================================

    #endregion

    #region Public Properties
    // =============================================================================================
    /// <summary>
    /// Gets the argument 0.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 40, ShortName = "Argument 0")]
    [System.ComponentModel.DisplayName("Argument 0")]
    public object Argument0
    {
        // Argument0 through Argument9 expose the first ten Arguments items as separate columns.
        // The ArgumentCount guard returns null for a missing position instead of indexing past the
        // end, and also when Arguments is null, since ArgumentCount is then 0. Items past index 9
        // have no column of their own.
        get { return (this.ArgumentCount <= 0) ? null : this.Arguments[0]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the argument 1.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 41, ShortName = "Argument 1")]
    [System.ComponentModel.DisplayName("Argument 1")]
    public object Argument1
    {
        // Example: with Arguments of length 1, ArgumentCount is 1, the test 1 <= 1 holds and this
        // returns null; with length 2 it returns Arguments[1].
        get { return (this.ArgumentCount <= 1) ? null : this.Arguments[1]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the argument 2.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 42, ShortName = "Argument 2")]
    [System.ComponentModel.DisplayName("Argument 2")]
    public object Argument2
    {
        get { return (this.ArgumentCount <= 2) ? null : this.Arguments[2]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the argument 3.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 43, ShortName = "Argument 3")]
    [System.ComponentModel.DisplayName("Argument 3")]
    public object Argument3
    {
        get { return (this.ArgumentCount <= 3) ? null : this.Arguments[3]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the argument 4.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 44, ShortName = "Argument 4")]
    [System.ComponentModel.DisplayName("Argument 4")]
    public object Argument4
    {
        get { return (this.ArgumentCount <= 4) ? null : this.Arguments[4]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the argument 5.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 45, ShortName = "Argument 5")]
    [System.ComponentModel.DisplayName("Argument 5")]
    public object Argument5
    {
        get { return (this.ArgumentCount <= 5) ? null : this.Arguments[5]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the argument 6.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 46, ShortName = "Argument 6")]
    [System.ComponentModel.DisplayName("Argument 6")]
    public object Argument6
    {
        get { return (this.ArgumentCount <= 6) ? null : this.Arguments[6]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the argument 7.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 47, ShortName = "Argument 7")]
    [System.ComponentModel.DisplayName("Argument 7")]
    public object Argument7
    {
        get { return (this.ArgumentCount <= 7) ? null : this.Arguments[7]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the argument 8.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 48, ShortName = "Argument 8")]
    [System.ComponentModel.DisplayName("Argument 8")]
    public object Argument8
    {
        get { return (this.ArgumentCount <= 8) ? null : this.Arguments[8]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the argument 9.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 4)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 49, ShortName = "Argument 9")]
    [System.ComponentModel.DisplayName("Argument 9")]
    public object Argument9
    {
        // A position that holds a stored null and a position past the end both read as null here;
        // only ArgumentCount tells them apart.
        get { return (this.ArgumentCount <= 9) ? null : this.Arguments[9]; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the number of the arguments.
    /// </summary>
    [ColumnDisplay(RefinementRank = 3)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 30, ShortName = "Argument Count")]
    [System.ComponentModel.DisplayName("Argument Count")]
    public int ArgumentCount
    {
        // A null Arguments counts as 0, the same as an empty array, which is what lets every
        // ArgumentN getter skip its own null check.
        get { return (this.Arguments is null) ? 0 : this.Arguments.Length; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the arguments.
    /// </summary>
    [CanBeNull]
    [ItemCanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 19, ShortName = "Arguments")]
    [System.ComponentModel.DisplayName("Arguments")]
    [PropertyBehavior(true)]
    public object[]? Arguments { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the category.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(Categorized = true, RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 4, ShortName = "Category")]
    [System.ComponentModel.DisplayName("Category")]
    [PropertyBehavior(true)]
    public string? Category { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the category or source.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(Categorized = true, RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 6, ShortName = "Category\r\nOr Source")]
    [System.ComponentModel.DisplayName("Category Or Source")]
    public string? CategoryOrSource
    {
        // Category wins whenever it is non-null, even if it is empty. Source is used only when
        // Category is null, and the result is null when both are null.
        get { return this.Category ?? this.Source; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the "short" category or source, i.e. without dots.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(Categorized = true, RefinementRank = 0)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 7, ShortName = "Category\r\nOr Source\r\n(Short)")]
    [System.ComponentModel.DisplayName("Category Or Source Short")]
    public string? CategoryOrSourceShort
    {
        get
        {
            // Builds on CategoryOrSource, so the same Category-before-Source choice is made before
            // any shortening, and a null from it is returned as is.
            var result = this.CategoryOrSource;
            if (result is null)
                return result;

            // With no dot, LastIndexOf returns -1 and the whole value comes back unchanged.
            // Otherwise Mid is given the position one past the last dot: for "App.Net.Client" the
            // last dot is at index 7, so Mid starts at index 8.
            var lastDotIndex = result.LastIndexOf('.');
            return (lastDotIndex == -1) ? result : result.Mid(lastDotIndex + 1);
        }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the data.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 17, ShortName = "Data")]
    [System.ComponentModel.DisplayName("Data")]
    [PropertyBehavior(true)]
    public object? Data { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the data array.
    /// </summary>
    [CanBeNull]
    [ItemCanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 16, ShortName = "Data Array")]
    [System.ComponentModel.DisplayName("Data Array")]
    [PropertyBehavior(true)]
    public object[]? DataArray { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the details (the most specific one that is available).
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 1)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 19, ShortName = "Details")]
    [System.ComponentModel.DisplayName("Details")]
    public object? Details
    {
        // Returns the first non-null of Data, DataArray, Arguments and DetailMessage, in that
        // order. An empty array still counts as non-null and stops the chain before the later
        // values are looked at.
        get { return this.Data ?? this.DataArray ?? this.Arguments ?? (object?)this.DetailMessage; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the detail message.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 21, ShortName = "Detail Message")]
    [System.ComponentModel.DisplayName("Detail Message")]
    [PropertyBehavior(true)]
    public string? DetailMessage { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the event identifier.
    /// </summary>
    [ColumnDisplay(RefinementRank = 0)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 12, ShortName = "Ev.\r\nID")]
    [System.ComponentModel.DisplayName("Event ID")]
    [PropertyBehavior(true)]
    public int EventId { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the format.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 14, ShortName = "Format")]
    [System.ComponentModel.DisplayName("Format")]
    [PropertyBehavior(true)]
    public string? Format { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the formatted message.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 0)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 15, ShortName = "Formatted Message")]
    [System.ComponentModel.DisplayName("Formatted Message")]
    public string? FormattedMessage
    {
        // Message is returned unchanged whenever it is set, even if Format is also set. Otherwise
        // a null Format gives null, and a non-null Format is filled from PreformattedArguments
        // under the invariant culture, using an empty array when Arguments is null. Example:
        // Format "{0} of {1}" with Arguments [3, 10] gives "3 of 10". A placeholder such as {2}
        // with only two arguments makes String.Format throw FormatException, and ToString reaches
        // this getter too.
        get { return this.Message ?? ((this.Format is null) ? null : String.Format(CultureInfo.InvariantCulture, this.Format, this.PreformattedArguments ?? Array.Empty<object>())); }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the level of indentation.
    /// </summary>
    [ColumnDisplay(RefinementRank = 2, MaximumWidth = 6)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 5, ShortName = "Indent Level")]
    [System.ComponentModel.DisplayName("Indent Level")]
    [PropertyBehavior(true)]
    public int IndentLevel { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the message.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 13, ShortName = "Message")]
    [System.ComponentModel.DisplayName("Message")]
    [PropertyBehavior(true)]
    public string? Message { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the message or format.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 15, ShortName = "Message Or Format")]
    [System.ComponentModel.DisplayName("Message Or Format")]
    public string? MessageOrFormat
    {
        // Unlike FormattedMessage, this returns the raw Format text without filling its
        // placeholders, so it cannot throw on a placeholder that has no matching argument.
        get { return this.Message ?? this.Format; }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the preformatted arguments.
    /// </summary>
    [CanBeNull]
    [ItemCanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 20, ShortName = "Preformatted Arguments")]
    [System.ComponentModel.DisplayName("Preformatted Arguments")]
    public object?[]? PreformattedArguments
    {
        get
        {
            // Decides, without allocating, whether Preformat would change an argument, and mirrors
            // Preformat's tests step for step. The two must stay in step: when this returns false
            // for every argument, the original array is returned and Preformat never runs.
            static bool NeedsPreformatting(object? obj)
            {
                if (obj is null)
                    return false;
                // Exceptions are singled out so that Preformat can replace them with
                // GetMessageBrief's text before String.Format sees them.
                if (obj is Exception)
                    return true;
                // Only sequences that IsMaterialized accepts and IsTrivialSequence rejects qualify
                // at this step. Any array still qualifies through the separate IsArray test below,
                // even when these sequence tests exclude it.
                if (obj is IEnumerable enumerable)
                {
                    if (enumerable.IsMaterialized() && !obj.GetType().IsTrivialSequence())
                        return true;
                }
                if (obj.GetType().IsArray)
                    return true;
                return false;
            }

            // Only reached with an array, so the cast succeeds. The array is turned into text
            // through the ToString overload that takes a format provider (null here) and
            // ArrayFormattingParameters.Dense.
            static object? PreformatArray(object? obj)
            {
                return ((Array) obj).ToString((IFormatProvider?) null, ArrayFormattingParameters.Dense);
            }

            static object? Preformat(object? obj)
            {
                // The exception test comes before the sequence test, so an exception type that is
                // also enumerable is still reduced to GetMessageBrief's result.
                if (obj is Exception exception)
                    return exception.GetMessageBrief();
                if (obj is IEnumerable enumerable)
                {
                    // A qualifying sequence is first copied into an object[] by Cast and ToArray,
                    // which enumerates it once, so the array test below then renders it like any
                    // other array.
                    if (enumerable.IsMaterialized() && !obj.GetType().IsTrivialSequence())
                        obj = enumerable.Cast<object>().ToArray();
                }
                // The null-conditional test lets a null argument fall through and be returned as
                // null, while anything that is neither an exception, a qualifying sequence nor an
                // array is returned unchanged.
                if (obj?.GetType().IsArray == true)
                    return PreformatArray(obj);
                return obj;
            }

            // Main code follows
            if (this.Arguments is null)
                return null;
            // When nothing needs preformatting, the stored Arguments array itself is returned, so
            // writing into the result writes into Arguments. Otherwise Array.ConvertAll builds a
            // new array of the same length and Arguments is left as it was. Example: Arguments [5,
            // an exception] yields [5, that exception's brief message].
            if (!this.Arguments.Any(NeedsPreformatting))
                return this.Arguments;
            else
                return Array.ConvertAll(this.Arguments, Preformat);
        }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the unique ID identifying the current activity or the transfer of control from one activity to another.
    /// </summary>
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 22, ShortName = "Related Activity ID")]
    [System.ComponentModel.DisplayName("Related Activity ID")]
    [PropertyBehavior(true)]
    public Guid RelatedActivityId { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the source.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(Categorized = true, RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 5, ShortName = "Source")]
    [System.ComponentModel.DisplayName("Source")]
    [PropertyBehavior(true)]
    public string? Source { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Status information.
    /// </summary>
    /// <value>
    /// The status information.
    /// </value>
    [ColumnDisplay(RefinementRank = 5)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 51, ShortName = "Status Info")]
    [System.ComponentModel.DefaultValue(StatusInfo.Normal)]
    [System.ComponentModel.Description("Status information.")]
    [System.ComponentModel.DisplayName("Status Info")]
    [System.Xml.Serialization.XmlIgnore]
    public StatusInfo StatusInfo
    {
        // Worked out from TraceEventType on every read through ToStatusInfo, so there is no
        // separate stored value to keep in sync, and serialization does not store it.
        get { return this.TraceEventType.ToStatusInfo(); }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the tick.
    /// </summary>
    [ColumnDisplay(RefinementRank = 0)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 1, ShortName = "Tick")]
    [System.ComponentModel.DisplayName("Tick")]
    public long Tick { get; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the time of the occurrence of the event.
    /// </summary>
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 2, ShortName = "Time")]
    [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
    public DateTimeOffset Time { get; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the time of the occurrence of the event in local timezone.
    /// </summary>
    [ColumnDisplay(RefinementRank = 0)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 3, ShortName = "Time (Local)")]
    [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
    public DateTimeOffset TimeLocal
    {
        // ToLocalTime keeps the same instant and changes only the offset to the machine's local
        // one, so sorting by Time or by TimeLocal gives the same order.
        get { return this.Time.ToLocalTime(); }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the trace entry subtype.
    /// </summary>
    [ColumnDisplay(RefinementRank = 2, MaximumWidth = 7)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 9, ShortName = "Trace\r\nEntry\r\nSubtype")]
    [System.ComponentModel.DisplayName("Trace Entry Subtype")]
    [PropertyBehavior(true)]
    public int TraceEntrySubtype { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the trace entry type.
    /// </summary>
    [ColumnDisplay(RefinementRank = 0, MaximumWidth = 12)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 8, ShortName = "Trace\r\nEntry\r\nType")]
    [System.ComponentModel.DisplayName("Trace Entry Type")]
    [PropertyBehavior(true)]
    public TraceEntryType TraceEntryType { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the trace event type.
    /// </summary>
    [ColumnDisplay(RefinementRank = 3, MaximumWidth = 11)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 10, ShortName = "Trace\r\nEvent\r\nType")]
    [System.ComponentModel.DisplayName("Trace Event Type")]
    [PropertyBehavior(true)]
    public TraceEventType TraceEventType { get; set; }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the trace event type symbol.
    /// </summary>
    [NotNull]
    [ColumnDisplay(RefinementRank = 0, MaximumWidth = 3)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 11, ShortName = "EVT")]
    [System.ComponentModel.DisplayName("Trace Event Type Symbol")]
    public string TraceEventTypeSymbol
    {
        get
        {
            // Gives a three-letter code for each named TraceEventType member. Any other value,
            // such as the default 0 or a combination like Error | Warning (6), reaches the default
            // branch and is shown as its decimal number, so the result is never null.
            switch (TraceEventType)
            {
                case TraceEventType.Critical:
                    return "CRT";
                case TraceEventType.Error:
                    return "ERR";
                case TraceEventType.Warning:
                    return "WRN";
                case TraceEventType.Information:
                    return "INF";
                case TraceEventType.Verbose:
                    return "VRB";
                case TraceEventType.Start:
                    return "STR";
                case TraceEventType.Stop:
                    return "STP";
                case TraceEventType.Suspend:
                    return "SSP";
                case TraceEventType.Resume:
                    return "RSM";
                case TraceEventType.Transfer:
                    return "TRN";
                default:
                    return ((int) TraceEventType).ToString(CultureInfo.InvariantCulture);
            }
        }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Gets the trace event cache.
    /// </summary>
    [CanBeNull]
    [ColumnDisplay(RefinementRank = 2)]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false, Order = 23, ShortName = "Trace Event Cache")]
    [System.ComponentModel.DisplayName("Trace Event Cache")]
    [PropertyBehavior(true)]
    public TraceEventCache? TraceEventCache { get; set; }
    // =============================================================================================
    #endregion

    #region Overridable Methods
    // =============================================================================================
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    public override object Clone()
    {
        // DeepClone always constructs a TraceEntry, so Clone on an instance of a derived type that
        // does not override it returns a plain TraceEntry holding only the properties declared
        // here.
        return DeepClone();
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Determines whether the specified <see cref="Object" />, is equal to this instance.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // Null is never equal, and the reference check skips the field-by-field comparison when
        // both sides are the same object.
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requiring the exact same runtime type, rather than an is test, keeps equality symmetric:
        // a TraceEntry and an instance of a derived type are unequal in both directions.
        if (obj.GetType() != this.GetType())
            return false;
        // The cast cannot fail after the type check, and the call binds to the protected
        // Equals(TraceEntry) overload that compares the fields.
        return Equals((TraceEntry) obj);
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        // unchecked lets the repeated multiplication by 397 wrap around on overflow instead of
        // throwing when the build checks arithmetic.
        unchecked
        {
            // Starts from the base hash and folds in EventId, Tick, TraceEntrySubtype and
            // TraceEntryType by multiplying by 397 and XORing. All four are also compared in
            // Equals(TraceEntry), so entries that compare equal get equal hashes as long as the
            // base class keeps the same rule. Example: with a base hash of 1 and EventId 5, the
            // first step gives 397 ^ 5 = 392.
            var result = base.GetHashCode();
            result = (result * 397) ^ this.EventId;
            result = (result * 397) ^ this.Tick.GetHashCode();
            result = (result * 397) ^ this.TraceEntrySubtype;
            result = (result * 397) ^ (int) this.TraceEntryType;
            return result;
        }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Outputs this entry to a <see cref="TraceListener"/>.
    /// </summary>
    /// <param name="traceListener">
    /// The trace listener to output this entry to.
    /// </param>
    public void OutputTo([NotNull] TraceListener traceListener)
    {
        // Validate arguments
        Always.RequiresNotNull(traceListener, nameof(traceListener));

        // Output
        traceListener.IndentLevel = IndentLevel;
        // IndentLevel has already been applied to the listener, so it takes effect even when no
        // case below matches. TraceEntryType selects the listener method and TraceEntrySubtype the
        // overload, numbered per method as in the cases. An unknown type or subtype writes nothing
        // and raises no error.
        switch (this.TraceEntryType)
        {
            case TraceEntryType.Fail:
                // Subtype 1 replays Fail with the message alone, and subtype 2 also passes
                // DetailMessage.
                switch (TraceEntrySubtype)
                {
                    case 1:
                        traceListener.Fail(this.Message);
                        break;
                    case 2:
                        traceListener.Fail(this.Message, this.DetailMessage);
                        break;
                }
                break;
            case TraceEntryType.TraceData:
                switch (TraceEntrySubtype)
                {
                    case 1:
                        // The null-forgiving operators only silence nullable warnings; whatever is
                        // stored, null included, is handed to the listener unchanged. Subtype 1
                        // passes the single Data object and subtype 2 the DataArray, matching
                        // TraceData's object overload and its object[] overload.
                        traceListener.TraceData(this.TraceEventCache!, this.Source!, this.TraceEventType, this.EventId, this.Data!);
                        break;
                    case 2:
                        traceListener.TraceData(this.TraceEventCache!, this.Source!, this.TraceEventType, this.EventId, this.DataArray!);
                        break;
                }
                break;
            case TraceEntryType.TraceEvent:
                switch (TraceEntrySubtype)
                {
                    case 1:
                        // Subtype 1 carries no text, subtype 2 passes Message, and subtype 3
                        // passes Format with Arguments.
                        traceListener.TraceEvent(this.TraceEventCache!, this.Source!, this.TraceEventType, this.EventId);
                        break;
                    case 2:
                        traceListener.TraceEvent(this.TraceEventCache!, this.Source!, this.TraceEventType, this.EventId, this.Message!);
                        break;
                    case 3:
                        // Format and the raw Arguments are passed separately, so the listener does
                        // its own formatting; PreformattedArguments is not used on this path.
                        traceListener.TraceEvent(this.TraceEventCache!, this.Source!, this.TraceEventType, this.EventId, this.Format!, this.Arguments!);
                        break;
                }
                break;
            case TraceEntryType.TraceTransfer:
                switch (TraceEntrySubtype)
                {
                    case 1:
                        // Transfer has only subtype 1, which also passes RelatedActivityId.
                        // TraceEventType is not passed on this path.
                        traceListener.TraceTransfer(this.TraceEventCache!, this.Source!, this.EventId, this.Message!, this.RelatedActivityId);
                        break;
                }
                break;
            case TraceEntryType.Write:
                switch (TraceEntrySubtype)
                {
                    // Subtypes 1 and 2 pass Data to the object overloads, and 3 and 4 pass Message
                    // to the string overloads. The even subtypes add Category, and WriteLine below
                    // uses the same numbering.
                    case 1:
                        traceListener.Write(this.Data!);
                        break;
                    case 2:
                        traceListener.Write(this.Data!, this.Category);
                        break;
                    case 3:
                        traceListener.Write(this.Message!);
                        break;
                    case 4:
                        traceListener.Write(this.Message!, this.Category);
                        break;
                }
                break;
            case TraceEntryType.WriteLine:
                switch (TraceEntrySubtype)
                {
                    case 1:
                        traceListener.WriteLine(this.Data!);
                        break;
                    case 2:
                        traceListener.WriteLine(this.Data!, this.Category);
                        break;
                    case 3:
                        traceListener.WriteLine(this.Message!);
                        break;
                    case 4:
                        traceListener.WriteLine(this.Message!, this.Category);
                        break;
                }
                break;
        }
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    public override string ToString()
    {
        // Example: a TraceEvent entry with Source "App", no Category, TraceEventType Warning,
        // EventId 7 and Message "Low disk" gives "TraceEvent(App, Warning, 7): Low disk". Null
        // parts print as empty text. Because FormattedMessage may call String.Format, a Format
        // that does not fit its arguments makes ToString throw.
        return $"{TraceEntryType}({CategoryOrSource}, {TraceEventType}, {EventId}): {this.FormattedMessage}";
    }
    // =============================================================================================

    // =============================================================================================
    /// <summary>
    /// Implements the <see cref="ISerializable" /> interface and
    /// returns the data needed to serialize the target object.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base data goes in first, and then each property is added under the same key the
        // serialization constructor reads. Tick and Time are included because that constructor
        // gets them from nowhere else.
        base.GetObjectData(info, context);

        info.AddValue("Arguments", this.Arguments);
        info.AddValue("Category", this.Category);
        info.AddValue("Data", this.Data);
        info.AddValue("DataArray", this.DataArray);
        info.AddValue("DetailMessage", this.DetailMessage);
        info.AddValue("EventId", this.EventId);
        info.AddValue("Format", this.Format);
        info.AddValue("IndentLevel", this.IndentLevel);
        info.AddValue("Message", this.Message);
        // Guid, DateTimeOffset, the enums, arrays and TraceEventCache go through the object
        // overload of AddValue, matching the GetObject reads. EventId, IndentLevel,
        // TraceEntrySubtype and Tick are stored as int and long, matching GetInt32 and GetInt64.
        info.AddValue("RelatedActivityId", this.RelatedActivityId);
        info.AddValue("Source", this.Source);
        info.AddValue("Tick", this.Tick);
        info.AddValue("Time", this.Time);
        info.AddValue("TraceEntrySubtype", this.TraceEntrySubtype);
        info.AddValue("TraceEntryType", this.TraceEntryType);
        info.AddValue("TraceEventType", this.TraceEventType);
        info.AddValue("TraceEventCache", this.TraceEventCache);
    }
    // =============================================================================================
    #endregion

    #region Private Methods
    // =============================================================================================
    /// <summary>
    /// Are the instances equal.
    /// </summary>
    /// <param name="other">The other object.</param>
    protected bool Equals([NotNull] TraceEntry other)
    {
        // A derived type can call this overload directly, so the check rejects a null other before
        // any field is read.
        Always.RequiresNotNull(other, nameof(other));

        // All seventeen serialized properties take part after the base comparison. Arguments and
        // DataArray go through EnumerableUtilities.SequenceEqual instead of a reference test, and
        // Data through the static object.Equals, which accepts null on either side. Strings
        // compare with ordinal ==, and TraceEventCache with ==, which compares references since
        // that class defines no equality operator. Worked-out properties such as FormattedMessage
        // are not compared, because they follow from these.
        return base.Equals(other)
            && EnumerableUtilities.SequenceEqual(this.Arguments, other.Arguments)
            && this.Category == other.Category
            && Equals(this.Data, other.Data)
            && EnumerableUtilities.SequenceEqual(this.DataArray, other.DataArray)
            && this.DetailMessage == other.DetailMessage
            && this.EventId == other.EventId
            && this.Format == other.Format
            && this.IndentLevel == other.IndentLevel
            && this.Message == other.Message
            && this.RelatedActivityId.Equals(other.RelatedActivityId)
            && this.Source == other.Source
            && this.Tick == other.Tick
            && this.Time == other.Time
            && this.TraceEntrySubtype == other.TraceEntrySubtype
            && this.TraceEntryType == other.TraceEntryType
            && this.TraceEventType == other.TraceEventType
            && this.TraceEventCache == other.TraceEventCache;
    }
    // =============================================================================================

    // =============================================================================================
    [NotNull]
    private TraceEntry DeepClone()
    {
        // The copy constructor assigns references, so the clone shares its Arguments and DataArray
        // arrays and its Data and TraceEventCache objects with this entry. Changing an array
        // element in one entry therefore shows in the other.
        return new TraceEntry(this);
    }
    // =============================================================================================
    #endregion
}
}
