/*
 * Holds an OPC Classic item's value, timestamp and quality as in/out arguments of item operations,
 * on top of whatever result state the base ResultArguments keeps. Value, Quality, Timestamp and
 * TimestampLocal all read and write one private DAVtq, so they are views onto a single object, and
 * assigning Vtq swaps all four at once. Derived classes can fill the object through Assign and
 * AssignInput, which pass incoming values through DAItemPoint.GetValue. Equality, binary
 * serialization and XML reading and writing each defer to the base class first and then add the
 * Vtq part.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;


namespace BriviNex.EasyOpc.DataAccess.Connectivity;

/// <summary>
/// A set of parameters to pass to and/or from the methods that access items (OPC Classic services).
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[DefaultProperty(nameof(Value))]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public abstract class DAItemPointArguments : ResultArguments
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="DAItemPointArguments" /> class.
    /// </summary>
    protected DAItemPointArguments()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="itemPointArguments">An object to be copied.</param>
    protected DAItemPointArguments([NotNull] DAItemPointArguments itemPointArguments)
        : base(itemPointArguments.PassThroughNonNull(nameof(itemPointArguments)))
    {
        // Builds a new DAVtq from the source's rather than sharing its instance, so later setter
        // calls on the copy mutate a different object than the source's backing DAVtq.
        _vtq = new DAVtq(itemPointArguments.Vtq);
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">The serialization information.</param>
    /// <param name="context">The streaming context.</param>
    protected DAItemPointArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
        info.RequiresNotNull(nameof(info));

        // Reads the entry stored under the name "Vtq", the same key GetObjectData writes; going
        // through the Vtq setter keeps the non-null rule for the backing field.
        Vtq = info.GetObjectNotNull<DAVtq>(nameof(Vtq));
    }

    #endregion

    #region Public properties

    /// <summary>
    /// The default quality.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAQuality DefaultQuality => DAVtq.DefaultQuality;

    /// <summary>
    /// The default timestamp (in UTC).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DateTime DefaultTimestamp => DAVtq.DefaultTimestamp;

    /// <summary>
    /// The default "local-time" timestamp.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DateTime DefaultTimestampLocal => DAVtq.DefaultTimestampLocal;

    /// <summary>
    /// The default value, timestamp and quality.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static DAVtq DefaultVtq => DAVtq.Null;

    /// <summary>
    /// The quality.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <i>value</i> is <see langword="null" />.
    /// </exception>
    /// <remarks>
    /// This member has meaning when used in conjunction with some properties, methods or events of some classes.
    /// </remarks>
    [Description("The quality.")]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Category("Input/Output")]
    [ArgumentDirections(ArgumentDirections.InOut)]
    [Display(AutoGenerateField = true, Order = 2903, ShortName = "Quality")]
    [ColumnDisplay(MinimumWidth = -224)]
    [DataMember]
    [DisplayName("Quality")]
    public DAQuality Quality
    {
        // Quality has no storage of its own; it reads and writes the Quality of the current
        // backing DAVtq.
        get => _vtq.Quality;
        set
        {
            // Null is rejected here, before the backing DAVtq is touched, so a failed set leaves
            // the old quality in place.
            value.RequiresNotNull(nameof(value));
            _vtq.Quality = value;
        }
    }

    /// <summary>
    /// The timestamp. In UTC.
    /// </summary>
    /// <remarks>
    /// This member has meaning when used in conjunction with some properties, methods or events of some classes.
    /// </remarks>
    [Description("The timestamp. In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [PropertyBehavior(false)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Category("Input/Output")]
    [ArgumentDirections(ArgumentDirections.InOut)]
    [Display(AutoGenerateField = false, Order = 2901, ShortName = "Timestamp (UTC)")]
    [ColumnDisplay(MinimumWidth = -154)]
    [DataMember]
    [DisplayName("Timestamp")]
    public DateTime Timestamp
    {
        get => _vtq.Timestamp;
        set
        {
            // SpecifyKind only relabels the kind and does not convert the clock value: a 10:00
            // value of Unspecified kind is stored as 10:00 UTC, with the same ticks.
            DAUtilities.ValidateTimeWeak(value, nameof(value));
            _vtq.Timestamp = DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }
    }

    /// <summary>
    /// The timestamp. In local time.
    /// </summary>
    /// <remarks>
    /// This member has meaning when used in conjunction with some properties, methods or events of some classes.
    /// </remarks>
    [Description("The timestamp. In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [PropertyBehavior(false)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Category("Input/Output")]
    [ArgumentDirections(ArgumentDirections.InOut)]
    [Display(AutoGenerateField = true, Order = 2902, ShortName = "Timestamp (Local)")]
    [ColumnDisplay(MinimumWidth = -154)]
    [DataMember]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Timestamp Local")]
    [XmlIgnore]
    public DateTime TimestampLocal
    {
        get => _vtq.TimestampLocal;
        set
        {
            // Validated with the local-time check, then marked Local before being handed to the
            // DAVtq's TimestampLocal; any conversion to the UTC Timestamp is up to DAVtq.
            DAUtilities.ValidateTimeWeakLocal(value, nameof(value));
            _vtq.TimestampLocal = DateTime.SpecifyKind(value, DateTimeKind.Local);
        }
    }

    /// <summary>
    /// The data value.
    /// </summary>
    /// <remarks>
    /// This member has meaning when used in conjunction with some properties, methods or events of some classes.
    /// </remarks>
    [RefreshProperties(RefreshProperties.All)]
    [Description("The data value.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CanBeNull]
    [Category("Input/Output")]
    [ArgumentDirections(ArgumentDirections.InOut)]
    [Display(AutoGenerateField = true, Order = 2900, ShortName = "Value")]
    [ColumnDisplay(MinimumWidth = -120)]
    [DataMember]
    [DefaultValue(null)]
    [DisplayName("Value")]
    [PropertyBehavior(true)]
    [ValidValue(null)]
    [ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public object Value
    {
        // Null is allowed here, unlike Quality and Vtq; it is the default value and is stored as
        // is.
        get => _vtq.Value;
        set => _vtq.Value = value;
    }

    /// <summary>
    /// A value, timestamp and quality.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <i>value</i> is <see langword="null" />.
    /// </exception>
    /// <remarks>
    /// This member has meaning when used in conjunction with some properties, methods or events of some classes.
    /// </remarks>
    [Description("A value, timestamp and quality.")]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Category("Input/Output")]
    [ArgumentDirections(ArgumentDirections.InOut)]
    [Display(AutoGenerateField = false, Order = 2904, ShortName = "Value/Timestamp/Quality")]
    [DataMember]
    [DisplayName("VTQ")]
    public DAVtq Vtq
    {
        // Returns the backing instance itself, so a caller that changes the returned DAVtq changes
        // this object's Value, Timestamp and Quality.
        get => _vtq;
        set
        {
            value.RequiresNotNull(nameof(value));
            // Stores the given instance by reference, so later setter calls on Quality, Timestamp
            // or Value mutate the caller's object.
            _vtq = value;
        }
    }

    #endregion

    #region Public Operators

    /// <summary>Implements the operator ==.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "NRT: Left argument properly handled to be nullable")]
    public static bool operator ==([CanBeNull] DAItemPointArguments left, [CanBeNull] DAItemPointArguments right)
    {
        // Calls the static object.Equals, which handles null and identical references before
        // calling the Equals(object) override below; two nulls compare equal.
        return Equals(left, right);
    }

    /// <summary>Implements the operator !=.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "NRT: Left argument properly handled to be nullable")]
    public static bool operator !=([CanBeNull] DAItemPointArguments left, [CanBeNull] DAItemPointArguments right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Overridden object methods

    /// <exclude/>
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires the exact same runtime type, so a derived instance never equals an instance of
        // a different derived type even if their data match.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        var other = (DAItemPointArguments)obj;
        // Overload resolution picks the protected typed Equals, which compares the base state and
        // then the Vtq.
        return Equals(other);
    }

    /// <exclude/>
    public override int GetHashCode()
    {
        // Combines the same two parts that Equals compares: the base state and the Vtq.
        return base.GetHashCode() ^ Vtq.GetHashCode();
    }

    /// <exclude/>
    public override string ToString()
    {
        // When an exception is set, the base text is shown instead of the data, whose value may
        // not be meaningful.
        if (Exception is not null)
        {
            return base.ToString();
        }

        return Vtq.ToString() ?? "";
    }

    #endregion

    #region Implementation of ISerializable

    /// <exclude/>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.RequiresNotNull(nameof(info));

        // The base data goes in first, then the Vtq under the key the deserialization constructor
        // reads back.
        base.GetObjectData(info, context);
        info.AddValue(nameof(Vtq), Vtq);
    }

    #endregion

    #region Protected, Private

    /// <summary>
    /// With a non-null vtq, the value goes through AssignInput while the timestamp and quality go
    /// through the validating setters. If GetValue reports a result, Value is left unchanged but
    /// Timestamp and Quality are still copied. A null vtq resets all three to the defaults instead.
    /// </summary>
    protected void Assign(
        [CanBeNull] DAVtq vtq, [NotNull] DAItemPoint itemPoint)
    {
        itemPoint.RequiresNotNull(nameof(itemPoint));

        if (vtq is not null)
        {
            AssignInput(vtq.Value, itemPoint);
            Timestamp = vtq.Timestamp;
            Quality = vtq.Quality;
        }
        else
        {
            Value = null;
            Timestamp = DefaultTimestamp;
            Quality = DefaultQuality;
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "itemPoint is guaranteed to be non-null")]
    protected void AssignInput([CanBeNull] object input, [NotNull] DAItemPoint itemPoint)
    {
        itemPoint.RequiresNotNull(nameof(itemPoint));

        // GetValue returns a non-null result when the input cannot be used; in that case the
        // result is handed to the one-argument Assign and Value is not changed.
        var result = itemPoint.GetValue(input, out var value);
        if (result is not null)
        {
            Assign(result);
            return;
        }

        // Reached only when GetValue returned null; the value it produced through the out
        // parameter is stored.
        Value = value;
    }

    protected bool Equals([NotNull] DAItemPointArguments other)
    {
        other.RequiresNotNull(nameof(other));

        // Short-circuits: the Vtq is compared only when the base state is already equal.
        return base.Equals(other) &&
               Vtq.Equals(other.Vtq);
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
        reader.RequiresNotNull(nameof(reader));

        // The base elements are read first, then the Vtq element, matching the order
        // WriteXmlElement writes them; DefaultVtq is the fallback value given to the reader.
        base.ReadXmlElement(reader);
        Vtq = reader.DeserializeWithDefault<DAVtq>(nameof(Vtq), XmlNs, DefaultVtq);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        writer.RequiresNotNull(nameof(writer));

        base.WriteXmlElement(writer);
        // Writes in the same order ReadXmlElement reads, and passes the same DefaultVtq.
        writer.SerializeWithDefault(nameof(Vtq), XmlNs, Vtq, DefaultVtq);
    }

    /// <summary>
    /// Computed from this instance on each access through
    /// ObjectUtilities.DataContractStaticNamespace, and shared by the XML read and write paths.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// The ResetX/ShouldSerializeX methods follow the component model naming pattern, which
    /// property descriptors and designers find by reflection even when the methods are private.
    /// </summary>
    private void ResetQuality()
    {
        Quality = DefaultQuality;
    }

    private bool ShouldSerializeQuality()
    {
        // Uses DAQuality's != operator against DefaultQuality.
        return Quality != DefaultQuality;
    }

    private void ResetTimestamp()
    {
        Timestamp = DefaultTimestamp;
    }

    private bool ShouldSerializeTimestamp()
    {
        // DateTime != compares ticks only and ignores Kind, so a value with the same ticks as
        // DefaultTimestamp counts as the default whatever its kind.
        return Timestamp != DefaultTimestamp;
    }

    private void ResetTimestampLocal()
    {
        TimestampLocal = DefaultTimestampLocal;
    }

    private bool ShouldSerializeTimestampLocal()
    {
        // Compares against DefaultTimestampLocal, again by ticks only, ignoring Kind.
        return TimestampLocal != DefaultTimestampLocal;
    }

    private void ResetVtq()
    {
        Vtq = DefaultVtq;
    }

    private bool ShouldSerializeVtq()
    {
        // Uses DAVtq's != operator against DefaultVtq.
        return Vtq != DefaultVtq;
    }

    #endregion

    // The backing member.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DAVtq _vtq = new();
}
