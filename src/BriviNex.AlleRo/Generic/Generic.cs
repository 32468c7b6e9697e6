/*
 * Typed wrappers over the untyped OPC-UA attribute data, data-change event arguments and read
 * results, so callers can read a value as TValue or T without casting it themselves. Each wrapper
 * keeps its data in the untyped base class and exposes it through a property that casts it back.
 * Type safety is enforced in two places: the converting constructors check the incoming value's
 * type, and the ValidateValue or ValidateAttributeData overrides reject anything that is not the
 * typed form. Untyped notifications flow through FromUntyped into typed event arguments, then
 * ToUAAttributeDataResult and ToValueResult turn them into results. Clone always goes through a
 * copy or converting constructor, so the copy stays typed.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Utilities.Implementation;
using BriviNex.EasyOpc.UA.OperationModel;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace BriviNex.EasyOpc.UA.Generic
{
/// <summary>
/// A class that stores the typed value of an attribute, together with status code and timestamps.
/// </summary>
/// <typeparam name="TValue">Type of the value. Can be null reference in cases where the type is unknown.</typeparam>
/// <seealso cref="UAAttributeDataResult{T}"/>
[Serializable, ComVisible(false)]
[Description("A class that stores the typed value of an attribute, together with status code and timestamps.")]
[DisplayName("OPC-UA Attribute Data (Generic)")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UAAttributeData<TValue> : UAAttributeData
{
#region Constructors
public UAAttributeData()
{
}

public UAAttributeData([CanBeNull] TValue value)
    : base(value)
{
}

/// <summary>
/// Copies the value, status code and both timestamps with their picoseconds from the data value. A
/// constructor initializer cannot run statements first, so every base argument repeats the null
/// check; the first one throws on a null dataValue before any property is read.
/// </summary>
public UAAttributeData([NotNull] UADataValue dataValue)
    : base(Always.PassThroughNonNull(dataValue, nameof(dataValue)).Value,
            Always.PassThroughNonNull(dataValue, nameof(dataValue)).StatusCode, Always.PassThroughNonNull(dataValue, nameof(dataValue)).SourceTimestamp,
            Always.PassThroughNonNull(dataValue, nameof(dataValue)).SourcePicoseconds, Always.PassThroughNonNull(dataValue, nameof(dataValue)).ServerTimestamp,
            Always.PassThroughNonNull(dataValue, nameof(dataValue)).ServerPicoseconds)
{
    // This type check runs only after the base constructor has stored the value. A null Value is
    // accepted, and any non-null Value must be a TValue.
    Always.Requires(dataValue.Value == null || dataValue.Value is TValue, nameof(dataValue) + "." + nameof(dataValue.Value));
}

/// <summary>
/// Copy constructor that DeepClone relies on; the base class does the copying.
/// </summary>
public UAAttributeData([NotNull] UAAttributeData<TValue> attributeData)
    : base(Always.PassThroughNonNull(attributeData, nameof(attributeData)))
{
}

[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
public UAAttributeData([CanBeNull] TValue value, DateTime sourceTimestamp)
    : base(value, sourceTimestamp)
{
}

public UAAttributeData([CanBeNull] TValue value, [NotNull] UAStatusCode statusCode)
    : base(value, Always.PassThroughNonNull(statusCode, nameof(statusCode)))
{
    Always.RequiresNotNull(statusCode, nameof(statusCode));
}

/// <summary>
/// Only the source timestamp is checked here, after the base constructor has run; the overloads
/// below also check the server timestamp whenever one is passed.
/// </summary>
public UAAttributeData([CanBeNull] TValue value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp)
    : base(value, Always.PassThroughNonNull(statusCode, nameof(statusCode)), sourceTimestamp)
{
    UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
}

public UAAttributeData([CanBeNull] TValue value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp, DateTime serverTimestamp)
    : base(value, Always.PassThroughNonNull(statusCode, nameof(statusCode)), sourceTimestamp, serverTimestamp)
{
    UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
    UAUtilities.ValidateTime(serverTimestamp, nameof(serverTimestamp));
}

/// <summary>
/// The picosecond count is passed to the base unchanged; only the timestamp is validated in this
/// class.
/// </summary>
public UAAttributeData([CanBeNull] TValue value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp, int sourcePicoseconds)
    : base(value, Always.PassThroughNonNull(statusCode, nameof(statusCode)), sourceTimestamp, sourcePicoseconds)
{
    UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
}

public UAAttributeData([CanBeNull] TValue value, [NotNull] UAStatusCode statusCode, DateTime sourceTimestamp,
    int sourcePicoseconds, DateTime serverTimestamp, int serverPicoseconds)
    : base(value, Always.PassThroughNonNull(statusCode, nameof(statusCode)), sourceTimestamp, sourcePicoseconds, serverTimestamp, serverPicoseconds)
{
    UAUtilities.ValidateTime(sourceTimestamp, nameof(sourceTimestamp));
    UAUtilities.ValidateTime(serverTimestamp, nameof(serverTimestamp));
}
#endregion

#region Serialization
/// <summary>Deserialization constructor.</summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Streaming context.</param>
#pragma warning disable 618
private UAAttributeData([NotNull] SerializationInfo info, StreamingContext context) :
    base(Check.PassThroughNonNull(info, nameof(info)), context)
{
}
#pragma warning restore 618
#endregion

#region Public Static Methods

/// <summary>
/// A null dataValue gives null rather than an exception. The type requirement is checked before any
/// object is built. For example, a Value of int 5 with TValue = string fails here, while a null
/// Value with TValue = string passes.
/// </summary>
[CanBeNull]
public static UAAttributeData<TValue> FromUADataValue([CanBeNull] UADataValue dataValue)
{
    Always.Requires(dataValue == null || dataValue.Value == null || dataValue.Value is TValue, nameof(dataValue) + "." + nameof(dataValue.Value));

    return dataValue == null ? null : new UAAttributeData<TValue>(dataValue);
}
#endregion

#region Public Properties

[CanBeNull]
[Description("Gets or sets the data value.")]
[DisplayName("Typed Value")]
[PropertyBehavior(true)]
public TValue TypedValue
{
    // A null Value yields default(TValue) instead of being cast. This matters for value types:
    // unboxing null to int would throw, so for TValue = int the getter returns 0.
    get => Value == null ? default : (TValue)Value;
    set => Value = value;
}
#endregion

#region Public Methods

/// <summary>Creates a copy of the object.</summary>
/// <seealso cref="UAAttributeData{T}.DeepClone"/>
/// <returns>Copy of the object.</returns>
public override object Clone()
{
    // The clone is built by DeepClone as a UAAttributeData of TValue.
    return DeepClone();
}

#pragma warning disable CA1502
/// <summary>
/// The base validation runs first, then the type rule: null passes and any other value must be a
/// TValue. A mismatch throws an ArgumentException tagged with the error id, so callers can tell
/// this failure apart from others.
/// </summary>
protected override void ValidateValue(object value)
{
    base.ValidateValue(value);

    const string incompatibleType = "BriviNex.{B0BC4B9D}";
    if (value != null && !(value is TValue))
    {
        throw new ArgumentException(Resource1.UAAttributeData_CheckValue_IncompatibleType, nameof(value)).SetErrorId(incompatibleType);
    }
}
#pragma warning restore CA1502
#endregion

#region Private Methods

/// <summary>Returns a deep copy of the object.</summary>
/// <seealso cref="UAAttributeData{T}.Clone"/>
/// <returns>A deep copy of the object.</returns>
[NotNull]
private UAAttributeData DeepClone()
{
    // Built through the copy constructor, so the clone is still a UAAttributeData<TValue> and not
    // just the untyped base.
    return new UAAttributeData<TValue>(this);
}

/// <summary>
/// Resets the TypedValue property to its default value.
/// </summary>
private void ResetTypedValue()
{
    // Follows the Reset<Property> naming pattern that component-model designers use to restore a
    // property's default.
    TypedValue = default;
}

/// <summary>
/// Returns a value indicating whether the TypedValue property value should be serialized.
/// </summary>
/// <returns>True if the property value should be serialized; false otherwise.</returns>
private bool ShouldSerializeTypedValue()
{
    // Together with ResetTypedValue, this follows the ShouldSerialize<Property> pattern. Default
    // values are skipped: for TValue = int a value of 0 is not serialized, and for reference types
    // null is not.
    return !Equals(TypedValue, default(TValue));
}
#endregion
} /// <summary>
/// Provides typed data for an event raised for every data change in a subscribed OPC-UA monitored item.
/// </summary>
/// <typeparam name="TValue">Type of the data value. Can be null reference in cases where the type is unknown.</typeparam>
/// <seealso cref="OperationModel.EasyUADataChangeNotificationEventArgs"/>
/// <seealso cref="EasyUAClient.DataChangeNotification"/>
[Serializable, ComVisible(false)]
[Description("Provides typed data for an event raised for every data change in a subscribed OPC-UA monitored item.")]
[DisplayName("AlleRo Data Change Notification Event Arguments")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class EasyUADataChangeNotificationEventArgs<TValue> : OperationModel.EasyUADataChangeNotificationEventArgs
{
#region Constructors
public EasyUADataChangeNotificationEventArgs()
{
}

#pragma warning disable CA1506
/// <summary>
/// Converts untyped event arguments to typed ones, and DeepClone uses it for copying too. eventArgs
/// must pass IsValid&lt;TValue&gt;().
/// </summary>
public EasyUADataChangeNotificationEventArgs([NotNull] OperationModel.EasyUADataChangeNotificationEventArgs eventArgs)
{
    Always.RequiresNotNull(eventArgs, nameof(eventArgs));
    Always.Requires(eventArgs.IsValid<TValue>(), nameof(eventArgs));

    Arguments = eventArgs.Arguments;
    // Diagnostics go into a new ExceptionCollection, so adding to the copy's collection does not
    // change the source's collection object.
    Diagnostics = new ExceptionCollection(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)).Diagnostics);
    Exception = eventArgs.Exception;
    var untypedAttributeData = eventArgs.AttributeData;
    // If the attribute data is already typed it is used as it is. Otherwise it is treated as a
    // UADataValue and rebuilt, and a null value stays null.
    if (untypedAttributeData is UAAttributeData<TValue> attributeData)
        TypedAttributeData = attributeData;
    else
        TypedAttributeData = UAAttributeData<TValue>.FromUADataValue(untypedAttributeData);
}
#pragma warning restore CA1506
#endregion

#region Serialization
/// <summary>Deserialization constructor.</summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Streaming context.</param>
private EasyUADataChangeNotificationEventArgs([NotNull] SerializationInfo info, StreamingContext context) :
    base(Check.PassThroughNonNull(info, nameof(info)), context)
{
}
#endregion

#region Public Static Methods

/// <summary>
/// Only delegates, so the cast and the named method always give the same result.
/// </summary>
[CanBeNull]
[ContractAnnotation("null => null; notnull => notnull")]
public static explicit operator UAAttributeDataResult<TValue>([CanBeNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs)
{
    return ToUAAttributeDataResult(eventArgs);
}

[CanBeNull]
[ContractAnnotation("null => null; notnull => notnull")]
public static UAAttributeDataResult<TValue> ToUAAttributeDataResult([CanBeNull] EasyUADataChangeNotificationEventArgs<TValue> eventArgs)
{
    if (eventArgs is null)
        return null;

    // An exception takes priority over any attribute data. The state is always taken from
    // Arguments.State.
    return eventArgs.Exception != null
        ? new UAAttributeDataResult<TValue>(eventArgs.Arguments.State, eventArgs.Exception)
        : new UAAttributeDataResult<TValue>(eventArgs.Arguments.State, eventArgs.TypedAttributeData);
}

/// <summary>
/// Unlike the converting constructor, this does not throw when the value has the wrong type. It
/// returns arguments carrying an InvalidCastException, with Arguments set and no attribute data.
/// For example, an int value with TValue = string gives a message naming System.Int32 and
/// System.String. Null attribute data takes the normal conversion path.
/// </summary>
[NotNull]
internal static EasyUADataChangeNotificationEventArgs<TValue> FromUntyped([NotNull] OperationModel.EasyUADataChangeNotificationEventArgs untypedEventArgs)
{
    return
        untypedEventArgs.AttributeData == null || untypedEventArgs.AttributeData.IsValid<TValue>()
            ? new EasyUADataChangeNotificationEventArgs<TValue>(untypedEventArgs)
            : new EasyUADataChangeNotificationEventArgs<TValue>
                {
                    Arguments = untypedEventArgs.Arguments,
                    Exception = new InvalidCastException(string.Format(CultureInfo.CurrentCulture,
                        "OPC-UA data change notification event arguments cannot cast value of type \"{0}\" to type \"{1}\".",
                        untypedEventArgs.AttributeData.Value.GetType(), typeof(TValue)))
                };
}
#endregion

#region Public Properties

[CanBeNull]
[DefaultValue(null)]
[Description("Gets the current (new) UAAttributeData{T} (a typed value, timestamp and quality) of the OPC monitored item. Null reference when Exception is not null.")]
[DisplayName("Typed Attribute Data")]
[PropertyBehavior(true)]
[XmlIgnore]
public new UAAttributeData<TValue> TypedAttributeData
{
    // The cast succeeds only when AttributeData is null or a UAAttributeData<TValue>. Any other
    // object makes the getter throw InvalidCastException.
    [Pure]
    get => (UAAttributeData<TValue>)AttributeData;
    set => AttributeData = value;
}
#endregion

#region Public Methods
/// <summary>Create a copy of the object.</summary>
/// <seealso cref="EasyUADataChangeNotificationEventArgs{TValue}.DeepClone"/>
/// <returns>A copy of the object.</returns>
public override object Clone()
{
    return DeepClone();
}

/// <summary>
/// Null is allowed. Any non-null attribute data must be the typed UAAttributeData&lt;TValue&gt;,
/// and the base checks run first.
/// </summary>
[Throws(typeof(ArgumentException))]
protected override void ValidateAttributeData(UAAttributeData attributeData)
{
    base.ValidateAttributeData(attributeData);

    const string incompatibleType = "BriviNex.{72D4DDA5}";
    if (attributeData != null && !(attributeData is UAAttributeData<TValue>))
    {
        throw new ArgumentException(Resource1.EasyUADataChangeNotificationEventArgs_CheckAttributeData_IncompatibleType, nameof(attributeData)).SetErrorId(incompatibleType);
    }
}
#endregion

#region Private Methods
/// <summary>Returns a deep copy of the object.</summary>
/// <seealso cref="EasyUADataChangeNotificationEventArgs{TValue}.Clone"/>
/// <returns>A deep copy of the object.</returns>
[NotNull]
private EasyUADataChangeNotificationEventArgs<TValue> DeepClone()
{
    // Reuses the converting constructor, so the copy gets its own diagnostics collection as well
    // as the typed attribute data.
    return new EasyUADataChangeNotificationEventArgs<TValue>(this);
}
#endregion
} /// <summary>
/// Holds typed result of a Read operation, i.e. the data obtained for an attribute of a node in OPC Server's address space.
/// </summary>
/// <typeparam name="T">Type of the value. Can be null reference.</typeparam>
[Serializable, ComVisible(false)]
[Description("Holds typed result of a Read operation, i.e. the data obtained for an attribute of a node in OPC Server's address space.")]
[DisplayName("OPC-UA Attribute Data Result")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class UAAttributeDataResult<T> : OperationModel.UAAttributeDataResult
{
#region Constructors

/// <summary>
/// The exception must not be null; this overload builds a failed result.
/// </summary>
public UAAttributeDataResult([CanBeNull] object state, [NotNull] Exception exception)
    : base(state, Always.PassThroughNonNull(exception, nameof(exception)))
{
}

public UAAttributeDataResult([CanBeNull] object state, [CanBeNull] Exception exception, [CanBeNull] UAAttributeData<T> attributeData)
    : base(state, exception, attributeData)
{
}

/// <summary>
/// The attribute data must not be null; this overload builds a successful result.
/// </summary>
public UAAttributeDataResult([CanBeNull] object state, [NotNull] UAAttributeData<T> attributeData)
    : base(state, Always.PassThroughNonNull(attributeData, nameof(attributeData)))
{
}

/// <summary>
/// FromUADataValue runs in the initializer, so its type requirement is checked before this
/// constructor's body. A null AttributeData in the source stays null.
/// </summary>
public UAAttributeDataResult([NotNull] OperationModel.UAAttributeDataResult attributeDataResult)
    : this(
        Always.PassThroughNonNull(attributeDataResult, nameof(attributeDataResult)).State, Always.PassThroughNonNull(attributeDataResult, nameof(attributeDataResult)).Exception,
        UAAttributeData<T>.FromUADataValue(Always.PassThroughNonNull(attributeDataResult, nameof(attributeDataResult)).AttributeData))
{
    var dataValue = attributeDataResult.AttributeData;
    Always.Requires(dataValue == null || dataValue.Value == null || dataValue.Value is T, "Value");
}
#endregion

#region Serialization
/// <summary>Deserialization constructor.</summary>
/// <seealso cref="UAAttributeDataResult{T}.GetObjectData"/>
/// <param name="info">Serialization information.</param>
/// <param name="context">Streaming context.</param>
#pragma warning disable 618
private UAAttributeDataResult([NotNull] SerializationInfo info, StreamingContext context) :
    base(Check.PassThroughNonNull(info, nameof(info)), context)
{
}
#pragma warning restore 618
#endregion

#region Public Static Methods

/// <summary>
/// Delegates to ToValueResult and keeps the same null-in, null-out rule.
/// </summary>
[CanBeNull]
[ContractAnnotation("null => null; notnull => notnull")]
[ThrowsNothing]
public static explicit operator ValueResult<T>([CanBeNull] UAAttributeDataResult<T> attributeDataResult)
{
    return ToValueResult(attributeDataResult);
}

/// <summary>Converts an instance of the (typed) UA-specific subclass to (typed) base class instance.</summary>
/// <param name="attributeDataResult">Instance to convert.</param>
[CanBeNull]
[ContractAnnotation("null => null; notnull => notnull")]
[ThrowsNothing]
public static ValueResult<T> ToValueResult([CanBeNull] UAAttributeDataResult<T> attributeDataResult)
{
    if (attributeDataResult is null)
        return null;

    // Failed results carry only the state and the exception, and no value.
    var exception = attributeDataResult.Exception;
    if (exception != null)
        return new ValueResult<T>(attributeDataResult.State, exception);

    var typedAttributeData = attributeDataResult.TypedAttributeData;
    // Data without a usable value, for example one with a bad status code, is turned into a failed
    // ValueResult. The failure is a CustomException with its own error id, and its message
    // includes the status code so the cause can be traced.
    if (!typedAttributeData.HasValue)
    {
        return new ValueResult<T>(attributeDataResult.State,
            new CustomException($"The OPC-UA typed attribute data value does not contain valid data (status code was: {typedAttributeData.StatusCode}).").SetErrorId("BriviNex.{C5ED82E2}"));
    }
    // Only here does the value reach the result, read through TypedValue. A null Value becomes
    // default(T).
    return new ValueResult<T>(attributeDataResult.State, typedAttributeData.TypedValue);
}
#endregion

#region Public Properties

[CanBeNull]
[DefaultValue(null)]
[Description("Gets or sets a UAAttributeData{T} (value, timestamps and status code) that is a successful result of the operation.")]
[DisplayName("Typed Attribute Data")]
[PropertyBehavior(true)]
public new UAAttributeData<T> TypedAttributeData
{
    // Depends on ValidateAttributeData having kept the base AttributeData as null or a
    // UAAttributeData<T>; any other object makes the getter throw InvalidCastException.
    get => (UAAttributeData<T>)base.AttributeData;
    set => base.AttributeData = value;
}
#endregion

#region Public Methods

/// <summary>Creates a copy of the object.</summary>
/// <seealso cref="UAAttributeDataResult{T}.DeepClone"/>
/// <returns>Copy of the object.</returns>
public override object Clone()
{
    return DeepClone();
}

#pragma warning disable 618
/// <summary>
/// Checks info before handing it to the base, which writes all the fields; this class adds none of
/// its own.
/// </summary>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    Always.RequiresNotNull(info, nameof(info));

    base.GetObjectData(info, context);
}
#pragma warning restore 618

/// <summary>
/// Same rule as in the event arguments: null passes, and any other value must be a
/// UAAttributeData&lt;T&gt;. A mismatch throws an ArgumentException tagged with its own error id.
/// </summary>
protected override void ValidateAttributeData(UAAttributeData attributeData)
{
    base.ValidateAttributeData(attributeData);

    const string incompatibleType = "BriviNex.{1A9E5797}";
    if (attributeData != null && !(attributeData is UAAttributeData<T>))
    {
        throw new ArgumentException(Resource1.UAAttributeDataResult_CheckAttributeData_IncompatibleType, nameof(attributeData)).SetErrorId(incompatibleType);
    }
}
#endregion

#region Private Methods
/// <summary>Returns a deep copy of the object.</summary>
/// <seealso cref="UAAttributeDataResult{T}.Clone"/>
/// <returns>A deep copy of the object.</returns>
[NotNull]
private OperationModel.UAAttributeDataResult DeepClone()
{
    // The copy is made by the typed converting constructor, so it keeps the typed wrapper.
    return new UAAttributeDataResult<T>(this);
}

#endregion
}
}
