using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.FileTransfer;

/// <summary>
/// Contains properties of an OPC UA file (i.e. the file metadata).
/// </summary>
[Serializable]
[ComVisible(false)]
[DisplayName(@"OPC-UA File Properties")]
[Description(@"Contains properties of an OPC UA file (i.e. the file metadata).")]
public class UAFileProperties : Info
{
    /// <summary>
    /// Holds the value
    /// of the <see cref="MimeType"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _mimeType = string.Empty;

    /// <summary>
    /// Holds the value
    /// of the <see cref="OpenCount"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _openCount;

    /// <summary>
    /// Holds the value
    /// of the <see cref="Size"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _size;

    /// <summary>
    /// Holds the value
    /// of the <see cref="Timestamp"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _timestamp = DateTimeUtilities.MinValueUtc;

    /// <summary>
    /// Creates a new instance of this class, with all properties initialized to their default values.
    /// </summary>
    public UAFileProperties()
    {
    }

    /// <summary>
    /// Creates a new instance of this class, from provided instance, making a copy of the provided object.
    /// </summary>
    /// <param name="fileProperties">
    /// The instance to copy.
    /// </param>
    public UAFileProperties([NotNull] UAFileProperties fileProperties)
    {
        // Copying goes through the public getters but writes the backing fields directly, so the
        // range checks in the setters are skipped; the source already holds values that passed
        // them.
        Always.RequiresNotNull(fileProperties);
        _mimeType = fileProperties.MimeType;
        _openCount = fileProperties.OpenCount;
        _size = fileProperties.Size;
        _timestamp = fileProperties.Timestamp;
        // UserWritable and Writable are auto-properties with no validation, so assigning them
        // through the properties costs nothing extra.
        UserWritable = fileProperties.UserWritable;
        Writable = fileProperties.Writable;
    }

    /// <summary>
    /// Creates an instance of this class, with values obtained from serialization.
    /// </summary>
    /// <param name="info">
    /// Serialization information used to obtain the values.
    /// </param>
    /// <param name="context">
    /// Streaming context at the deserialization site.
    /// </param>
    protected UAFileProperties([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        // The MIME type is read straight into the field, while the remaining values go through
        // their setters. A stream holding a negative size, an open count above 65535 or a non-UTC
        // timestamp therefore throws during deserialization instead of producing an invalid
        // object.
        _mimeType = info.GetStringNotNull(@"MimeType");
        OpenCount = info.GetInt32(@"OpenCount");
        Size = info.GetInt64(@"Size");
        // The timestamp must be read with the round-trip helper so that its DateTime kind
        // survives. Otherwise the UTC check in the Timestamp setter could reject a value that was
        // valid when it was written.
        Timestamp = info.GetRoundtripDateTime(@"Timestamp");
        UserWritable = info.GetBoolean(@"UserWritable");
        Writable = info.GetBoolean(@"Writable");
    }

    /// <summary>
    /// Gets or sets the MIME type of the file.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DefaultValue(@"")]
    [DisplayName(@"MIME Type")]
    [Description(@"The MIME type of the file.")]
    [PropertyBehavior(supportedOperation: true)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string MimeType
    {
        get { return _mimeType; }
        // Null is rejected, so MimeType is never null and the hash code can call GetHashCode on
        // the field without a null check.
        set { _mimeType = Always.PassThroughNonNull(value); }
    }

    /// <summary>
    /// Gets or sets the number of currently valid file handles on the file.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DefaultValue(0)]
    [DisplayName(@"Open Count")]
    [Description(@"The number of currently valid file handles on the file.")]
    [PropertyBehavior(supportedOperation: true)]
    [ValueLimits(0, ushort.MaxValue)]
    public int OpenCount
    {
        get { return _openCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The range 0 to 65535 matches the ValueLimits attribute, so the open count always
            // fits in an unsigned 16-bit value. For example, 65536 or -1 throws
            // ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(
                value >= 0 && value <= ushort.MaxValue);
            _openCount = value;
        }
    }

    /// <summary>
    /// Gets or sets the size of the file, in bytes.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DefaultValue(0)]
    [DisplayName(@"Size")]
    [Description(@"The size of the file, in bytes.")]
    [PropertyBehavior(supportedOperation: true)]
    [ValueLimits(0, long.MaxValue)]
    public long Size
    {
        get { return _size; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero is allowed, so an empty file is valid; only negative sizes throw.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);
            _size = value;
        }
    }

