using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Internal;

/// <summary>
/// Represents a node in a OPC-UA capture header statistics forest.
/// </summary>
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[DisplayName("OPC-UA Capture Header Statistics Forest Node")]
public sealed class UACaptureHeaderStatisticsForestNode : BriviNex.BaseLib.Info
{
    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="key">The key used to organize the statistics in the tree.</param>
    public UACaptureHeaderStatisticsForestNode([CanBeNull] object key) => Key = key;

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="key">The key used to organize the statistics in the tree.</param>
    /// <param name="captureHeader">The capture header.</param>
    /// <param name="temporalSequenceStatisticsEntry">Temporal sequence statistics entry.</param>
    /// <param name="reducedCaptureHeader">The reduced capture header, containing only members relevant for display
    /// in this forest.</param>
    public UACaptureHeaderStatisticsForestNode([CanBeNull] object key, [CanBeNull] UACaptureHeader captureHeader,
        [CanBeNull] TemporalSequenceStatisticsEntry temporalSequenceStatisticsEntry,
        [CanBeNull] UACaptureHeader reducedCaptureHeader)
    {
        // Each argument is stored as given, with no copy, so later changes to these objects show
        // through this node.
        CaptureHeader = captureHeader;
        Key = key;
        ReducedCaptureHeader = reducedCaptureHeader;
        StatisticsEntry = temporalSequenceStatisticsEntry;
    }

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="captureHeaderStatisticsForestNode">The instance from which to copy.</param>
    public UACaptureHeaderStatisticsForestNode([NotNull] UACaptureHeaderStatisticsForestNode
        captureHeaderStatisticsForestNode)
    {
        // Preconditions
        Always.RequiresNotNull(captureHeaderStatisticsForestNode, nameof(captureHeaderStatisticsForestNode));

        // Each nested object is copied through its own copy constructor, so the clone shares no
        // header or statistics instance with the source, and a null member stays null.
        CaptureHeader = captureHeaderStatisticsForestNode.CaptureHeader == null
            ? null
            : new UACaptureHeader(captureHeaderStatisticsForestNode.CaptureHeader);
        // WeakClone is used for the key because its type is unknown here; unlike the headers and
        // statistics entry, the key is not copied through a typed copy constructor.
        Key = BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.WeakClone(captureHeaderStatisticsForestNode.Key);
        ReducedCaptureHeader = captureHeaderStatisticsForestNode.ReducedCaptureHeader == null
            ? null
            : new UACaptureHeader(captureHeaderStatisticsForestNode.ReducedCaptureHeader);
        // The statistics entry is copied like the headers, so changes to the statistics of one
        // node never reach its clone.
        StatisticsEntry = captureHeaderStatisticsForestNode.StatisticsEntry == null
            ? null
            : new TemporalSequenceStatisticsEntry(captureHeaderStatisticsForestNode.StatisticsEntry);
    }

