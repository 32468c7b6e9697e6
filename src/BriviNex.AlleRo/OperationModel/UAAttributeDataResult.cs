using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Utilities.Internal;
using BriviNex.EasyOpc.UA.OperationModel.Formatting;

namespace BriviNex.EasyOpc.UA.OperationModel
{
/// <summary>
/// Holds result of a <b>Read</b> operation, i.e. the data obtained for an attribute of a node in OPC-UA Server's
/// address space.
/// </summary>
/// <remarks>
/// <para>
/// The <see cref="AttributeData"/> property refers to <b><see cref="UAAttributeData">UAAttributeData</see></b> object
/// containing the actual data. In case of an unsuccessful data access
/// operation across the network, the object will be not present in the result.
/// </para>
/// </remarks>
/// <seealso cref="UAAttributeController"/>
/// <seealso cref="UAAttributeData"/>
[System.CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UAAttributeDataResult))]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[System.ComponentModel.DisplayName("OPC-UA Attribute Data Result")]
[System.ComponentModel.Description("Holds result of a Read operation, i.e. the data obtained for an attribute of a node in OPC-UA Server's address space.")]
[ComVisible(true)]
[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
[Designable]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAAttributeDataResultInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Guid("111C8C94-4928-4A45-8127-CC73667A2428")]
public class UAAttributeDataResult : OperationResult, ComTypes._UAAttributeDataResult
{
    // Class invariant
    [UsedImplicitly]
    [ThrowsNothing]
    private static void ClassInvariant()
    {
    }


    // Data fields

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UAAttributeData _attributeData;


    // Constructor

