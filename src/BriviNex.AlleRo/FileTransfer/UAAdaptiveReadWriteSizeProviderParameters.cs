using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.FileTransfer;

/// <summary>
/// Represents parameters that control how the read-write sizes are automatically adjusted according to operation outcome.
/// </summary>
[Serializable]
[ComVisible(false)]
[Description("Contains parameters that controls how the read-write sizes are automatically adjusted according to operation outcome.")]
[DisplayName("OPC-UA Adaptive Read-Write Size Provider Parameters")]
public class UAAdaptiveReadWriteSizeProviderParameters : Parameters
{
    /// <summary>
    /// This is the largest 32-bit unsigned value (2^32 - 1); it is also the upper bound checked by
    /// every size setter below.
    /// </summary>
    private const long DefaultInitialHighSize = 4294967295L;
    private const long DefaultInitialLowSize = 1L;
    /// <summary>
    /// With the quotient below, a size found in a search may differ from the best one by up to 64,
    /// or by a 1/64 share of itself.
    /// </summary>
    private const long DefaultMaximumDelta = 64L;
    /// <summary>
    /// This is 1/64. For example, a found size of 1000 allows a difference of about 15.6 from the
    /// best solution.
    /// </summary>
    private const float DefaultMaximumQuotient = 0.015625f;

    #region Construction
    /// <summary>
    /// Initializes a new instance of the <see cref="UAAdaptiveReadWriteSizeProviderParameters" /> class.
    /// </summary>
    public UAAdaptiveReadWriteSizeProviderParameters()
    {
    }

    /// <summary>
    /// Creates a copy of a given parameter object.
    /// </summary>
    /// <param name="adaptiveReadWriteSizeProviderParameters">
    /// Adaptive read-write size provider parameters object to make copy of.
    /// </param>
    public UAAdaptiveReadWriteSizeProviderParameters([NotNull] UAAdaptiveReadWriteSizeProviderParameters adaptiveReadWriteSizeProviderParameters)
        : base(Always.PassThroughNonNull(adaptiveReadWriteSizeProviderParameters))
    {
        // The copy reads the source's fields directly, so its setters do not run; the source
        // values have already passed the same checks.
        Always.RequiresNotNull(adaptiveReadWriteSizeProviderParameters);

        BorrowFromOtherNodes = adaptiveReadWriteSizeProviderParameters.BorrowFromOtherNodes;
        _initialHighSize = adaptiveReadWriteSizeProviderParameters._initialHighSize;
        _initialLowSize = adaptiveReadWriteSizeProviderParameters._initialLowSize;
        _maximumDelta = adaptiveReadWriteSizeProviderParameters._maximumDelta;
        _maximumQuotient = adaptiveReadWriteSizeProviderParameters._maximumQuotient;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAAdaptiveReadWriteSizeProviderParameters" /> class, using
    /// deserialization mechanism.
    /// </summary>
    /// <param name="info">
    /// The SerializationInfo from which the object is deserialized.
    /// </param>
    /// <param name="context">
    /// The StreamingContext from which the object is deserialized.
    /// </param>
    protected UAAdaptiveReadWriteSizeProviderParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        // Deserialized values go through the property setters, so out-of-range stored values throw
        // ArgumentOutOfRangeException instead of being accepted. Key names must match those
        // written in GetObjectData.
        BorrowFromOtherNodes = info.GetBoolean("BorrowFromOtherNodes");
        InitialHighSize = info.GetInt64("InitialHighSize");
        InitialLowSize = info.GetInt64("InitialLowSize");
        MaximumDelta = info.GetInt64("MaximumDelta");
        MaximumQuotient = info.GetSingle("MaximumQuotient");
    }
    #endregion

    /// <summary>
    /// Gets a new instance of UAAdaptiveReadWriteSizeProviderParameters with all parameters
    /// set to default values. This is not a constant.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAAdaptiveReadWriteSizeProviderParameters Default => new();

    #region Equality and hash code
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <returns>
    /// true if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    /// <param name="obj">The object to compare with the current object.</param>
    public override bool Equals(object obj)
    {
        // Null is never equal; the check comes before the type comparison below, which would
        // otherwise throw on null.
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact type match is required, so a derived parameters type is never equal to this one
        // even when the values are the same.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UAAdaptiveReadWriteSizeProviderParameters)obj);
    }

    /// <summary>
    /// Serves as the default hash function.
    /// </summary>
    /// <returns>
    /// A hash code for the current object.
    /// </returns>
    public override int GetHashCode()
    {
        return ((base.GetHashCode() * 397) ^ _initialHighSize.GetHashCode()) * 397 ^ BorrowFromOtherNodes.GetHashCode();
    }