    /// <summary>
    /// Initializes a new instance by deserializing it from serialization storage.
    /// </summary>
    /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
    /// <param name="context">The source (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
    [Throws(typeof(ArgumentNullException))]
    private UACaptureHeaderStatisticsForestNode([NotNull] SerializationInfo info, StreamingContext context) :
        base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // The names read here must match those written in GetObjectData; renaming a property
        // changes the stored name and breaks reading of data written earlier.
        CaptureHeader = info.GetObject<UACaptureHeader>(nameof(CaptureHeader));
        // The key is read as a plain object because it can be of any type or null.
        Key = info.GetObject(nameof(Key));
        ReducedCaptureHeader = info.GetObject<UACaptureHeader>(nameof(ReducedCaptureHeader));
        StatisticsEntry = info.GetObject<TemporalSequenceStatisticsEntry>(nameof(StatisticsEntry));
    }

    /// <summary>
    /// Tests two instances for equality.
    /// </summary>
    /// <param name="left">Left instance.</param>
    /// <param name="right">Right instance.</param>
    public static bool operator ==([CanBeNull] UACaptureHeaderStatisticsForestNode left,
        [CanBeNull] UACaptureHeaderStatisticsForestNode right) => object.Equals(left, right);

    /// <summary>
    /// Tests two instances for inequality.
    /// </summary>
    /// <param name="left">Left instance.</param>
    /// <param name="right">Right instance.</param>
    public static bool operator !=([CanBeNull] UACaptureHeaderStatisticsForestNode left,
        [CanBeNull] UACaptureHeaderStatisticsForestNode right) => !object.Equals(left, right);

    /// <summary>
    /// Gets the full capture header associated with the key.
    /// </summary>
    [ColumnDisplay(RefinementRank = 1)]
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Capture Header")]
    [Display(AutoGenerateField = false, ShortName = "Capture Header")]
    [Description("The full capture header associated with the key.")]
    public UACaptureHeader CaptureHeader { get; }

    /// <summary>
    /// Gets the key used to organize the statistics in the tree.
    /// </summary>
    [ColumnDisplay(RefinementRank = 1)]
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Key")]
    [Display(AutoGenerateField = false, ShortName = "Key")]
    [Description("The key used to organize the statistics in the tree.")]
    public object Key { get; }

    /// <summary>
    /// Gets the reduced capture header, containing only the members relevant for display.
    /// </summary>
    [ColumnDisplay(RefinementRank = 0)]
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Reduced Capture Header")]
    [Display(ShortName = "Reduced Capture Header")]
    [Description("The reduced capture header, containing only the members relevant for display.")]
    public UACaptureHeader ReducedCaptureHeader { get; }

    /// <summary>
    /// Gets the statistics for the given key.
    /// </summary>
    [ColumnDisplay(RefinementRank = 0)]
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Statistics Entry")]
    [Display(ShortName = "Statistics Entry")]
    [Description("The statistics for the given key.")]
    public TemporalSequenceStatisticsEntry StatisticsEntry { get; }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    public override bool Equals(object obj)
    {
        // A null argument is never equal, so the typed Equals below can rely on a non-null other.
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Types are compared exactly rather than with "is", so a node is never equal to an
        // instance of another type even when the members match.
        if (obj.GetType() != GetType())
            return false;
        // The cast cannot fail, because the exact type was checked just above.
        return Equals((UACaptureHeaderStatisticsForestNode)obj);
    }

    /// <summary>
    /// Gets hash code for an instance of this type.
    /// </summary>
    public override int GetHashCode() =>
        ((base.GetHashCode() * 397) ^ (CaptureHeader != null ? CaptureHeader.GetHashCode() : 0)) * 397 ^
        (Key != null ? Key.GetHashCode() : 0);

    /// <inheritdoc/>
    public override string ToString() => Key?.ToString() ?? string.Empty;

    /// <inheritdoc/>
    public override object Clone() => DeepClone();

    /// <summary>
    /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/>. It is used
    /// to serialize the target object.
    /// </summary>
    /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
    /// <param name="context">The source (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
    [Throws(typeof(ArgumentNullException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Preconditions
        Always.RequiresNotNull(info, nameof(info));

        // Base state is written first, in line with the deserializing constructor, which lets the
        // base read its own members before this class reads its members.
        base.GetObjectData(info, context);

        // Null members are written as they are, and the deserializing constructor gets them back
        // as null.
        info.AddValue(nameof(CaptureHeader), CaptureHeader);
        info.AddValue(nameof(Key), Key);
        info.AddValue(nameof(ReducedCaptureHeader), ReducedCaptureHeader);
        info.AddValue(nameof(StatisticsEntry), StatisticsEntry);
    }

    /// <summary>
    /// Returns a new instance which is a deep clone of this instance.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private UACaptureHeaderStatisticsForestNode DeepClone() => new(this);

    /// <summary>
    /// Tests an instance for equality.
    /// </summary>
    /// <param name="other">The instance to test.</param>
    private bool Equals([NotNull] UACaptureHeaderStatisticsForestNode other) =>
        base.Equals(other) && object.Equals(CaptureHeader, other.CaptureHeader) &&
        object.Equals(Key, other.Key) && object.Equals(ReducedCaptureHeader, other.ReducedCaptureHeader) &&
        object.Equals(StatisticsEntry, other.StatisticsEntry);
}