    /// <overloads>
    /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class
    /// with default values.
    /// </summary>
    [ThrowsNothing]
    public UAAttributeDataResult()
    {
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class
    /// with specified property values.
    /// </summary>
    /// <param name="state">
    /// The state object that has been left unprocessed by the operation.
    /// </param>
    /// <param name="exception">
    /// The exception that occurred during the operation, or <b>null</b> if no exception occurred. The property is set to
    /// a reference to the original exception object.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public UAAttributeDataResult(
        [CanBeNull] object state,
        [NotNull] Exception exception)
        : base(state, exception.PassThroughNonNull(nameof(exception)))
    {
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class
    /// with specified property values.
    /// </summary>
    /// <param name="state">
    /// The state object that has been left unprocessed by the operation.
    /// </param>
    /// <param name="exception">
    /// The exception that occurred during the operation, or <b>null</b> if no exception occurred. The property is set to
    /// a reference to the original exception object.
    /// </param>
    /// <param name="attributeData">
    /// The value for the <see cref="AttributeData"/> property.
    /// </param>
    [Throws(typeof(ArgumentException))]
    public UAAttributeDataResult(
        [CanBeNull] object state,
        [CanBeNull] Exception exception,
        [CanBeNull] UAAttributeData attributeData)
        : base(state, exception)
    {
        AttributeData = attributeData;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class
    /// with specified property values.
    /// </summary>
    /// <param name="state">
    /// The state object that has been left unprocessed by the operation.
    /// </param>
    /// <param name="attributeData">
    /// The value for the <see cref="AttributeData"/> property.
    /// </param>
    [Throws(typeof(ArgumentException)), Throws(typeof(ArgumentNullException))]
    public UAAttributeDataResult(
        [CanBeNull] object state,
        [NotNull] UAAttributeData attributeData)
        : base(state)
    {
        // The base constructor runs before this check. A null argument is therefore rejected only
        // after the base part has been set up.
        attributeData.RequiresNotNull(nameof(attributeData));
        AttributeData = attributeData;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class
    /// with specified property values, and <b>null</b> state.
    /// </summary>
    /// <param name="attributeData">
    /// The value for the <see cref="AttributeData"/> property.
    /// </param>
    [Throws(typeof(ArgumentException)), Throws(typeof(ArgumentNullException))]
    public UAAttributeDataResult(
        [NotNull] UAAttributeData attributeData)
        : this(default, attributeData.PassThroughNonNull(nameof(attributeData)))
    {
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="UAAttributeDataResult"/> class
    /// from the specified instance of the <see cref="UAAttributeDataResult"/> class.
    /// The new instance is a deep copy of the specified instance
    /// and does not share any references with it.
    /// </summary>
    /// <param name="attributeDataResult">
    /// Object to initialize this instance from.
    /// </param>
    [Throws(typeof(ArgumentException)), Throws(typeof(ArgumentNullException))]
    public UAAttributeDataResult(
        [NotNull] UAAttributeDataResult attributeDataResult)
        : base(attributeDataResult.PassThroughNonNull(nameof(attributeDataResult)))
    {
        // The attribute data is copied through its own copy constructor so the two results do not
        // share it. A null source stays null rather than being copied. Assigning through the
        // property runs ValidateAttributeData on the copy.
        AttributeData = (attributeDataResult.AttributeData is null) ? null :
            new UAAttributeData(attributeDataResult.AttributeData);
    }


    /// <summary>
    /// Initializes a new instance of this class from serialized data.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> object containing the serialized data.</param>
    /// <param name="context">The <see cref="StreamingContext"/> object containing the source of the serialized data stream associated with the new <see cref="System.Exception"/> instance.</param>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
    protected UAAttributeDataResult([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
        // The key must match the one written in GetObjectData, or binary round-trips lose the
        // attribute data.
        AttributeData = info.GetObject<UAAttributeData>("AttributeData");
    }


    // Static fields

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly UAAttributeDataResultFormatter AttributeDataResultFormatter =
        new UAAttributeDataResultFormatter();


    // Operators

    /// <summary>
    /// Compares the instances for equality.
    /// </summary>
    /// <param name="left">First instance to compare.</param>
    /// <param name="right">Second instance to compare.</param>
    /// <returns><c>true</c> when the outer instances are either both null, or both non-null and equal; <c>false</c> otherwise.</returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAAttributeDataResult left, [CanBeNull] UAAttributeDataResult right)
    {
        // This uses object.Equals, which handles the nulls and then calls the virtual Equals
        // override.
        return Equals(left, right);
    }


    /// <summary>
    /// Compares the instances for inequality.
    /// </summary>
    /// <param name="left">First instance to compare.</param>
    /// <param name="right">Second instance to compare.</param>
    /// <returns><c>false</c> when the outer instances are either both null, or both non-null and equal; <c>true</c> otherwise.</returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAAttributeDataResult left, [CanBeNull] UAAttributeDataResult right)
    {
        return ! Equals(left, right);
    }


    /// <summary>
    /// Converts an instance of this class to an instance of the <see cref="ValueResult"/> class.
    /// </summary>
    [ThrowsNothing]
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static explicit operator ValueResult([CanBeNull] UAAttributeDataResult attributeDataResult)
    {
        // A null argument gives null, and otherwise the rules of ToValueResult apply.
        return ToValueResult(attributeDataResult);
    }


    // Static methods

    /// <summary>
    /// Create a new instance of the <see cref="UAAttributeDataResult"/> class that represents either
    /// a failure or success.
    /// </summary>
    /// <param name="exception">Exception. If not <b>null</b>, failure is represented, regardless of the <paramref name="attributeData"/> argument.</param>
    /// <param name="attributeData">Attribute data, to be used the exception is <b>null</b>.</param>
    /// <param name="state">State information that the caller wants to have passed on by the API.</param>
    /// <returns>Attribute data result with the specified contents.</returns>
    [ThrowsNothing]
    [NotNull]
    public static UAAttributeDataResult Create(
        [CanBeNull] Exception exception, [CanBeNull] UAAttributeData attributeData, [CanBeNull] object state = null)
    {
        // A non-null exception always wins and attributeData is then dropped. When both are null,
        // the (state, attributeData) constructor is chosen and it rejects the null with
        // ArgumentNullException, despite the ThrowsNothing marking.
        return exception != null ? new UAAttributeDataResult(state, exception) : new UAAttributeDataResult(state, attributeData);
    }


    /// <summary>
    /// Returns value part of the attribute result as <see cref="ValueResult"/>.
    /// </summary>
    [ThrowsNothing]
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static ValueResult ToValueResult([CanBeNull] UAAttributeDataResult attributeDataResult)
    {
        if (attributeDataResult == null)
            return null;

        var exception = attributeDataResult.Exception;
        if (exception != null)
            return new ValueResult(attributeDataResult.State, exception);

        var attributeData = attributeDataResult.AttributeData;
        // A missing value is reported as a failure with a fixed error id instead of a successful
        // null. The status code text is placed in the message so the caller can see why the value
        // is absent.
        if (! attributeData.HasValue)
            return new ValueResult(attributeDataResult.State, new CustomException(
                $"The OPC-UA attribute data value does not contain valid data (status code was: {attributeData.StatusCode}).").
                SetErrorId("BriviNex.{CE310847}"));

        // Unlike ToGoodValueResult, this path only checks HasValue and not HasGoodStatus. Data
        // with a value but an uncertain or bad status still produces a successful ValueResult.
        return new ValueResult(attributeDataResult.State, attributeData.Value);
    }


    // Properties

    /// <summary>
    /// Attribute data: the value of an attribute, together with status code and timestamps.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In case of an unsuccessful attribute data retrieval across the network, the property contains <b>null</b>.
    /// </para>
    /// <para>
    /// When a node identified by the attribute controller's <b>NodeDescriptor</b> property has not been found,
    /// the AttributeData's <see cref="BriviNex.EasyOpc.UA.OperationModel.UAAttributeData.StatusCode"/>
    /// property has <see cref="BriviNex.EasyOpc.UA.OperationModel.UACodeBits.BadNodeIdUnknown">UAStatusCode.BadNodeIdUnknown</see>
    /// as the value of the <see cref="UAStatusCode.CodeBits"/> property, as per the OPC-UA specification.
    /// </para>
    /// <para>
    /// When attribute with specified Id does not exist for the node, the AttributeData's
    /// <see cref="BriviNex.EasyOpc.UA.OperationModel.UAAttributeData.StatusCode"/>
    /// property has <see cref="BriviNex.EasyOpc.UA.OperationModel.UACodeBits.BadAttributeIdInvalid">UAStatusCode.BadAttributeIdInvalid</see>
    /// as the value of the <see cref="UAStatusCode.CodeBits"/> property, as per the OPC-UA specification.
    /// </para>
    /// </remarks>
    [DefaultValue(null)]
    [DisplayName("Attribute Data")]
    [Description("Attribute data: the value of an attribute, together with status code and timestamps.")]
    [PropertyBehavior(true)]
    [System.ComponentModel.DataAnnotations.Display(Order = 51, ShortName = "Attribute\nData", AutoGenerateField = true)]
    [ValidValues(typeof(UAAttributeData))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public UAAttributeData AttributeData
    {
        [ThrowsNothing]
        [Pure]
        get
        {
            return this._attributeData;
        }

        [Throws(typeof(ArgumentException))]
        set
        {
            // Every assignment goes through this hook, including those made by the constructors,
            // the copy constructor, deserialization and XML reading. A derived class can reject
            // values there by throwing ArgumentException.
            ValidateAttributeData(value);
            this._attributeData = value;
        }
    }


    /// <summary>
    /// Current status information concerning the overall attribute data,
    /// taking into consideration both <see cref="UAAttributeDataResult"/> and <see cref="AttributeData"/>.
    /// </summary>
    [DefaultValue(StatusInfo.Unknown)]
    [DisplayName("Status Info")]
    [Description("Status information.")]
    [XmlIgnore]
    [System.ComponentModel.DataAnnotations.Display(Order = 52, ShortName = "Status Info", AutoGenerateField = false)]
    [ColumnDisplay(RefinementRank = 1)]
    public StatusInfo StatusInfo
    {
        [ThrowsNothing]
        [Pure]
        get
        {
            // An exception takes precedence over any attribute data, so StatusInfo is Error
            // even if AttributeData was also set, which the three-argument constructor allows.
            // Otherwise the value comes straight from the status code of the attribute data.
            if (Exception != null)
                return StatusInfo.Error;
            if (AttributeData is null)
                return StatusInfo.Unknown;
            return AttributeData.StatusCode.StatusInfo;
        }
    }


    // Methods

    /// <summary>
    /// Creates a new object that is a deep copy of this instance.
    /// </summary>
    /// <returns>
    /// A new object that is a deep copy of this instance.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        return DeepClone();
    }


    /// <summary>
    /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        info.RequiresNotNull(nameof(info));

        base.GetObjectData(info, context);
        // The base data is added first and this key is added after it. The key has to stay equal
        // to the one read in the deserialization constructor.
        info.AddValue("AttributeData", AttributeData);
    }


    /// <summary>
    /// Returns a <see cref="Boolean"/> value indicating whether this instance is equal to a specified object.
    /// </summary>
    /// <param name="obj">An <see cref="Object"/> to compare to this instance.</param>
    /// <returns>true if <i>obj</i> is an instance of <see cref="UAAttributeDataResult"/> and equals the value of this instance; otherwise, false.</returns>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact type match is required, so a derived result never equals a base instance with
        // the same data. This keeps equality symmetric.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UAAttributeDataResult) obj);
    }


    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>Hash code for this instance.</returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // ReSharper disable NonReadonlyMemberInGetHashCode
        return base.GetHashCode()*397 ^ (_attributeData?.GetHashCode() ?? 0) ^ 0;
        // ReSharper restore NonReadonlyMemberInGetHashCode
    }


    /// <summary>
    /// <i>Converts</i> the instance to an instance of the <see cref="ValueResult"/> class.
    /// </summary>
    /// <param name="exceptionTransformingFunction">
    /// An exception transformer for postprocessing failure exception.
    /// Can be used to attach error descriptions from local OPC library used.
    /// </param>
    /// <returns>
    /// <see cref="ValueResult"/> result that has the same values.
    /// </returns>
    /// <remarks>
    /// Apart from <see cref="BriviNex.BaseLib.OperationModel.OperationResult.State"/> property, only those properties
    /// are considered in the <i>conversion</i>, that have obvious counterpart in the <see cref="ValueResult"/> class.
    /// </remarks>
    [NotNull, ThrowsNothing]
    public ValueResult ToGoodValueResult(
        [NotNull] Func<Exception, Exception> exceptionTransformingFunction)
    {
        exceptionTransformingFunction.RequiresNotNull(nameof(exceptionTransformingFunction));

        var exception = Exception;
        var attributeData = AttributeData;

        // A result with no exception but a status that is not good is turned into a failure here.
        // When an exception is already present it is passed on as it is and the transforming
        // function is not applied to it. The transformer only sees exceptions built from a status
        // code in this method.
        if (exception == null && ! attributeData.HasGoodStatus)
        {
            var uaStatusCode = attributeData.StatusCode;
            exception = new UAStatusCodeException($"Status is not good: {{{uaStatusCode}}}. {uaStatusCode.Description}",
                uaStatusCode);
            exception = exceptionTransformingFunction(exception);
        }

        // At this point either an exception exists or the status is good, so a success always
        // carries the raw attribute value. The State and the Diagnostics of this result are copied
        // onto the new value result in both cases.
        ValueResult result = (exception == null) ? new ValueResult(State, attributeData.Value) :
            new ValueResult(State, exception);

        // Transfer diagnostics
        result.Diagnostics = Diagnostics;

        return result;
    }


    /// <summary>
    /// <i>Converts</i> the instance to an instance of the <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{TValue}"/> class.
    /// </summary>
    /// <returns>
    /// <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{TValue}"/> result that has the same values.
    /// </returns>
    /// <remarks>
    /// In addition to the <see cref="ToGoodValueResult"/> method, this method makes sure the resulting value
    /// is compatible with the <typeparamref name="TValue"/> parameter through the <see cref="Convert.ChangeType(object,System.Type)"/> method.
    /// </remarks>
    [NotNull, ThrowsNothing]
    public ValueResult<TValue> ToGoodValueResult<TValue>(
        [NotNull] Func<Exception, Exception> exceptionTransformingFunction)
    {
        exceptionTransformingFunction.RequiresNotNull(nameof(exceptionTransformingFunction));

        var uaValueResult = ToGoodValueResult(exceptionTransformingFunction);
        // FromFailed carries the failure of the untyped result over into the typed result. A
        // failure is therefore never converted to TValue.
        if (! uaValueResult.Succeeded)
            return ValueResult.FromFailed<TValue>(uaValueResult);

        // Conversion errors are returned as a failure without going through the transforming
        // function. This differs from ToNotNullValueResult, which transforms its conversion
        // exception.
        Exception exception = UAInternalUtilities.TryConvertValueTo(uaValueResult.Value, typeof(TValue),
            out object convertedValue);
        if (exception != null)
            return ValueResult.Failure<TValue>(exception);

        return ValueResult.Success((TValue) convertedValue);
    }


    /// <summary>
    /// <i>Converts</i> the instance to an instance of the <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{TValue}"/> class.
    /// </summary>
    /// <param name="getOperationArgumentsFunction">
    /// A delegate to a method that returns <see cref="OperationArguments">operation arguments</see>
    /// of this operation.
    /// </param>
    /// <returns>
    /// <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{TValue}"/> result that has the same values.
    /// </returns>
    /// <remarks>
    /// In addition to the <see cref="ToGoodValueResult{TValue}(Func&lt;Exception, Exception>)"/> method, this method returns the value converted to
    /// the <typeparamref name="TValue"/> type, with errors reported as an exception when the resulting value is null.
    /// While the <see cref="ToGoodValueResult{TValue}(Func&lt;Exception, Exception>)"/> method only checks that the
    /// resulting value is compatible with the <typeparamref name="TValue"/> parameter through the
    /// <see cref="Convert.ChangeType(object,System.Type)"/> method.
    /// </remarks>
    [NotNull, ThrowsNothing]
    public ValueResult<TValue> ToNotNullValueResult<TValue>(
        [NotNull] Func<Exception, Exception> exceptionTransformingFunction,
        [NotNull] Func<OperationArguments> getOperationArgumentsFunction)
    {
        exceptionTransformingFunction.RequiresNotNull(nameof(exceptionTransformingFunction));
        getOperationArgumentsFunction.RequiresNotNull(nameof(getOperationArgumentsFunction));

        var uaValueResult = ToGoodValueResult(exceptionTransformingFunction);
        if (! uaValueResult.Succeeded)
            return ValueResult.FromFailed<TValue>(uaValueResult);

        // Unlike TryConvertValueTo, this call also treats a null value as an error. It gets the
        // operation name "Read" and the argument delegate so the message can identify the failing
        // read. The delegate is passed on rather than called here.
        Exception exception = UAInternalUtilities.TryConvertValueToNotNull(uaValueResult.Value, typeof(TValue),
            "Read", getOperationArgumentsFunction, out object convertedValue);
        if (exception != null)
        {
            // Here the conversion exception goes through the same transformer as status failures.
            // Callers see both kinds of error in the same form.
            return ValueResult.Failure<TValue>(exceptionTransformingFunction(exception));
        }

        return ValueResult.Success((TValue) convertedValue);
    }


    /// <summary>
    /// <i>Converts</i> the instance to an instance of the <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{TValue}"/> class.
    /// </summary>
    /// <returns>
    /// <see cref="BriviNex.BaseLib.OperationModel.Generic.ValueResult{TValue}"/> result that has the same values.
    /// </returns>
    /// <remarks>
    /// In addition to the <see cref="ToGoodValueResult{TValue}(Func&lt;Exception, Exception>)"/> method, this method returns the result
    /// as successful <b>null</b> value when the attribute was not found. This can be useful since a non-existent
    /// attribute may be considered a valid state in certain cases.
    /// </remarks>
    [NotNull, ThrowsNothing]
    public ValueResult<TValue> ToOptionalAttributeValueResult<TValue>(
        [NotNull] Func<Exception, Exception> exceptionTransformingFunction)
    {
        exceptionTransformingFunction.RequiresNotNull(nameof(exceptionTransformingFunction));

        // Only a successful result whose data carries BadAttributeIdInvalid becomes a successful
        // default(TValue). Every other bad code, including BadNodeIdUnknown, still fails through
        // ToGoodValueResult. Succeeded is tested first so that AttributeData is not read on a
        // result that holds an exception.
        if (Succeeded && AttributeData.HasBadStatus && AttributeData.StatusCode.CodeBits == UACodeBits.BadAttributeIdInvalid)
        {
            return ValueResult.Success(default(TValue));
        }
        return ToGoodValueResult<TValue>(exceptionTransformingFunction);
    }


    [NotNull]
    protected override OperationResultFormatter Formatter { [ThrowsNothing]get => AttributeDataResultFormatter; }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._UAAttributeDataResult.DisplayString { get => ToString(); }


    [ThrowsNothing]
    void ComTypes._UAAttributeDataResult.SetState(object state)
    {
        // The COM interface forwards to the inherited SetState so COM clients can change the state
        // object.
        SetState(state);
    }


    // This exposes the runtime type to COM through the base implementation.
    Type ComTypes._UAAttributeDataResult.GetType()
    {
        return base.GetType();
    }


    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UAAttributeDataResult other)
    {
        other.RequiresNotNull(nameof(other));
        // Both the base part and the attribute data must be equal. A null attribute data equals
        // only another null.
        return base.Equals(other)
               && Equals(_attributeData, other._attributeData);
    }


    // This is an empty extension point in this class. Any value, including null, is accepted here.
    [Throws(typeof(ArgumentException))]
    protected virtual void ValidateAttributeData([CanBeNull] UAAttributeData attributeData)
    {
    }


    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidOperationException)), Throws(typeof(XmlException)),
        Throws(typeof(ArgumentException))]
    protected override void ReadXmlElement([NotNull] XmlReader reader)
    {
        reader.RequiresNotNull(nameof(reader));

        // The base elements are read before AttributeData. This order has to match the order used
        // in WriteXmlElement.
        base.ReadXmlElement(reader);

        // The element is optional. When it is absent the property is set to null, and it still
        // passes through validation.
        AttributeData = reader.DeserializeIfPresent<UAAttributeData>("AttributeData", XmlNs);
    }


    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement([NotNull] XmlWriter writer)
    {
        writer.RequiresNotNull(nameof(writer));

        base.WriteXmlElement(writer);

        // A null AttributeData writes no element, which ReadXmlElement reads back as null.
        writer.SerializeIfNotNull("AttributeData", XmlNs, AttributeData);
    }


    // The namespace is taken from this instance, so reading and writing use the same value.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs { [ThrowsNothing]get => ObjectUtilities.DataContractStaticNamespace(this); }


    [NotNull]
    [ThrowsNothing]
    private UAAttributeDataResult DeepClone()
    {
        // Cloning goes through the copy constructor, so the clone does not share the attribute
        // data.
        return new UAAttributeDataResult(this);
    }
}
}
