using _SecurityKeysInfo = BriviNex.BaseLib.Security.KeyManagement.ComTypes._SecurityKeysInfo;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.BaseLib.Security.KeyManagement;

/// <summary>
/// Contains information about the security keys retrieved.
/// </summary>
/// <remarks>
/// <para>
/// For the descriptions of the methods and the parameters involved see also
/// OPC Unified Architecture Specification / Part 2: Security Model Release 1.03.
/// </para>
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[Description("Contains information about the security keys retrieved.")]
[DisplayName("Security Keys Info")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_SecurityKeysInfo))]
[ComVisible(true)]
[Guid("EA941A0C-A87E-47DE-9A96-63A2AABEA1FE")]
public class SecurityKeysInfo :
    Info,
    _SecurityKeysInfo
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityKeysInfo"/> class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This constructor is a public API supposed to be called by client code.
    /// </para>
    /// </remarks>
    public SecurityKeysInfo()
        : this("", 0L, Array.Empty<byte[]>(), 0.0, 0.0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityKeysInfo"/> class.
    /// </summary>
    /// <param name="securityPolicyUriString">
    /// The URI string for the set of algorithms and key lengths used to secure the messages.
    /// </param>
    /// <param name="firstTokenId">
    /// The security token Id of the first key in the array of keys, expressed in Int64 type.
    /// </param>
    /// <param name="keys">
    /// An array of keys, ordered by the sequence if which they are used.
    /// </param>
    /// <param name="timeToNextKey">
    /// The time before the current key is expected to expire. In milliseconds.
    /// </param>
    /// <param name="keyLifetime">
    /// The lifetime of a key. In milliseconds.
    /// </param>
    /// <remarks>
    /// <para>
    /// This constructor is a public API supposed to be called by client code.
    /// </para>
    /// </remarks>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public SecurityKeysInfo([NotNull] string securityPolicyUriString, long firstTokenId,
        [NotNull] [ItemNotNull] byte[][] keys, [ValueLimits(0, double.MaxValue)] double timeToNextKey,
        [ValueLimits(0, double.MaxValue)] double keyLifetime)
    {
        // Constructor arguments are checked before any field is assigned, so a rejected call
        // leaves no partly built object.
        Always.RequiresNotNull(securityPolicyUriString);
        Always.RequiresAllNotNull(keys);
        Always.Requires<ArgumentOutOfRangeException>(timeToNextKey >= 0.0);
        Always.Requires<ArgumentOutOfRangeException>(timeToNextKey >= 0.0);

        // The array passed in is stored as given, not copied; the copy constructor clones the
        // outer array before it arrives here.
        this.FirstTokenId = firstTokenId;
        this._keyLifetime = keyLifetime;
        this._keys = keys;
        this._securityPolicyUriString = securityPolicyUriString;
        this._timeToNextKey = timeToNextKey;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityKeysInfo"/> class.
    /// </summary>
    /// <param name="securityKeysInfo">
    /// The instance being copied.
    /// </param>
    /// <remarks>
    /// <para>
    /// This constructor is a public API suitable to be called by implementations of <see cref="Clone"/> method.
    /// </para>
    /// </remarks>
    public SecurityKeysInfo([NotNull] SecurityKeysInfo securityKeysInfo)
        : this(Always.PassThroughNonNull(securityKeysInfo).SecurityPolicyUriString,
               Always.PassThroughNonNull(securityKeysInfo).FirstTokenId,
               (byte[][])Always.PassThroughNonNull(securityKeysInfo).Keys.Clone(),
               Always.PassThroughNonNull(securityKeysInfo).TimeToNextKey,
               Always.PassThroughNonNull(securityKeysInfo).KeyLifetime)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityKeysInfo"/> class.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> to populate with data.
    /// </param>
    /// <param name="context">
    /// The destination for this serialization.
    /// </param>
    protected SecurityKeysInfo([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        // These names must match the ones written in GetObjectData, or deserialization fails to
        // find the values.
        FirstTokenId = info.GetInt64("FirstTokenId");
        KeyLifetime = info.GetDouble("KeyLifetime");
        // Keys and the policy URI are read through not-null helpers, keeping the rule that these
        // two fields are never null.
        _keys = info.GetObjectNotNull<byte[][]>("Keys");
        _securityPolicyUriString = info.GetStringNotNull("SecurityPolicyUriString");
        _timeToNextKey = info.GetDouble("TimeToNextKey");
    }

    /// <summary>
    /// Compares for equality of two objects.
    /// </summary>
    /// <param name="left">
    /// Object to compare.
    /// </param>
    /// <param name="right">
    /// Object to compare.
    /// </param>
    /// <returns>
    /// True if the operands represent the same object, false otherwise.
    /// </returns>
    /// <returns>
    /// True if equal, false if not equal.
    /// </returns>
    public static bool operator ==([CanBeNull] SecurityKeysInfo left, [CanBeNull] SecurityKeysInfo right)
    {
        // Delegates to the static object.Equals, which handles null on either side before calling
        // the virtual Equals, so two nulls compare equal.
        return Equals(left, right);
    }

    /// <summary>
    /// Compares for inequality of two objects.
    /// </summary>
    /// <param name="left">
    /// Object to compare.
    /// </param>
    /// <param name="right">
    /// Object to compare.
    /// </param>
    /// <returns>
    /// True if the operands do not represent the same object, false otherwise.
    /// </returns>
    /// <returns>
    /// True if not equal, false if equal.
    /// </returns>
    public static bool operator !=([CanBeNull] SecurityKeysInfo left, [CanBeNull] SecurityKeysInfo right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// The security token Id of the first key in the array of keys.
    /// </summary>
    [DefaultValue(0L)]
    [Description("The security token Id of the first key in the array of keys.")]
    [DisplayName("First Token Id")]
    [Testing.PropertyBehavior(isBad: true)]
    public long FirstTokenId
    {
        get;
        set;
    }

    /// <summary>
    /// The security token Id of the first key in the array of keys, expressed in <see cref="decimal"/> type.
    /// </summary>
    [Browsable(false)]
    [Description("The security token Id of the first key in the array of keys, expressed in Decimal type.")]
    [DisplayName("First Token Id Decimal")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Testing.PropertyBehavior(isBad: true)]
    [ValueLimits(long.MinValue, long.MaxValue)]
    public decimal FirstTokenIdDecimal
    {
        get
        {
            // Widening from long to decimal is exact for every long value.
            return FirstTokenId;
        }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Decimal can hold values outside the long range, so the range is checked before the
            // cast rather than relying on the cast to throw.
            Always.Requires<ArgumentOutOfRangeException>((value >= long.MinValue) && (value <= long.MaxValue));
            // The cast truncates any fractional part toward zero, so 12.9m stores 12.
            FirstTokenId = (long)value;
        }
    }

    /// <summary>
    /// The security token Id of the first key in the array of keys, expressed in <see cref="double"/> type.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(0.0)]
    [Description("The security token Id of the first key in the array of keys, expressed in Double type.")]
    [DisplayName("First Token Id Double")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Testing.PropertyBehavior(isBad: true)]
    [ValueLimits((double)long.MinValue, (double)long.MaxValue)]
    public double FirstTokenIdDouble
    {
        get
        {
            // Above 2^53 a long cannot be represented exactly as double, so large ids read back
            // rounded.
            return FirstTokenId;
        }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // (double)long.MaxValue rounds up to 2^63, so the upper bound admits a value one step
            // past the long range.
            Always.Requires<ArgumentOutOfRangeException>((value >= long.MinValue) && (value <= long.MaxValue));
            // The cast truncates toward zero, so -3.7 stores -3.
            FirstTokenId = (long)value;
        }
    }

    /// <summary>
    /// The lifetime of a key. In milliseconds.
    /// </summary>
    [DefaultValue(0.0)]
    [Description("The lifetime of a key. In milliseconds.")]
    [DisplayName("Key Lifetime")]
    [Testing.PropertyBehavior(isBad: true)]
    [ValueLimits(0, double.MaxValue)]
    [ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
    public double KeyLifetime
    {
        get
        {
            return _keyLifetime;
        }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Negative lifetimes are rejected; NaN also fails the comparison and is rejected.
            Always.Requires<ArgumentOutOfRangeException>((value >= 0.0));
            _keyLifetime = value;
        }
    }

    /// <summary>
    /// An array of keys, ordered by the sequence if which they are used.
    /// </summary>
    [Description("An array of keys, ordered by the sequence if which they are used.")]
    [DisplayName("Keys")]
    [ItemNotNull]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Testing.PropertyBehavior(isBad: true)]
    public byte[][] Keys
    {
        get
        {
            return _keys;
        }
        set
        {
            // Rejects a null array or any null element, keeping every stored key non-null for
            // equality, hashing and the COM view.
            _keys = Always.PassThroughAllNonNull(value);
        }
    }

    /// <summary>
    /// The URI string for the set of algorithms and key lengths used to secure the messages.
    /// </summary>
    [DefaultValue("")]
    [Description("The URI string for the set of algorithms and key lengths used to secure the messages.")]
    [DisplayName("Security Policy URI String")]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Testing.PropertyBehavior(isBad: true)]
    public string SecurityPolicyUriString
    {
        get
        {
            return _securityPolicyUriString;
        }
        set
        {
            // An empty string is allowed; only null is rejected.
            _securityPolicyUriString = Always.PassThroughNonNull(value);
        }
    }

    /// <summary>
    /// The time before the current key is expected to expire. In milliseconds.
    /// </summary>
    [DefaultValue(0.0)]
    [Description("The time before the current key is expected to expire. In milliseconds.")]
    [DisplayName("Time To Next Key")]
    [ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
    [Testing.PropertyBehavior(isBad: true)]
    [ValueLimits(0, double.MaxValue)]
    public double TimeToNextKey
    {
        get
        {
            return _timeToNextKey;
        }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // NaN fails the comparison and is rejected along with negative values.
            Always.Requires<ArgumentOutOfRangeException>((value >= 0.0));
            _timeToNextKey = value;
        }
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current <see cref="SecurityKeysInfo"/>.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with the current object.
    /// </param>
    /// <returns>
    /// True if equal, false if not equal.
    /// </returns>
    public override bool Equals(object obj)
    {
        // The checks run cheapest first: null, same reference, then exact runtime type.
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact type match rather than "is", so a derived instance never equals a base instance
        // even with equal fields.
        if (obj.GetType() != GetType())
            return false;
        return Equals((SecurityKeysInfo)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="SecurityKeysInfo"/>.
    /// </returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // The keys are left out of the hash; this is allowed because equal objects still have
            // equal values for every field hashed here.
            int hashCode = base.GetHashCode();
            // 397 is an odd multiplier, so each field shifts the accumulated hash before the next
            // is mixed in; unchecked lets the product wrap silently.
            hashCode = (hashCode * 397) ^ _keyLifetime.GetHashCode();
            hashCode = (hashCode * 397) ^ _securityPolicyUriString.GetHashCode();
            hashCode = (hashCode * 397) ^ _timeToNextKey.GetHashCode();
            hashCode = (hashCode * 397) ^ FirstTokenId.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Returns a string that represents the current <see cref="SecurityKeysInfo"/>.
    /// </summary>
    /// <returns>
    /// A string that represents the current <see cref="SecurityKeysInfo"/>.
    /// </returns>
    public override string ToString()
    {
        // Key bytes are never written out, only the number of keys, so the text can be logged
        // without exposing key material.
        string res = $"{SecurityPolicyUriString} ; first token Id {FirstTokenId}";

        // The key count is omitted entirely when there are no keys, rather than shown as zero.
        if (Keys.Length != 0)
        res += $", {Keys.Length} key(s)";
        res += $", time to next key {TimeToNextKey}, key lifetime {KeyLifetime}";

        return res;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Goes through the copy constructor, which copies the outer keys array; the inner byte
        // arrays are shared between original and clone.
        return DeepClone();
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this instance.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> to populate with data.
    /// </param>
    /// <param name="context">
    /// The destination for this serialization.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);
        // The base class writes its own values first; the deserializing constructor likewise reads
        // base values before this class's.
        base.GetObjectData(info, context);
        // The names written here must match the names read in the deserializing constructor.
        info.AddValue("FirstTokenId", FirstTokenId);
        info.AddValue("KeyLifetime", KeyLifetime);
        info.AddValue("Keys", Keys);
        info.AddValue("SecurityPolicyUriString", SecurityPolicyUriString);
        info.AddValue("TimeToNextKey", TimeToNextKey);
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    string _SecurityKeysInfo.DisplayString
    {
        [NotNull]
        get { return ToString(); }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    object[] _SecurityKeysInfo.Keys
    {
        [NotNull]
        get
        {
            // COM callers get each key as an array of boxed bytes, one object per byte, because a
            // jagged byte array is exposed as object[].
            object[] result = Keys.Select(delegate (byte[] bytes)
            {
                return bytes.Cast<object>().ToArray();
            }).ToArray();
            return result;
        }
        set
        {
            // Each outer element must be non-null; each element must also be an object[] or the
            // cast below throws InvalidCastException.
            Always.RequiresAllNotNull(value);
            Keys = value.Select(delegate (object objs)
            {
                // Convert.ToByte accepts any convertible numeric and throws OverflowException when
                // a value lies outside 0 to 255.
                return ((object[])objs).Select(Convert.ToByte).ToArray();
            }).ToArray();
        }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    string _SecurityKeysInfo.SecurityPolicyUriString
    {
        [NotNull]
        get
        {
            return SecurityPolicyUriString;
        }
        set
        {
            // Null from COM is turned into an empty string instead of being rejected, unlike the
            // public property.
            SecurityPolicyUriString = value ?? "";
        }
    }

    void _SecurityKeysInfo.SetKeys([In] [Out] ref object[] keys)
    {
        ((_SecurityKeysInfo)this).Keys = Always.PassThroughAllNonNull(keys);
    }

    Type _SecurityKeysInfo.GetType()
    {
        return GetType();
    }

    /// <summary>
    /// Checks the source for equality on all fields.
    /// </summary>
    /// <param name="other">
    /// The instance being compared.
    /// </param>
    /// <returns>
    /// True if equal, false if not equal.
    /// </returns>
    protected bool Equals([NotNull] SecurityKeysInfo other)
    {
        Always.RequiresNotNull(other);
        // Fields are compared one by one; the keys compare by content, so separately allocated
        // arrays with the same bytes are equal.
        bool result = base.Equals(other) &&
                      _keyLifetime.Equals(other._keyLifetime) &&
                      _keys.SequenceEqual(other._keys, KeysEqualityComparer) &&
                      (_securityPolicyUriString == other._securityPolicyUriString) &&
                      _timeToNextKey.Equals(other._timeToNextKey) &&
                      (FirstTokenId == other.FirstTokenId);
        return result;
    }

    /// <summary>
    /// A self-explanatory helper method.
    /// </summary>
    [NotNull]
    private SecurityKeysInfo DeepClone()
    {
        return new SecurityKeysInfo(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// The Reset and ShouldSerialize names follow the component model pattern the designer uses to
    /// reset a property and to decide whether to persist it.
    /// </summary>
    private void ResetFirstTokenIdDecimal()
    {
        FirstTokenId = 0L;
    }

    private bool ShouldSerializeFirstTokenIdDecimal()
    {
        // Zero matches the default, so only a non-zero id is persisted.
        return FirstTokenId != 0L;
    }

    private void ResetKeys()
    {
        Keys = Array.Empty<byte[]>();
    }

    private bool ShouldSerializeKeys()
    {
        // An empty key list matches the reset value and is not persisted.
        return Keys.Length != 0;
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _keyLifetime;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private byte[][] _keys;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private string _securityPolicyUriString;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double _timeToNextKey;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly IEqualityComparer<byte[]> KeysEqualityComparer =
        new Collections.Generic.Internal.FunctionDefinedEqualityComparer<byte[]>((Func<byte[], byte[], bool>)Collections.Generic.Utilities.EnumerableUtilities.SequenceEqual<byte>, (Func<byte[], int>)((byte[] bytes) => bytes is null ? 0 : bytes.HashCodeOfElements()));
}
