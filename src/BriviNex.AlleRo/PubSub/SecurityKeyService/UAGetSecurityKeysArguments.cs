using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Utilities;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService
{
/// <summary>
/// Contains arguments for retrieving the security keys.
/// </summary>
[Serializable]
[DisplayName("OPC UA Get Security Keys Arguments")]
[Description("Contains arguments for retrieving the security keys.")]
[System.Runtime.InteropServices.ComVisible(false)]
public class UAGetSecurityKeysArguments: Info
{
    #region Public methods and properties

    #region Construction

    /// <summary>
    /// Initializes a new default instance.
    /// </summary>
    public UAGetSecurityKeysArguments()
    {
    }

    /// <summary>
    /// Initializes a new instance by copying an existing instance.
    /// </summary>
    /// <param name="getSecurityKeysArguments">
    /// The existing instance.
    /// </param>
    public UAGetSecurityKeysArguments([NotNull] UAGetSecurityKeysArguments getSecurityKeysArguments)
        : this(Always.PassThroughNonNull(getSecurityKeysArguments, nameof(getSecurityKeysArguments)).SecurityGroupId,
            Always.PassThroughNonNull(getSecurityKeysArguments, nameof(getSecurityKeysArguments)).StartingTokenId,
            Always.PassThroughNonNull(getSecurityKeysArguments, nameof(getSecurityKeysArguments)).RequestedKeyCount)
    {
    }

    /// <summary>
    /// Initializes a new instance with provided values for the individual members.
    /// </summary>
    /// <param name="securityGroupId">
    /// Initial value for the 'Security Group ID' member.
    /// </param>
    /// <param name="startingTokenId">
    /// Initial value for the 'Starting Token Id' member.
    /// </param>
    /// <param name="requestedKeyCount">
    /// Initial value for the 'Requested Key Count' member.
    /// </param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public UAGetSecurityKeysArguments([NotNull] string securityGroupId, [ValueLimits(0, UInt32.MaxValue)] long startingTokenId, [ValueLimits(0, UInt32.MaxValue)] long requestedKeyCount)
    {
        #region Require

        // The copy constructor routes through here, so a copied instance is validated again rather
        // than trusted.
        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));
        // Held as long but limited to the UInt32 range, so any accepted value converts to uint
        // without loss; 0 and UInt32.MaxValue (4294967295) are both accepted, 4294967296 throws.
        Always.Requires<ArgumentOutOfRangeException>((startingTokenId >= 0) && (!(startingTokenId > UInt32.MaxValue)), nameof(startingTokenId));
        Always.Requires<ArgumentOutOfRangeException>((requestedKeyCount >= 0) && (!(requestedKeyCount > UInt32.MaxValue)), nameof(requestedKeyCount));

        #endregion

        // Fields are assigned only after all three checks pass, so a throwing constructor never
        // leaves a partly set instance.
        _requestedKeyCount = requestedKeyCount;
        _securityGroupId = securityGroupId;
        _startingTokenId = startingTokenId;
    }

    #endregion

    #region Operators

    // Operator == [Generator: EqualityOperators]
    /// <summary>
    /// Implements operator == for the type <see cref="UAGetSecurityKeysArguments"/>.
    /// </summary>
    /// <param name="left">Left argument of the operator.</param>
    /// <param name="right">Right argument of the operator.</param>
    public static bool operator ==([CanBeNull] UAGetSecurityKeysArguments left, [CanBeNull] UAGetSecurityKeysArguments right)
    {
        // Delegates to object.Equals, which handles null on either side before calling the virtual
        // override, so two nulls compare equal and one null compares unequal.
        return Equals(left, right);
    }

    // Operator != [Generator: EqualityOperators]
    /// <summary>
    /// Implements operator != for the type <see cref="UAGetSecurityKeysArguments"/>.
    /// </summary>
    /// <param name="left">Left argument of the operator.</param>
    /// <param name="right">Right argument of the operator.</param>
    public static bool operator !=([CanBeNull] UAGetSecurityKeysArguments left, [CanBeNull] UAGetSecurityKeysArguments right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Properties of the object

    /// <summary>
    /// A count of 0 asks for no future keys.
    /// </summary>
    [DefaultValue(0L)]
    [Description("The number of requested keys which should be returned (0 for no future keys).")]
    [DisplayName("Requested Key Count")]
    [PropertyBehavior(setValueWhileDefault: true)]
    [ValueLimits(0, UInt32.MaxValue)]
    // ncrunch: no coverage start
    public long RequestedKeyCount
    {
        get => _requestedKeyCount;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Same range rule as the constructor, so the property can never hold a value the
            // constructor would reject.
            Always.Requires<ArgumentOutOfRangeException>((value >= 0) && (!(value > UInt32.MaxValue)), nameof(value));
            _requestedKeyCount = value;
        }
    }
    // ncrunch: no coverage end

    [DefaultValue("")]
    [Description("The identifier for the security group. It shall be unique within the Security Key Service.")]
    [DisplayName("Security Group Id")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(setValueWhileDefault: true)]
    // ncrunch: no coverage start
    public string SecurityGroupId
    {
        get => _securityGroupId;
        // Null is rejected here, keeping the field non-null so GetHashCode and ToString can use it
        // without a null check.
        set => _securityGroupId = Always.PassThroughNonNull(value, nameof(value));
    }
    // ncrunch: no coverage end

    [DefaultValue(0L)]
    [Description("The starting token Id that should be returned.")]
    [DisplayName("Starting Token Id")]
    [PropertyBehavior(setValueWhileDefault: true)]
    [ValueLimits(0, UInt32.MaxValue)]
    // ncrunch: no coverage start
    public long StartingTokenId
    {
        get => _startingTokenId;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            Always.Requires<ArgumentOutOfRangeException>((value >= 0) && (!(value > UInt32.MaxValue)), nameof(value));
            _startingTokenId = value;
        }
    }
    // ncrunch: no coverage end

    #endregion

    #region IEquatable<UAGetSecurityKeysArguments>

    /// <summary>
    /// Returns if this instance is equal to another value of the same type.
    /// </summary>
    /// <param name="other">
    /// Another value to compare to.
    /// </param>
    /// <returns>
    /// True if the values are considered equal.
    /// </returns>
    /// <response code="True">
    /// The values are considered equal.
    /// </response>
    /// <response code="False">
    /// The values are not considered equal.
    /// </response>
    protected bool Equals([NotNull] UAGetSecurityKeysArguments other)
    {
        // Only reached from the override with a non-null instance of the exact same runtime type.
        Always.RequiresNotNull(other, nameof(other));

        // NOTE: This method needs to be implemented manually (the infrastructure does not generate it).
        return
            base.Equals(other) &&
            (_requestedKeyCount == other._requestedKeyCount) &&
            (_securityGroupId == other._securityGroupId) &&
            (_startingTokenId == other._startingTokenId);
    }

    #endregion

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _requestedKeyCount;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _startingTokenId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _securityGroupId = "";

    #endregion

    #region Private methods and properties

    // NOTE: This method needs to be implemented manually (the infrastructure does not generate it).
    [NotNull]
    private UAGetSecurityKeysArguments DeepClone()
    {
        // Routes through the copy constructor, so the clone is revalidated; strings are immutable,
        // so sharing the group id is enough for a deep copy.
        return new UAGetSecurityKeysArguments(this);
    }

    private void ObjectInvariant()
    {
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Initializes a new instance from the specified serialization information and streaming context.
    /// </summary>
    /// <param name="info">
    /// A <see cref="SerializationInfo"/> object containing the information to initialize the instance from.
    /// </param>
    /// <param name="context">
    /// A <see cref="StreamingContext"/> object containing the sources and destinations of the serialized stream.
    /// </param>
    protected UAGetSecurityKeysArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Keys must match those written in GetObjectData; values read here bypass the range checks
        // of the property setters.
        _requestedKeyCount = info.GetInt64("RequestedKeyCount");
        _securityGroupId = info.GetStringNotNull("SecurityGroupId");
        _startingTokenId = info.GetInt64("StartingTokenId");
    }

    /// <summary>
    /// Populates the serialization info with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">
    /// A <see cref="SerializationInfo"/> object to be populated.
    /// </param>
    /// <param name="context">
    /// A <see cref="StreamingContext"/> object containing the sources and destinations of the serialized stream.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        #region Require

        Always.RequiresNotNull(info, nameof(info));

        #endregion

        #region Base

        // Base data is written first so it is present for the base deserialization constructor,
        // which runs before the field reads above.
        base.GetObjectData(info, context);

        #endregion

        // Key names are the serialization contract; renaming one breaks reading previously
        // serialized data.
        info.AddValue("RequestedKeyCount", RequestedKeyCount);
        info.AddValue("SecurityGroupId", SecurityGroupId);
        info.AddValue("StartingTokenId", StartingTokenId);
    }

    #endregion

    #region Implementation of System.Object

    /// <summary>
    /// Compares for value equality.
    /// </summary>
    /// <param name="obj">The other object to compare this one with.</param>
    /// <returns><c>true</c> if this object is equal to <paramref name="obj"/>; <c>false</c> otherwise.</returns>
    // NOTE: This method needs to be implemented manually (the infrastructure does not generate it).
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

        // Exact type match keeps equality symmetric between this class and any subclass.
        return obj.GetType() == GetType() && Equals((UAGetSecurityKeysArguments) obj);
    }

    /// <summary>
    /// Computes a hash code.
    /// </summary>
    /// <returns>A hash code for this instance.</returns>
    // NOTE: This method needs to be implemented manually (the infrastructure does not generate it).
    public override int GetHashCode()
    {
        // Multiplying by 397 may overflow; unchecked wraps it instead of throwing.
        unchecked
        {
            var hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ _requestedKeyCount.GetHashCode();
            hashCode = (hashCode * 397) ^ _securityGroupId.GetHashCode();
            hashCode = (hashCode * 397) ^ _startingTokenId.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
    /// </summary>
    /// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
    public override string ToString()
    {
        // NOTE: This method needs to be implemented manually (the infrastructure does not generate it).
        // NOTE: Unfortunately, violates CA1304, CA1305 and CA1307, so replaced by string interpolation.
        return $"(\"{SecurityGroupId}\", {StartingTokenId}, {RequestedKeyCount})";
    }

    #endregion


    #region Implementation of ICloneable

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Returns a new instance even when this one is unchanged, so callers can modify the copy
        // independently.
        return DeepClone();
    }

    #endregion

}
}
