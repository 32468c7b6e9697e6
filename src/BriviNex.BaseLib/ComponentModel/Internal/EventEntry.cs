/*
 * Records one raised event as an immutable, serializable entry: its reflection info, name, sender,
 * arguments, a tick count and a timestamp. Display and ColumnDisplay attributes on the properties
 * set their order, short names and categorization for tabular views. Derived values such as the
 * declaring type name, the sender type name, local time and Succeeded are computed from the stored
 * fields on every read. Clone goes through the copy constructor. Serialization writes each stored
 * field under its property name after the base class data, and the protected constructor reads
 * them back under the same keys.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Represents event-related information.
/// </summary>
/// <seealso cref="Info"/>
[Designable(false)]
[Serializable]
[ComVisible(false)]
[CLSCompliant(true)]
public class EventEntry : Info
{

    #region Construction

    /// <summary>
    /// Every argument passes the source through the null check, because a chained constructor call
    /// cannot run a statement beforehand.
    /// </summary>
    public EventEntry([NotNull] EventEntry eventEntry)
        : this(Always.PassThroughNonNull(eventEntry, nameof(eventEntry)).Tick,
            Always.PassThroughNonNull(eventEntry, nameof(eventEntry)).Time,
            Always.PassThroughNonNull(eventEntry, nameof(eventEntry)).EventInfo,
            Always.PassThroughNonNull(eventEntry, nameof(eventEntry)).EventName,
            Always.PassThroughNonNull(eventEntry, nameof(eventEntry)).Sender,
            Always.PassThroughNonNull(eventEntry, nameof(eventEntry)).EventArgs)
    { }

    /// <summary>
    /// Takes the event name from EventInfo.Name. The six-argument overload allows a name that
    /// differs from the reflected one.
    /// </summary>
    public EventEntry(long tick, DateTimeOffset time, [NotNull] EventInfo eventInfo, [CanBeNull] object sender,
        [NotNull] EventArgs eventArgs)
        : this(tick, time, Always.PassThroughNonNull(eventInfo, nameof(eventInfo)),
            Always.PassThroughNonNull(eventInfo, nameof(eventInfo)).Name, sender,
            Always.PassThroughNonNull(eventArgs, nameof(EventArgs)))
    { }

    /// <summary>
    /// Sender may be null, for example for a static event. Tick and Time are stored as given,
    /// without any ordering check.
    /// </summary>
    public EventEntry(long tick, DateTimeOffset time, [NotNull] EventInfo eventInfo, [NotNull] string eventName,
        [CanBeNull] object sender, [NotNull] EventArgs eventArgs)
    {
        Always.RequiresNotNull(eventInfo, nameof(eventInfo));
        Always.RequiresNotNull(eventName, nameof(eventName));
        Always.RequiresNotNull(eventArgs, nameof(eventArgs));

        EventArgs = eventArgs;
        EventInfo = eventInfo;
        EventName = eventName;
        Sender = sender;
        Tick = tick;
        Time = time;
    }

    #endregion

    #region Operators

    /// <summary>
    /// object.Equals returns true for two nulls and false when only one side is null, and otherwise
    /// calls the overridden Equals.
    /// </summary>
    public static bool operator ==([CanBeNull] EventEntry left, [CanBeNull] EventEntry right)
    {
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] EventEntry left, [CanBeNull] EventEntry right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Serialization-Related Methods

    /// <summary>
    /// Reads back the keys written by GetObjectData, so the names and types here must stay in step
    /// with that method.
    /// </summary>
    protected EventEntry([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        EventArgs = info.GetObjectNotNull<EventArgs>(nameof(EventArgs));
        EventInfo = info.GetObjectNotNull<EventInfo>(nameof(EventInfo));
        EventName = info.GetStringNotNull(nameof(EventName));
        // Sender is read without a not-null check because it may have been written as null.
        Sender = info.GetObject(nameof(Sender));
        Tick = info.GetInt64(nameof(Tick));
        // The time comes back as a DateTimeOffset, so its offset round-trips along with the
        // instant.
        Time = info.GetObject<DateTimeOffset>(nameof(Time));
    }

    #endregion

    /// <summary>
    /// Declaring type.
    /// </summary>
    [Display(AutoGenerateField = false, Order = 5, ShortName = @"Declaring Type")]
    [ColumnDisplay(Categorized = true, RefinementRank = 1)]
    [NotNull]
    public Type DeclaringType => EventInfo.DeclaringType;

    /// <summary>
    /// Name of the declaring type.
    /// </summary>
    [Display(AutoGenerateField = false, Order = 6, ShortName = @"Declaring Type Name")]
    [ColumnDisplay(Categorized = true, RefinementRank = 1)]
    [IsValueEvident(true)]
    [NotNull]
    public string DeclaringTypeName => DeclaringType.Name;

    /// <summary>
    /// Event arguments.
    /// </summary>
    [Display(AutoGenerateField = true, Order = 11, ShortName = "Event\nArguments")]
    [NotNull]
    public EventArgs EventArgs { get; }

    /// <summary>
    /// Event information.
    /// </summary>
    [Display(AutoGenerateField = false, Order = 4, ShortName = "Event Info")]
    [NotNull]
    public EventInfo EventInfo { get; }

    /// <summary>
    /// Name of the event.
    /// </summary>
    [Display(AutoGenerateField = true, Order = 7, ShortName = "Event\nName")]
    [NotNull]
    [ColumnDisplay(Categorized = true)]
    public string EventName { get; }

    /// <summary>
    /// Sender.
    /// </summary>
    [Display(AutoGenerateField = false, Order = 8, ShortName = "Sender")]
    [CanBeNull]
    public object Sender { get; }

    /// <summary>
    /// Type of the sender.
    /// </summary>
    [Display(AutoGenerateField = false, Order = 9, ShortName = "Sender Type")]
    [ColumnDisplay(Categorized = true, RefinementRank = 1)]
    [CanBeNull]
    public Type SenderType => Sender?.GetType();

    /// <summary>
    /// Name of the sender type.
    /// </summary>
    [Display(AutoGenerateField = true, Order = 10, ShortName = "Sender\nType Name")]
    [ColumnDisplay(Categorized = true, RefinementRank = 0)]
    [IsValueEvident(true)]
    [CanBeNull]
    public string SenderTypeName => SenderType?.Name;

    /// <summary>
    /// Indicates whether the event has reported success (for operation events).
    /// </summary>
    [Display(AutoGenerateField = false, Order = 21, ShortName = @"Succeeded")]
    [ColumnDisplay(Categorized = true, RefinementRank = 1)]
    [System.ComponentModel.Browsable(false)]
    public bool Succeeded => (EventArgs as OperationEventArgs)?.Succeeded ?? true;

    /// <summary>
    /// Tick.
    /// </summary>
    [Display(AutoGenerateField = true, Order = 1, ShortName = "Tick")]
    public long Tick { get; }

    /// <summary>
    /// Time.
    /// </summary>
    [Display(AutoGenerateField = false, Order = 2, ShortName = "Time")]
    [DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
    public DateTimeOffset Time { get; }

    /// <summary>
    /// Time, converted to local time.
    /// </summary>
    [Display(AutoGenerateField = true, Order = 3, ShortName = "Time (Local)")]
    [DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
    public DateTimeOffset TimeLocal => Time.ToLocalTime();

    #region Base Class Methods

    /// <summary>
    /// Creates a deep copy of the object.
    /// </summary>
    /// <returns><see cref="EventEntry"/>.</returns>
    public override object Clone()
    {
        // DeepClone builds the entry through the copy constructor, which keeps the same EventInfo,
        // Sender and EventArgs references.
        return DeepClone();
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The runtime types must match exactly, so an entry never equals an instance of a derived
        // class.
        if (obj.GetType() != GetType())
            return false;
        return Equals((EventEntry)obj);
    }

    public override int GetHashCode()
    {
        // Mixes the base hash with EventInfo and Tick using the multiply-by-397 pattern. Leaving
        // out the other fields is allowed, because equal entries share EventInfo and Tick and so
        // hash alike.
        return (((base.GetHashCode() * 397) ^ EventInfo.GetHashCode()) * 397) ^ Tick.GetHashCode();
    }

    public override string ToString()
    {
        // Produces text such as "DeclaringTypeName.EventName: " followed by the arguments' own
        // ToString.
        return $@"{DeclaringTypeName}.{EventName}: {EventArgs}";
    }

    #endregion

    #region General Public Methods

    /// <summary>
    /// Used for object serialization.
    /// </summary>
    /// <param name="info">SerializationInfo.</param>
    /// <param name="context">StreamingContext.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base data is written first, mirroring the deserialization constructor, which passes
        // the info to the base class before reading these keys.
        base.GetObjectData(info, context);
        info.AddValue(nameof(EventArgs), EventArgs);
        info.AddValue(nameof(EventInfo), EventInfo);
        info.AddValue(nameof(EventName), EventName);
        // A null Sender is stored as null.
        info.AddValue(nameof(Sender), Sender);
        info.AddValue(nameof(Tick), Tick);
        info.AddValue(nameof(Time), Time);
    }

    #endregion

    #region Non-Public Methods

    protected bool Equals([NotNull] EventEntry other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Every stored field must match. Sender uses the static Equals so that two null senders
        // count as equal, and Time uses DateTimeOffset equality, which compares instants
        // regardless of offset.
        return base.Equals(other)
               && EventArgs.Equals(other.EventArgs)
               && EventInfo.Equals(other.EventInfo)
               && (EventName == other.EventName)
               && Equals(Sender, other.Sender)
               && Tick == other.Tick
               && Time == other.Time;
    }

    [NotNull]
    private EventEntry DeepClone()
    {
        // Copies field by field into a new instance of EventEntry, even when called on a derived
        // type.
        return new EventEntry(this);
    }

    #endregion

}

}