    /// <summary>
    /// Determines whether the parameters object represent the same values.
    /// </summary>
    /// <param name="left">Left object.</param>
    /// <param name="right">Right object.</param>
    /// <returns>True if equal.</returns>
    public static bool operator ==([CanBeNull] UAAdaptiveReadWriteSizeProviderParameters left, [CanBeNull] UAAdaptiveReadWriteSizeProviderParameters right)
    {
        // Static object.Equals handles null on either side before it calls the virtual Equals, so
        // both operators accept nulls.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the parameters object represent different values.
    /// </summary>
    /// <param name="left">Left object.</param>
    /// <param name="right">Right object.</param>
    /// <returns>True if not equal.</returns>
    public static bool operator !=([CanBeNull] UAAdaptiveReadWriteSizeProviderParameters left, [CanBeNull] UAAdaptiveReadWriteSizeProviderParameters right)
    {
        return !Equals(left, right);
    }
    #endregion

    #region Properties
    /// <summary>
    /// The initial value of the rough guess of the read-write size that is made when no prior information is
    /// available.
    /// </summary>
    /// <remarks>
    /// The value has to be at least 1.
    /// </remarks>
    [DefaultValue(DefaultInitialHighSize)]
    [Description("Initial guess of read-write size. It may exceed the limits.")]
    [DisplayName("Initial High Size")]
    [PropertyBehavior(true)]
    [ValueLimits(1, DefaultInitialHighSize)]
    public long InitialHighSize
    {
        get => _initialHighSize;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The range is 1 to 4294967295 inclusive; zero or a negative size is rejected.
            Always.Requires<ArgumentOutOfRangeException>(value is >= 1 and <= DefaultInitialHighSize, nameof(value));
            _initialHighSize = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]

    private long _initialHighSize = DefaultInitialHighSize;

    /// <summary>
    /// The initial value of the lowest guess of the read-write size that should not exceed the limits.
    /// </summary>
    /// <remarks>
    /// The value has to be at least 1.
    /// </remarks>
    [DefaultValue(DefaultInitialLowSize)]
    [Description("Lowest guess of read-write size that should not exceed the limits.")]
    [DisplayName("Initial Low Size")]
    [PropertyBehavior(true)]
    [ValueLimits(1, DefaultInitialHighSize)]
    public long InitialLowSize
    {
        get => _initialLowSize;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Same range as the high size; the setter does not compare the low size with the high
            // size.
            Always.Requires<ArgumentOutOfRangeException>(value is >= 1 and <= DefaultInitialHighSize, nameof(value));
            _initialLowSize = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]

    private long _initialLowSize = DefaultInitialLowSize;

    /// <summary>
    /// Maximum difference between the read-write size found and the best solution.
    /// </summary>
    /// <remarks>
    /// The search can finish even when the number of nodes is not equal to the read-write size.
    /// The difference must not be less than 1.
    /// </remarks>
    [DefaultValue(DefaultMaximumDelta)]
    [Description("Maximum difference between the read-write size found and the best solution.")]
    [DisplayName("Maximum Delta")]
    [PropertyBehavior(true)]
    [ValueLimits(1, DefaultInitialHighSize)]
    public long MaximumDelta
    {
        get => _maximumDelta;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // At least 1, so a search always allows some difference between the size found and the
            // best solution.
            Always.Requires<ArgumentOutOfRangeException>(value is >= 1 and <= DefaultInitialHighSize, nameof(value));
            _maximumDelta = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]

    private long _maximumDelta = DefaultMaximumDelta;

    /// <summary>
    /// Maximum quotient of the difference between the read-write size found and the best solution, divided by the read-write size found.
    /// </summary>
    /// <remarks>
    /// The value has to be greater than 0 and less than or equal to 1.
    /// </remarks>
    [DefaultValue(DefaultMaximumQuotient)]
    [Description("Maximum ratio of the difference between the read-write size found and the best solution to the read-write size found.")]
    [DisplayName("Maximum Quotient")]
    [PropertyBehavior(true)]
    [ValueLimits(0f, 1f)]
    public float MaximumQuotient
    {
        get => _maximumQuotient;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero is excluded and 1 is allowed, so the permitted share of the found size is
            // always positive and never more than all of it.
            Always.Requires<ArgumentOutOfRangeException>(value > 0 && value <= 1, nameof(value));
            _maximumQuotient = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]

    private float _maximumQuotient = DefaultMaximumQuotient;

    /// <summary>
    /// Determines whether the initial high sizes can be borrowed from current read-write sizes of other nodes on the same endpoint,
    /// provided that their initial high sizes are the same or higher.
    /// </summary>
    [DefaultValue(true)]
    [Description("Determines whether the initial high sizes can be borrowed from current sizes of other nodes on the same endpoint, provided that their initial high sizes are the same or higher.")]
    [DisplayName("Borrow From Other Nodes")]
    [PropertyBehavior(true)]
    public bool BorrowFromOtherNodes { get; set; } = true;
    #endregion

    #region Overridden methods
    /// <inheritdoc />
    public override object Clone()
    {
        // A fresh copy made with the copy constructor, so changes to the clone never affect this
        // instance.
        return DeepClone();
    }

    /// <inheritdoc />
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);
        // The base data is written first, and the base deserialization constructor reads it before
        // the fields of this class are read.
        base.GetObjectData(info, context);
        // These key names must stay the same as those read in the deserialization constructor, or
        // deserialization fails.
        info.AddValue("BorrowFromOtherNodes", BorrowFromOtherNodes);
        info.AddValue("InitialHighSize", InitialHighSize);
        info.AddValue("InitialLowSize", InitialLowSize);
        info.AddValue("MaximumDelta", MaximumDelta);
        info.AddValue("MaximumQuotient", MaximumQuotient);
    }
    #endregion

    #region Private auxiliary methods
    /// <summary>
    /// Determines whether the specified parameters object is equal to the current parameters object.
    /// </summary>
    /// <param name="other">Object to compare with the current paramters object.</param>
    /// <returns>true if equal.</returns>
    protected bool Equals([NotNull] UAAdaptiveReadWriteSizeProviderParameters other)
    {
        // Every field and the base state are compared, so two instances are equal only when all
        // settings match.
        Always.RequiresNotNull(other);
        return
            base.Equals(other)
            && _initialHighSize == other._initialHighSize
            && _initialLowSize == other._initialLowSize
            && _maximumDelta == other._maximumDelta
            && _maximumQuotient.Equals(other._maximumQuotient)
            && BorrowFromOtherNodes == other.BorrowFromOtherNodes;
    }

    [NotNull]
    private UAAdaptiveReadWriteSizeProviderParameters DeepClone()
    {
        // All fields are value types, so the copy constructor gives a full independent copy.
        return new UAAdaptiveReadWriteSizeProviderParameters(this);
    }
    #endregion
}