    /// <summary>
    /// Gets or sets the timestamp associated with this set of file properties.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DisplayName(@"Timestamp")]
    [Description(@"The timestamp associated with this set of file properties. In UTC.")]
    [PropertyBehavior(supportedOperation: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(@"BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(@"BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValues(@"BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [InvalidValues(@"BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    public DateTime Timestamp
    {
        get { return _timestamp; }
        set
        {
            // Per the attributes, only UTC values or boundary values such as the minimum or
            // maximum are accepted; local or unspecified-kind times throw ArgumentException.
            UAUtilities.ValidateTime(value, nameof(value));
            _timestamp = value;
        }
    }

    /// <summary>
    /// Gets or sets the timestamp associated with this set of file properties, in local time.
    /// </summary>
    /// <threading>
    /// This property is thread-safe.
    /// </threading>
    [DisplayName(@"Timestamp Local")]
    [XmlIgnore]
    [IgnoreDataMember]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description(@"The timestamp associated with this set of file properties. In local time.")]
    [PropertyBehavior(supportedOperation: false)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(@"BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(@"BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValues(@"BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [InvalidValues(@"BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    public DateTime TimestampLocal
    {
        // Conversion preserves the limits, so the MinValueUtc default maps to a boundary value
        // rather than being shifted by the UTC offset into an out-of-range date.
        get { return Timestamp.ToLocalTimePreservingLimits(); }
        set
        {
            // The value is validated as local before conversion, so a UTC input throws here rather
            // than being converted twice.
            UAUtilities.ValidateTimeLocal(value, nameof(value));
            // Only the UTC field is stored; TimestampLocal is always derived from it, which is why
            // it is excluded from XML and data-contract serialization.
            Timestamp = value.ToUniversalTimePreservingLimits();
        }
    }

    /// <summary>
    /// Gets or sets the boolean value indicating whether the file is writable taking user access rights into account.
    /// </summary>
    /// <threading>
    /// This field is not thread-safe.
    /// </threading>
    [DefaultValue(false)]
    [DisplayName(@"User-Writable")]
    [Description(@"Indicates whether the file is writable taking user access rights into account.")]
    [PropertyBehavior(supportedOperation: true)]
    public bool UserWritable { get; set; }

    /// <summary>
    /// Gets or sets the boolean value indicating whether the file is writable.
    /// </summary>
    /// <threading>
    /// This field is not thread-safe.
    /// </threading>
    [DefaultValue(false)]
    [DisplayName(@"Writable")]
    [Description(@"Indicates whether the file is writable.")]
    [PropertyBehavior(supportedOperation: true)]
    public bool Writable { get; set; }

    /// <summary>
    /// Determines whether two specified objects have the same value.
    /// </summary>
    /// <param name="left">
    /// The first object to compare.
    /// </param>
    /// <param name="right">
    /// The second object to compare.
    /// </param>
    /// <returns>
    /// <c>true</c> if <paramref name="left" /> and <paramref name="right" /> have the same value; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator ==([CanBeNull] UAFileProperties left, [CanBeNull] UAFileProperties right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified objects have different values.
    /// </summary>
    /// <param name="left">
    /// The first object to compare.
    /// </param>
    /// <param name="right">
    /// The second object to compare.
    /// </param>
    /// <returns>
    /// <c>true</c> if <paramref name="left" /> and <paramref name="right" /> have different values; otherwise, <c>false</c>.
    /// </returns>
    public static bool operator !=([CanBeNull] UAFileProperties left, [CanBeNull] UAFileProperties right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Determines whether this instance and another specified object have the same value.
    /// </summary>
    /// <param name="obj">
    /// The instance to compare with this instance.
    /// </param>
    /// <returns>
    /// <c>true</c> if the value of <paramref name="obj" /> is the same as the value of this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object? obj)
    {
        // Exact type equality is required, so an instance of a derived type never equals a base
        // instance even when all fields match.
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;
        return Equals((UAFileProperties) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // The hash covers only the MIME type and the two writability flags, a subset of the
            // fields that Equals compares. Objects that are equal therefore always hash equal, and
            // objects differing only in size, open count or timestamp collide.
            var result = base.GetHashCode();
            // unchecked lets the multiply-by-397 wrap around on overflow instead of throwing.
            result = (result * 397) ^ _mimeType.GetHashCode();
            result = (result * 397) ^ UserWritable.GetHashCode();
            result = (result * 397) ^ Writable.GetHashCode();
            return result;
        }
    }

    /// <summary>
    /// Returns a textual presentation of the object.
    /// </summary>
    public override string ToString()
    {
        return $@"Size={Size}, Writable={Writable}, UserWritable={UserWritable}, OpenCount={OpenCount}, MimeType={MimeType}";
    }

    /// <summary>
    /// Returns a new object that is a clone of current instance.
    /// Implementation of ICloneable.Clone.
    /// </summary>
    /// <returns>
    /// A new object that is a clone of current instance.
    /// </returns>
    public override object Clone()
    {
        // Cloning goes through the copy constructor, so every field is copied; all of them are
        // immutable values or strings.
        return DeepClone();
    }

    /// <summary>
    /// Adds value of object's properties to specified <paramref name="info"/> collection.
    /// Implementation of <see cref="ISerializable" />.
    /// </summary>
    /// <param name="info">
    /// The serialization information collection.
    /// </param>
    /// <param name="context">
    /// Streaming context at the serialization site.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);
        base.GetObjectData(info, context);
        // The keys written here must match the names read by the deserialization constructor;
        // renaming one on only one side breaks round-tripping.
        info.AddValue(@"MimeType", MimeType);
        info.AddValue("OpenCount", OpenCount);
        info.AddValue("Size", Size);
        // Timestamp is written as a DateTime so the round-trip reader can recover both its ticks
        // and its kind.
        info.AddValue("Timestamp", Timestamp);
        info.AddValue("UserWritable", UserWritable);
        info.AddValue("Writable", Writable);
    }

    /// <summary>
    /// Determines whether this instance and another specified <see cref="UAFileProperties"/> object have the same value.
    /// </summary>
    /// <param name="other">
    /// The object to compare to this instance.
    /// </param>
    /// <returns>
    /// <c>true</c> if the value of the <paramref name="other" /> parameter is the same as the value of this instance; otherwise, <c>false</c>.
    /// </returns>
    protected bool Equals([NotNull] UAFileProperties other)
    {
        Always.RequiresNotNull(other);
        return
            base.Equals(other) &&
            _openCount == other._openCount &&
            _size == other._size &&
            _mimeType == other._mimeType &&
            _timestamp.Equals(other._timestamp) &&
            UserWritable == other.UserWritable &&
            Writable == other.Writable;
    }

    /// <summary>
    /// Returns a new object that is a clone of current instance.
    /// Implementation of IClonable.Clone.
    /// </summary>
    /// <returns>
    /// A new object that is a clone of current instance.
    /// </returns>
    [NotNull]
    private UAFileProperties DeepClone()
    {
        return new UAFileProperties(this);
    }

    /// <summary>
    /// Checks the object invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Resets the value of the <see cref="Timestamp"/> property to its default value.
    /// Event-style naming.
    /// </summary>
    private void ResetTimestamp()
    {
        // The setter is used so that the default value also passes time validation; MinValueUtc is
        // assumed to be an accepted boundary value.
        Timestamp = DateTimeUtilities.MinValueUtc;
    }

    /// <summary>
    /// Returns a value indicating whether the value of the <see cref="Timestamp"/> property should be persisted.
    /// Event-style naming for XML serialization engine.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the value should be persisted; <c>false</c> otherwise.
    /// </returns>
    private bool ShouldSerializeTimestamp()
    {
        // MinValueUtc is the default, so the timestamp is persisted only when it differs from it.
        return Timestamp != DateTimeUtilities.MinValueUtc;
    }

    /// <summary>
    /// Resets the value of the <see cref="TimestampLocal"/> property to its default value.
    /// Event-style naming.
    /// </summary>
    private void ResetTimestampLocal()
    {
        // TimestampLocal has no storage of its own, so resetting it resets the UTC timestamp.
        ResetTimestamp();
    }

    /// <summary>
    /// Returns a value indicating whether the value of the <see cref="TimestampLocal"/> property should be persisted.
    /// Event-style naming for XML serialization engine.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the value should be persisted; <c>false</c> otherwise.
    /// </returns>
    private bool ShouldSerializeTimestampLocal()
    {
        // Persistence of the local view follows the UTC timestamp, so the two never disagree about
        // whether a value is set.
        return ShouldSerializeTimestamp();
    }
}
