using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Instrumentation.Internal;

/// <summary>
/// Represents an entry containing information about an API monitored by <see cref="ApiMonitor" />.
/// </summary>
[Serializable]
[CLSCompliant(false)]
[Designable(false)]
[ComVisible(false)]
public class ApiMonitoringEntry : Info
{
    #region Constructors and Destructor

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="apiMonitoringEntry"><see cref="ApiMonitoringEntry" /> object to copy from.</param>
    public ApiMonitoringEntry([NotNull] ApiMonitoringEntry apiMonitoringEntry)
        : this
        (
            Always.PassThroughNonNull(apiMonitoringEntry).InvocationId,
            Always.PassThroughNonNull(apiMonitoringEntry).MemberInfo,
            Always.PassThroughNonNull(apiMonitoringEntry).IsReturn,
            Always.PassThroughNonNull(apiMonitoringEntry).TargetOrSourceObject,
            Always.PassThroughNonNull(apiMonitoringEntry).Parameters,
            Always.PassThroughNonNull(apiMonitoringEntry).ReturnValue,
            Always.PassThroughNonNull(apiMonitoringEntry).Exception
        )
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="invocationId">Id of this invocation.</param>
    /// <param name="memberInfo">Information on monitored API.</param>
    /// <param name="isReturn">
    /// Indication whether the method monitor is for call entry (false)
    /// or for method exit, return, or exception (true).
    /// </param>
    /// <param name="targetOrSourceObject">Monitored object.</param>
    /// <param name="parameters">Parameters of a method call.</param>
    /// <param name="returnValue">A return value of a method call.</param>
    /// <param name="exception">Exception.</param>
    public ApiMonitoringEntry(LongObjectId<Luid> invocationId, [NotNull] MemberInfo memberInfo, bool isReturn,
        [CanBeNull] object? targetOrSourceObject, [CanBeNull] [ItemCanBeNull] object?[]? parameters,
        [CanBeNull] object? returnValue, [CanBeNull] Exception? exception)
    {
        // Only memberInfo is required. The other reference arguments may be null.
        Always.RequiresNotNull(memberInfo);

        Exception = exception;
        IsReturn = isReturn;
        InvocationId = invocationId;
        MemberInfo = memberInfo;
        Parameters = parameters;
        ReturnValue = returnValue;
        TargetOrSourceObject = targetOrSourceObject;
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    protected ApiMonitoringEntry(
        [NotNull] SerializationInfo info,
        StreamingContext context
    )
        : base(Always.PassThroughNonNull(info), context)
    {
        // These keys must match the names written in GetObjectData exactly, or deserialization
        // will not find the values. MemberInfo is the only value that must be present.
        Exception = info.GetObject<Exception>("Exception");
        IsReturn = info.GetBoolean("IsReturn");
        InvocationId = info.GetObject<LongObjectId<Luid>>("InvocationId");
        MemberInfo = info.GetObjectNotNull<MemberInfo>("MemberInfo");
        Parameters = info.GetObject<object?[]>("Parameters");
        ReturnValue = info.GetObject("ReturnValue");
        TargetOrSourceObject = info.GetObject("TargetOrSourceObject");
    }

    #endregion

    #region Equality

    /// <summary>
    /// Overloaded operator == (equality operator).
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>true if both operands are equal.</returns>
    public static bool operator ==([CanBeNull] ApiMonitoringEntry? left, [CanBeNull] ApiMonitoringEntry? right)
    {
        // Static Equals handles null on either side before it calls the virtual Equals.
        return Equals(left, right);
    }

    /// <summary>
    /// Overloaded operator != (inequality operator).
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>true if both operands are not equal.</returns>
    public static bool operator !=([CanBeNull] ApiMonitoringEntry? left, [CanBeNull] ApiMonitoringEntry? right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Factory Methods

    /// <summary>
    /// Creates new instance of the class representing the method's exit with failure.
    /// </summary>
    /// <param name="invocationId">The id of the invocation.</param>
    /// <param name="memberInfo">Member info.</param>
    /// <param name="targetObject">The target object.</param>
    /// <param name="parameters">The parameters.</param>
    /// <param name="exception">The thrown exception.</param>
    /// <returns><see cref="ApiMonitoringEntry" />.</returns>
    [NotNull]
    public static ApiMonitoringEntry Failure(
        LongObjectId<Luid> invocationId,
        [NotNull] MemberInfo memberInfo,
        [CanBeNull] object? targetObject,
        [CanBeNull] [ItemCanBeNull] object?[]? parameters,
        [NotNull] Exception exception)
    {
        Always.RequiresNotNull(memberInfo);
        Always.RequiresNotNull(exception);

        // Return value is passed as null on failure
        return new ApiMonitoringEntry(invocationId, memberInfo, true, targetObject, parameters, null, exception);
    }

    /// <summary>
    /// Creates new instance of the class representing method's exit with success.
    /// </summary>
    /// <param name="invocationId">The id of the invocation.</param>
    /// <param name="memberInfo">Member info.</param>
    /// <param name="targetObject">The target object.</param>
    /// <param name="parameters">The parameters.</param>
    /// <param name="returnValue">The return value.</param>
    /// <returns><see cref="ApiMonitoringEntry" />.</returns>
    [NotNull]
    public static ApiMonitoringEntry Success(
        LongObjectId<Luid> invocationId,
        [NotNull] MemberInfo memberInfo,
        [CanBeNull] object? targetObject,
        [CanBeNull] [ItemCanBeNull] object?[]? parameters,
        [CanBeNull] object? returnValue)
    {
        Always.RequiresNotNull(memberInfo);

        return new ApiMonitoringEntry(invocationId, memberInfo, true, targetObject, parameters, returnValue, null);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Exception instance.
    /// </summary>
    /// <value>Exception instance.</value>
    [CanBeNull]
    public Exception? Exception { get; }

    /// <summary>
    /// Unique identification of the invocation of the call.
    /// </summary>
    public LongObjectId<Luid> InvocationId { get; }

    /// <summary>
    /// Indication whether the method monitor is for call entry (false) or for method exit, return, or exception (true).
    /// </summary>
    /// <value>
    /// Indication whether the method monitor is for call entry (false) or for method exit, return, or exception (true).
    /// </value>
    public bool IsReturn { get; }

    /// <summary>
    /// Member information.
    /// </summary>
    /// <value><see cref="MemberInfo" />.</value>
    [NotNull]
    public MemberInfo MemberInfo { get; }

    /// <summary>
    /// Parameters of the method call.
    /// </summary>
    /// <value>Parameters of the method call.</value>
    [CanBeNull]
    [ItemCanBeNull]
    public object?[]? Parameters { get; }

    /// <summary>
    /// The return value of the method call.
    /// </summary>
    /// <value>The return value of the method call.</value>
    [CanBeNull]
    public object? ReturnValue { get; }

    /// <summary>
    /// Potentially monitored object.
    /// </summary>
    /// <value>Potentially monitored object.</value>
    [CanBeNull]
    public object? TargetOrSourceObject { get; }

    /// <summary>
    /// Type name of the member.
    /// </summary>
    /// <value>Type name of the member.</value>
    [NotNull]
    public string TypedMemberName
    {
        // If the member has no declaring type, the part before the dot is empty, for example
        // ".Name".
        get { return FormattableString.Invariant($"{MemberInfo.DeclaringType?.Name}.{MemberInfo.Name}"); }
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// Creates a new object that is a copy of the current object.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // DeepClone only calls the copy constructor, so the clone is shallow. See the copy
        // constructor.
        return DeepClone();
    }

    #endregion

    #region Object Overrides

    /// <summary>
    /// Determines whether the specified Object is equal to the current Object.
    /// </summary>
    /// <param name="obj">The Object to compare with the current Object.</param>
    /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requiring the exact same runtime type keeps a derived entry from ever equaling a base
        // entry, which keeps equality symmetric.
        if (obj.GetType() != GetType())
            return false;
        return Equals((ApiMonitoringEntry)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the object.</returns>
    public override int GetHashCode()
    {
        // Only the base part, the invocation id and the member feed the hash. These are fields
        // that Equals also compares, so entries that are equal always get the same hash.
        return ((((base.GetHashCode() * 397) ^ InvocationId.GetHashCode()) * 397) ^ MemberInfo.GetHashCode());
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // A sample result is "<id> ==> Type.Member on <target>". The brief exception message is
        // appended after ": " only when an exception is present.
        return $"{InvocationId} {PortIndicator} {TypedMemberName} on {TargetOrSourceObject}" +
               (Exception == null ? "" : ": " + Exception.GetMessageBrief());
    }

    #endregion

    #region ISerializable Members

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
    /// <exception cref="System.ArgumentNullException">info</exception>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);

        base.GetObjectData(info, context);

        info.AddValue("Exception", Exception);
        info.AddValue("IsReturn", IsReturn);
        info.AddValue("InvocationId", InvocationId);
        info.AddValue("MemberInfo", MemberInfo);
        info.AddValue("Parameters", Parameters);
        info.AddValue("ReturnValue", ReturnValue);
        info.AddValue("TargetOrSourceObject", TargetOrSourceObject);
    }

    #endregion

    #region Equality

    /// <summary>
    /// Determines whether the specified <see cref="ApiMonitoringEntry" /> is equal to the current Object.
    /// </summary>
    /// <param name="other">The <see cref="ApiMonitoringEntry" /> to compare with the current Object.</param>
    /// <returns>true if the specified <see cref="ApiMonitoringEntry" /> is equal to the current Object; otherwise, false.</returns>
    protected bool Equals([NotNull] ApiMonitoringEntry other)
    {
        Always.RequiresNotNull(other);

        // Parameters are compared item by item, and exceptions with
        // ExceptionUtilities.MembersEqual, so an entry read back from serialization can still
        // equal the one it was written from.
        return base.Equals(other)
               && ExceptionUtilities.MembersEqual(Exception, other.Exception)
               && InvocationId.Equals(other.InvocationId)
               && IsReturn == other.IsReturn
               && MemberInfo.Equals(other.MemberInfo)
               && EnumerableUtilities.SequenceEqual<object?>(Parameters, other.Parameters)
               && Equals(ReturnValue, other.ReturnValue)
               && Equals(TargetOrSourceObject, other.TargetOrSourceObject);
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// The marker shows the direction of the entry. An exception always shows "&lt;**". Event
    /// entries use reversed arrows, and other members show "==&gt;" on entry and "&lt;==" on exit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string PortIndicator
    {
        get
        {
            if (Exception != null)
                return "<**";
            if (MemberInfo is EventInfo)
                return !IsReturn ? "<--" : "-->";
            return !IsReturn ? "==>" : "<==";
        }
    }

    #endregion

    #region Private Methods

    [NotNull]
    private ApiMonitoringEntry DeepClone()
    {
        return new ApiMonitoringEntry(this);
    }

    #endregion
}
