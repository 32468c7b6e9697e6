namespace BriviNex.EasyOpc.UA
{
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Utilities.Internal;
using BriviNex.EasyOpc.UA.Utilities;
using BriviNex.EasyOpc.UA.ValueDomains;
using BriviNex.EasyOpc.UA.AddressSpace;


#region Utilities
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public static class UAUtilities
{
    /// <summary>
    ///  Namespace index that identifies the built-in OPC UA address space.
    /// </summary>
    public const int OpcUANamespaceIndex = 0;

    /// <summary>
    ///  The largest valid node ID namespace index (the index must fit in an unsigned 16-bit value).
    /// </summary>
    public const int MaximumNamespaceIndex = ushort.MaxValue;

    /// <summary>
    ///  URI string identifying the built-in OPC UA namespace.
    /// </summary>
    [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
    public const string OpcUANamespaceUriString = "http://opcfoundation.org/UA/";

    /// <summary>
    ///  Base URI string for OPC UA security policies.
    /// </summary>
    public const string OpcUASecurityPolicyBaseUriString = "http://opcfoundation.org/UA/SecurityPolicy#";

    /// <summary>
    ///  Base URI string for OPC UA transport profiles.
    /// </summary>
    public const string OpcUATransportProfileBaseUriString = "http://opcfoundation.org/UA-Profile/Transport/";

    /// <summary>
    /// Runs once before any member of the class is used, so the default ports are registered before
    /// any URI with these schemes is parsed through the helpers.
    /// </summary>
    [ThrowsNothing]
    static UAUtilities()
    {
        // Registers the default port of the OPC UA nosecurityhttp protocol
        UriUtilities.RegisterDefaultPort("nosecurityhttp", 80);
        // Registers the default port of the OPC UA opc.tcp protocol
        UriUtilities.RegisterDefaultPort("opc.tcp", 4840);
    }

    /// <summary>
    ///  Gets the named values with the standard node ID names.
    /// </summary>
    /// <value>
    ///  The named values with the standard node ID names.
    /// </value>
    [NotNull]
    public static INamedValues StandardNodeIdNamedValues
    {
        // The underlying value is created on first access and shared by every later caller.
        [ThrowsNothing]
        get => UAInternalUtilities.InitializeStandardNodeIdNamedValues.Value;
    }

    /// <summary>
    ///  Gets the named values with the standard qualified names.
    /// </summary>
    /// <value>
    ///  The named values with the standard qualified names.
    /// </value>
    [NotNull]
    public static INamedValues StandardQualifiedNameNamedValues
    {
        // The underlying value is created on first access and shared by every later caller.
        [ThrowsNothing]
        get => UAInternalUtilities.InitializeStandardQualifiedNameNamedValues.Value;
    }

    /// <summary>
    ///  Converts the array rank into the corresponding value rank.
    /// </summary>
    /// <param name="arrayRank">
    ///  The array rank to convert.
    /// </param>
    /// <returns>
    ///  The value rank corresponding to the parameter.
    /// </returns>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [return: ValueLimits(-1, int.MaxValue)]
    public static int ArrayRankToValueRank([ValueLimits(0, int.MaxValue)] int arrayRank)
    {
        // Validate parameter
        Always.Requires<ArgumentOutOfRangeException>(arrayRank >= 0, "arrayRank");

        // An array rank of 0 is a scalar, which the value rank scale writes as -1. Positive array
        // ranks keep their number, so 2 maps to 2.
        if (arrayRank == 0)
            return -1;

        // Value rank 0 is never produced here; it is reached only from the special cases of the
        // value rank scale.
        return arrayRank;
    }

    /// <summary>
    ///  Finds a standard name for the specified node ID.
    /// </summary>
    /// <param name="nodeId">
    ///  Node ID to find the name of.
    /// </param>
    /// <param name="standardName">
    ///  Contains the standard name for the node ID, if found; <see langword="null" /> otherwise.
    /// </param>
    /// <returns>
    ///  <para><c>true</c> when a standard name was found.</para>
    ///  <para><c>false</c> when a standard name was not found.</para>
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool FindStandardName([NotNull] UANodeId? nodeId, [CanBeNull] out string? standardName)
    {
        // Validate parameter
        Always.RequiresNotNull(nodeId, "nodeId");

        // Delegate further
        return StandardNodeIdNamedValues.FindName(nodeId, out standardName);
    }

    /// <summary>
    ///  Finds a standard name for the specified qualified name.
    /// </summary>
    /// <param name="qualifiedName">
    ///  Qualified name to find the name of.
    /// </param>
    /// <param name="standardName">
    ///  Contains the standard name for the qualified name, if found; <see langword="null" /> otherwise.
    /// </param>
    /// <returns>
    ///  <para><c>true</c> when a standard name was found.</para>
    ///  <para><c>false</c> when a standard name was not found.</para>
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool FindStandardName([NotNull] UAQualifiedName? qualifiedName, [CanBeNull] out string? standardName)
    {
        // Validate parameter
        Always.RequiresNotNull(qualifiedName, "qualifiedName");

        // Delegate further
        return StandardQualifiedNameNamedValues.FindName(qualifiedName, out standardName);
    }

    /// <summary>
    ///  Tries to find the standard node ID having the specified name.
    /// </summary>
    /// <param name="name">
    ///  Standard name of the node ID.
    /// </param>
    /// <param name="standardNodeId">
    ///  Contains the standard node ID if found; <see langword="null" /> otherwise.
    /// </param>
    /// <returns>
    ///  <para><c>true</c> when the standard node ID having a given name has been found.</para>
    ///  <para><c>false</c> when the standard node ID having a given name has not been found.</para>
    /// </returns>
    /// <remarks>
    ///  <para>Node ID names are case-sensitive.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static bool FindStandardNodeId([NotNull] string? name, [CanBeNull] out UANodeId? standardNodeId)
    {
        // Validate parameter
        Always.RequiresNotNull(name, "name");

        // Delegate further
        return StandardNodeIdNamedValues.FindValue(name, out standardNodeId);
    }

    /// <summary>
    ///  Tries to find the standard qualified name having the specified name.
    /// </summary>
    /// <param name="name">
    ///  Standard name of the qualified name.
    /// </param>
    /// <param name="standardQualifiedName">
    ///  Contains the standard qualified name if found; <see langword="null" /> otherwise.
    /// </param>
    /// <returns>
    ///  <para><c>true</c> when the standard qualified name having a given name has been found.</para>
    ///  <para><c>false</c> when the standard qualified name having a given name has not been found.</para>
    /// </returns>
    /// <remarks>
    ///  <para>Qualified name names are case-sensitive.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static bool FindStandardQualifiedName([NotNull] string? name, [CanBeNull] out UAQualifiedName? standardQualifiedName)
    {
        // Validate parameter
        Always.RequiresNotNull(name, "name");

        // Delegate further
        return StandardQualifiedNameNamedValues.FindValue(name, out standardQualifiedName);
    }

    /// <summary>
    ///  Returns the names of all standard data encodings.
    /// </summary>
    /// <returns>
    ///  An enumerable collection of all standard data encoding names.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public static IEnumerable<string> GetStandardDataEncodingNames()
    {
        // The named values hold strings, so the cast only narrows the element type; a non-string
        // value would throw when the sequence is enumerated.
        return UAInternalUtilities.StandardDataEncodingNamedValues.GetValues().Cast<string>();
    }

    /// <summary>
    ///  Returns the names of all standard node IDs.
    /// </summary>
    /// <returns>
    ///  An enumerable collection of all standard node ID names.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public static IEnumerable<string> GetStandardNodeIdNames()
    {
        return StandardNodeIdNamedValues.GetNames();
    }

    /// <summary>
    ///  Returns the names of all standard protocols.
    /// </summary>
    /// <returns>
    ///  An enumerable collection of all standard protocol names.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public static IEnumerable<string> GetStandardProtocolNames()
    {
        return UAInternalUtilities.StandardProtocolNamedValues.GetValues().Cast<string>();
    }

    /// <summary>
    ///  Returns the names of all standard qualified names.
    /// </summary>
    /// <returns>
    ///  An enumerable collection of all standard qualified names.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public static IEnumerable<string> GetStandardQualifiedNameNames()
    {
        return StandardQualifiedNameNamedValues.GetNames();
    }

    /// <summary>
    ///  Returns the display names of all standard security policies.
    /// </summary>
    /// <returns>
    ///  An enumerable collection of the display names of all standard security policies.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public static IEnumerable<string> GetStandardSecurityPolicyDisplayNames()
    {
        // Each policy name is read reflectively as a static property or field of the URI strings
        // type, so each name must exist there as a string member. The query is lazy, so a lookup
        // failure appears when the caller enumerates the sequence, not at this call.
        return
            UAInternalUtilities.StandardSecurityPolicyUriStringNamedValues.GetNames()
            .Select(name => typeof(Engine.UASecurityPolicyUriStrings).GetPropertyOrFieldValue(null, name))
            .Cast<string>()
            .Select(Engine.UASecurityPolicyUtilities.UriStringToDisplayName);
    }

    /// <summary>
    ///  Returns the URI strings of all standard security policies.
    /// </summary>
    /// <returns>
    ///  An enumerable collection of the URI strings of all standard security policies.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public static IEnumerable<string> GetStandardSecurityPolicyUriStrings()
    {
        return UAInternalUtilities.StandardSecurityPolicyUriStringNamedValues.GetValues().Cast<string>();
    }

    /// <summary>
    ///  Returns the display names of all standard transport profiles.
    /// </summary>
    /// <returns>
    ///  An enumerable collection of the display names of all standard transport profiles.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public static IEnumerable<string> GetStandardTransportProfileDisplayNames()
    {
        // Each profile name is read reflectively as a static property or field of the URI strings
        // type. The query is lazy, so failures appear when the caller enumerates the sequence.
        return
            UAInternalUtilities.StandardTransportProfileUriStringNamedValues.GetNames()
            .Select(name => typeof(Engine.UATransportProfileUriStrings).GetPropertyOrFieldValue(null, name))
            .Cast<string>()
            .Select(Engine.UATransportProfileUriStrings.UriToDisplayName);
    }

    /// <summary>
    ///  Returns the URI strings of all standard transport profiles.
    /// </summary>
    /// <returns>
    ///  An enumerable collection of the URI strings of all standard transport profiles.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public static IEnumerable<string> GetStandardTransportProfileUriStrings()
    {
        return UAInternalUtilities.StandardTransportProfileUriStringNamedValues.GetValues().Cast<string>();
    }

    /// <summary>
    ///  Indicates whether the specified value is a valid deadband value.
    /// </summary>
    /// <param name="deadbandValue">
    ///  Deadband value to be tested for validity.
    /// </param>
    /// <returns>
    ///  <para><see langword="true"/> when the specified value is a valid deadband value.</para>
    ///  <para><see langword="false"/> when the specified value is not a valid deadband value.</para>
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidDeadbandValue(double deadbandValue)
    {
        // NaN fails the >= 0 comparison, so NaN, negatives and positive infinity are all rejected;
        // zero is valid.
        return !DoubleUtilities.SafeIsPositiveInfinity(deadbandValue) && deadbandValue >= 0d;
    }

    /// <summary>
    ///  Indicates whether the specified value is a valid maximum age.
    /// </summary>
    /// <param name="maximumAge">
    ///  Maximum age to be tested for validity.
    /// </param>
    /// <returns>
    ///  <para><see langword="true"/> when the specified value is a valid maximum age.</para>
    ///  <para><see langword="false"/> when the specified value is not a valid maximum age.</para>
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidMaximumAge(double maximumAge)
    {
        // NaN is checked explicitly and the upper bound is int.MaxValue, so the age can later be
        // held as an int. Example: 0 and 2147483647 pass, -0.5 and 3e9 fail.
        return !double.IsNaN(maximumAge) && 0d <= maximumAge && maximumAge <= int.MaxValue;
    }

    /// <summary>
    ///  Indicates whether the specified value is a valid node ID namespace index.
    /// </summary>
    /// <param name="namespaceIndex">
    ///  Namespace index to be tested for validity.
    /// </param>
    /// <returns>
    ///  <para><see langword="true"/> when the specified value is a valid node ID namespace index.</para>
    ///  <para><see langword="false"/> when the specified value is not a valid node ID namespace index.</para>
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidNamespaceIndex(int namespaceIndex)
    {
        // The upper bound is ushort.MaxValue (65535) because the index must fit in an unsigned
        // 16-bit value.
        return namespaceIndex >= 0 && namespaceIndex <= ushort.MaxValue;
    }

    /// <summary>
    ///  Indicates whether the specified value is a valid item sampling interval.
    /// </summary>
    /// <param name="samplingInterval">
    ///  Sampling interval to be tested for validity.
    /// </param>
    /// <returns>
    ///  <para><see langword="true"/> when the specified value is a valid item sampling interval.</para>
    ///  <para><see langword="false"/> when the specified value is not a valid item sampling interval.</para>
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidSamplingInterval(int samplingInterval)
    {
        // -1 is allowed as a special interval value, while anything below it is rejected; 0 is
        // valid.
        return samplingInterval >= -1;
    }

    /// <summary>
    ///  Indicates whether the specified value is a valid subscription publishing interval.
    /// </summary>
    /// <param name="publishingInterval">
    ///  Publishing interval to be tested for validity.
    /// </param>
    /// <returns>
    ///  <para><see langword="true"/> when the specified value is a valid subscription publishing interval.</para>
    ///  <para><see langword="false"/> when the specified value is not a valid subscription publishing interval.</para>
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidPublishingInterval(int publishingInterval)
    {
        // Zero is accepted; only negative intervals fail.
        return publishingInterval >= 0;
    }

    /// <summary>
    ///  Indicates whether the specified value is a valid queue size.
    /// </summary>
    /// <param name="queueSize">
    ///  Queue size to be tested for validity.
    /// </param>
    /// <returns>
    ///  <para><see langword="true"/> when the specified value is a valid queue size.</para>
    ///  <para><see langword="false"/> when the specified value is not a valid queue size.</para>
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidQueueSize(int queueSize)
    {
        // A queue size of zero is accepted; only negative sizes fail.
        return queueSize >= 0;
    }

    /// <summary>
    ///  Indicates whether the specified time is a valid UA time.
    /// </summary>
    /// <param name="time">
    ///  Time to be tested for validity.
    /// </param>
    /// <returns>
    ///  <see langword="true"/> when the specified time is a valid UA time; <see langword="false"/> otherwise.
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidTime(DateTime time)
    {
        // Optimized for speed
        return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Utc);
    }

    /// <summary>
    ///  Indicates whether the specified time is a valid local, non-UA time.
    /// </summary>
    /// <param name="time">
    ///  Time to be tested for validity.
    /// </param>
    /// <returns>
    ///  <see langword="true"/> when the specified time is a valid local, non-UA time; <see langword="false"/> otherwise.
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidTimeLocal(DateTime time)
    {
        // Optimized for speed
        return (time == DateTime.MinValue) || (time == DateTime.MaxValue) || (time.Kind == DateTimeKind.Local);
    }

    /// <summary>
    ///  Indicates whether the specified time is a valid, maybe non-UA time.
    /// </summary>
    /// <param name="time">
    ///  Time to be tested for validity.
    /// </param>
    /// <returns>
    ///  <see langword="true"/> when the specified time is a valid, maybe non-UA time; <see langword="false"/> otherwise.
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidTimeWeak(DateTime time)
    {
        // Optimized for speed
        return (time.Kind == DateTimeKind.Unspecified) || (time.Kind == DateTimeKind.Utc);
    }

    /// <summary>
    ///  Indicates whether the specified time is a valid, maybe non-UA local time.
    /// </summary>
    /// <param name="time">
    ///  Time to be tested for validity.
    /// </param>
    /// <returns>
    ///  <see langword="true"/> when the specified time is a valid, maybe non-UA local time; <see langword="false"/> otherwise.
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidTimeWeakLocal(DateTime time)
    {
        // Optimized for speed
        return (time.Kind == DateTimeKind.Unspecified) || (time.Kind == DateTimeKind.Local);
    }

    /// <summary>
    ///  Indicates whether the specified value is a valid node ID value rank.
    /// </summary>
    /// <param name="valueRank">
    ///  Value rank to be tested for validity.
    /// </param>
    /// <returns>
    ///  <para><see langword="true"/> when the specified value is a valid node ID value rank.</para>
    ///  <para><see langword="false"/> when the specified value is not a valid node ID value rank.</para>
    /// </returns>
    [MustUseReturnValue, Pure]
    [ThrowsNothing]
    public static bool IsValidValueRank(int valueRank)
    {
        // Valid ranks are exactly -3, -2, -1, 0 and every positive rank, so the whole test is
        // equivalent to valueRank >= -3.
        return
            valueRank == -3 || valueRank == -2 ||
            valueRank == -1 || valueRank == 0 ||
            valueRank == 1 || valueRank > 1;
    }

    /// <summary>
    /// Throws instead of returning the exception from TryRetrieveMethodOutput; every failure,
    /// including an index past the outputs, becomes a UAException.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OperationModel.UAException))]
    public static object? RetrieveMethodOutput(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex,
        [NotNull] Type argumentType,
        bool canBeNull)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        Always.RequiresNotNull(argumentType, "argumentType");
        // Delegate further
        var exception = TryRetrieveMethodOutput(methodNodeId, outputArray, argumentIndex, argumentType, canBeNull, out var result);
        // All three failures (missing output, disallowed null, failed conversion) are wrapped in
        // the same exception type.
        if (exception != null)
            throw OperationModel.UAException.Create(exception);
        return result;
    }

    /// <summary>
    /// Null outputs are allowed here; for a non-nullable value type, a null output makes the cast
    /// below throw NullReferenceException.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OperationModel.UAException))]
    public static TArgument RetrieveMethodOutput<TArgument>(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        // Delegate further
        return (TArgument)RetrieveMethodOutput(methodNodeId, outputArray, argumentIndex, typeof(TArgument), true);
    }

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OperationModel.UAException))]
    public static TArgument RetrieveMethodOutput<TArgument>(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex,
        bool canBeNull)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        // Delegate further
        return (TArgument)RetrieveMethodOutput(methodNodeId, outputArray, argumentIndex, typeof(TArgument), canBeNull);
    }

    /// <summary>
    /// The null-forgiving result holds only when canBeNull is false; with true, a null output is
    /// still returned as null.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OperationModel.UAException))]
    public static object RetrieveMethodOutputNonNull(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex,
        [NotNull] Type argumentType,
        bool canBeNull)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        Always.RequiresNotNull(argumentType, "argumentType");
        // Delegate further
        return RetrieveMethodOutput(methodNodeId, outputArray, argumentIndex, argumentType, canBeNull)!;
    }

    /// <summary>
    /// Passing false rejects a null output as a UAException before the cast, so the cast never sees
    /// null.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OperationModel.UAException))]
    public static TArgument RetrieveMethodOutputNonNull<TArgument>(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        // Delegate further
        return (TArgument)RetrieveMethodOutput(methodNodeId, outputArray, argumentIndex, typeof(TArgument), false)!;
    }

    /// <summary>
    /// A failed result is passed through as a failed typed result instead of throwing; only success
    /// values go on to conversion.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult<TValue> RetrieveResultNonNull<TValue>(
        [NotNull] ValueResult valueResult, [NotNull] string operationName, [NotNull] Func<OperationArguments> getOperationArgumentsFunction)
    {
        // Validate parameters
        Always.RequiresNotNull(valueResult, "valueResult");
        Always.RequiresNotNull(operationName, "operationName");
        Always.RequiresNotNull(getOperationArgumentsFunction, "getOperationArgumentsFunction");
        // Delegate further
        if (!valueResult.Succeeded)
            return ValueResult.FromFailed<TValue>(valueResult);
        return UAInternalUtilities.ConvertToNonNull<TValue>(valueResult.Value, operationName, getOperationArgumentsFunction);
    }

    /// <summary>
    /// Throws on failure and relies on a failed result carrying a non-null Exception.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.UAException))]
    public static TValue? RetrieveResultValue<TValue>(
        [NotNull] ValueResult valueResult)
    {
        // Validate parameters
        Always.RequiresNotNull(valueResult, "valueResult");
        // Delegate further
        if (!valueResult.Succeeded)
            throw OperationModel.UAException.Create(valueResult.Exception!);
        return UAInternalUtilities.ConvertValueTo<TValue>(valueResult.Value);
    }

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.UAException))]
    public static TValue RetrieveResultValueNonNull<TValue>(
        [NotNull] ValueResult valueResult, [NotNull] string operationName, [NotNull] Func<OperationArguments> getOperationArgumentsFunction)
    {
        // Validate parameters
        Always.RequiresNotNull(valueResult, "valueResult");
        Always.RequiresNotNull(operationName, "operationName");
        Always.RequiresNotNull(getOperationArgumentsFunction, "getOperationArgumentsFunction");
        // Delegate further
        if (!valueResult.Succeeded)
            throw OperationModel.UAException.Create(valueResult.Exception!);
        return UAInternalUtilities.ConvertValueToNonNull<TValue>(valueResult.Value, operationName, getOperationArgumentsFunction);
    }

    /// <summary>
    /// A nonexistent-node failure gives the default value; any other failure still throws through
    /// RetrieveResultValue.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.UAException))]
    public static TValue? RetrieveResultValueWithDefault<TValue>(
        [NotNull] ValueResult valueResult, [CanBeNull] TValue? defaultValue)
    {
        // Validate parameters
        Always.RequiresNotNull(valueResult, "valueResult");
        // Delegate further
        var exception = valueResult.Exception;
        // The default is used only for nonexistent nodes, so other errors are never hidden.
        if ((exception != null) && UAInternalUtilities.IndicatesNonexistentNode(exception))
            return defaultValue;

        // Exception parameters validated in RetrieveResultValue method, value parameter defaultValue may be null.
        return RetrieveResultValue<TValue>(valueResult);
    }

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OperationModel.UAException))]
    public static TValue RetrieveResultValueWithDefaultNonNull<TValue>(
        [NotNull] ValueResult valueResult, [NotNull] TValue defaultValue, [NotNull] string operationName, [NotNull] Func<OperationArguments> getOperationArgumentsFunction)
    {
        // Validate parameters
        Always.RequiresNotNull(valueResult, "valueResult");
        Always.RequiresNotNull(defaultValue, "defaultValue");
        Always.RequiresNotNull(operationName, "operationName");
        Always.RequiresNotNull(getOperationArgumentsFunction, "getOperationArgumentsFunction");
        // Delegate further
        var exception = valueResult.Exception;
        if ((exception != null) && UAInternalUtilities.IndicatesNonexistentNode(exception))
            return defaultValue;

        return RetrieveResultValueNonNull<TValue>(valueResult, operationName, getOperationArgumentsFunction);
    }

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult<TValue> RetrieveResultWithDefaultNonNull<TValue>(
        [NotNull] ValueResult valueResult, [CanBeNull] TValue defaultValue, [NotNull] string operationName, [NotNull] Func<OperationArguments> getOperationArgumentsFunction)
    {
        // Validate parameters
        Always.RequiresNotNull(valueResult, "valueResult");
        Always.RequiresNotNull(operationName, "operationName");
        Always.RequiresNotNull(getOperationArgumentsFunction, "getOperationArgumentsFunction");
        // Delegate further
        var exception = valueResult.Exception;
        // A nonexistent node becomes a successful result holding the default, which may be null
        // despite the method name.
        if ((exception != null) && UAInternalUtilities.IndicatesNonexistentNode(exception))
            return ValueResult.Success<TValue>(defaultValue)!;

        return RetrieveResultNonNull<TValue>(valueResult, operationName, getOperationArgumentsFunction);
    }

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static Exception? TryRetrieveMethodOutput(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex,
        [NotNull] Type argumentType,
        bool canBeNull,
        [CanBeNull] out object? result)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        Always.RequiresNotNull(argumentType, "argumentType");

        // Set first so that result is null on every early return.
        result = null;

        int outputCount = outputArray.Length;
        // Indexes past the end are reported as a returned exception instead of an
        // IndexOutOfRangeException, so callers of the Try methods never get an exception for a
        // short output array.
        if (argumentIndex >= outputCount)
        {
            return new UAMethodOutputException(
                methodNodeId,
                argumentIndex,
                $"Output argument #{argumentIndex} of OPC UA method node ID \"{methodNodeId}\" cannot be retrieved, " +
                $"because the method returned only {outputCount} outputs.").SetErrorId("BriviNex.{EE7697FE}");
        }

        var value = outputArray[argumentIndex];

        // The null check runs before conversion so a disallowed null is reported with its own
        // error id instead of as a conversion failure.
        if ((value == null) && (!canBeNull))
        {
            return new UAMethodOutputException(
                methodNodeId,
                argumentIndex,
                $"Output argument #{argumentIndex} of OPC UA method node ID \"{methodNodeId}\" must not be null.").SetErrorId("BriviNex.{0F223E84}");
        }

        // A null value allowed by canBeNull is still passed to the conversion, which decides what
        // null becomes for the target type.
        var exception = ObjectUtilities.TryChangeType(value, argumentType, out result);

        if (exception != null)
        {
            return new UAMethodOutputException(
                methodNodeId,
                argumentIndex,
                $"Output argument #{argumentIndex} of OPC UA method node ID \"{methodNodeId}\" cannot be converted to type \"{argumentType}\".",
                exception).SetErrorId("BriviNex.{21F992C5}");
        }

        // Null here means success and result holds the converted value; on every failure path
        // result stays null.
        return null;
    }

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static Exception? TryRetrieveMethodOutput<TArgument>(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex,
        [CanBeNull] out TArgument? result)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        result = default;
        // Delegate further
        var exception = TryRetrieveMethodOutput(methodNodeId, outputArray, argumentIndex, typeof(TArgument), true, out var resultObject);
        if (exception != null)
            return exception;
        // The cast cannot fail, because the conversion already produced the target type or null.
        result = (TArgument?)resultObject;
        return null;
    }

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static Exception? TryRetrieveMethodOutput<TArgument>(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex,
        bool canBeNull,
        [CanBeNull] out TArgument? result)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        result = default;
        // Delegate further
        var exception = TryRetrieveMethodOutput(methodNodeId, outputArray, argumentIndex, typeof(TArgument),
            canBeNull, out var resultObject);
        if (exception != null)
            return exception;
        result = (TArgument?)resultObject;
        return null;
    }

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static Exception? TryRetrieveMethodOutputNonNull(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex,
        [NotNull] Type argumentType,
        bool canBeNull,
        [CanBeNull] out object? result)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        Always.RequiresNotNull(argumentType, "argumentType");
        result = null;

        var exception = TryRetrieveMethodOutput(methodNodeId, outputArray, argumentIndex, argumentType, canBeNull, out var resultNullable);
        if (exception != null)
            return exception;
        result = resultNullable;
        return null;
    }

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static Exception? TryRetrieveMethodOutputNonNull<TArgument>(
        [NotNull] UANodeId methodNodeId,
        [NotNull, ItemCanBeNull] object?[] outputArray,
        [ValueLimits(0, int.MaxValue)] int argumentIndex,
        [CanBeNull] out TArgument result)
    {
        // Validate parameters
        Always.RequiresNotNull(outputArray, "outputArray");
        Always.RequiresNotNull(methodNodeId, "methodNodeId");
        Always.Requires<ArgumentOutOfRangeException>(argumentIndex >= 0, "argumentIndex");
        result = default!;
        // Delegate further
        var exception = TryRetrieveMethodOutput(methodNodeId, outputArray, argumentIndex, typeof(TArgument), false, out var resultObject);
        if (exception != null)
            return exception;
        // Non-null is guaranteed here because canBeNull was false and a null output returned an
        // exception above.
        result = (TArgument)resultObject!;
        return null;
    }

    /// <summary>
    /// Rejects NaN and values above int.MaxValue, not just negatives, because it uses
    /// IsValidMaximumAge.
    /// </summary>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [AssertionMethod]
    public static void ValidateMaximumAge([ValueLimits(0d, double.MaxValue)] double maximumAge, [NotNull, InvokerParameterName] string paramName)
    {
        Always.Requires<ArgumentOutOfRangeException>(IsValidMaximumAge(maximumAge: maximumAge), paramName);
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    [AssertionMethod]
    public static void ValidateQueueSize([ValueLimits(0, int.MaxValue)] int queueSize, [NotNull, InvokerParameterName] string paramName)
    {
        Always.Requires<ArgumentOutOfRangeException>(IsValidQueueSize(queueSize: queueSize), paramName);
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    [AssertionMethod]
    public static void ValidateSamplingInterval([ValueLimits(-1, int.MaxValue)] int samplingInterval, [NotNull, InvokerParameterName] string paramName)
    {
        Always.Requires<ArgumentOutOfRangeException>(IsValidSamplingInterval(samplingInterval: samplingInterval), paramName);
    }

    /// <summary>
    /// Throws ArgumentException, not ArgumentOutOfRangeException, when the kind is not UTC.
    /// DateTime.MinValue and MaxValue pass whatever their kind.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [AssertionMethod]
    public static void ValidateTime(DateTime time, [NotNull, InvokerParameterName] string paramName)
    {
        // Delegate to a common method
        Always.Requires(IsValidTime(time), paramName);
    }

    [Throws(typeof(ArgumentException))]
    [AssertionMethod]
    public static void ValidateTimeLocal(DateTime time, [NotNull, InvokerParameterName] string paramName)
    {
        // Delegate to a common method
        Always.Requires(IsValidTimeLocal(time), paramName);
    }

    /// <summary>
    /// Weak validation takes Unspecified or UTC kinds with no MinValue or MaxValue exception, so a
    /// Local MinValue fails here but passes ValidateTime.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [AssertionMethod]
    public static void ValidateTimeWeak(DateTime time, [NotNull, InvokerParameterName] string paramName)
    {
        // Delegate to a common method
        Always.Requires(IsValidTimeWeak(time), paramName);
    }

    [Throws(typeof(ArgumentException))]
    [AssertionMethod]
    public static void ValidateTimeWeakLocal(DateTime time, [NotNull, InvokerParameterName] string paramName)
    {
        // Delegate to a common method
        Always.Requires(IsValidTimeWeakLocal(time), paramName);
    }

    /// <summary>
    ///  Returns the textual form of the value rank.
    /// </summary>
    /// <param name="valueRank">
    ///  Value rank to be converted to the textual form.
    /// </param>
    /// <returns>
    ///  The textual form of the value rank.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public static string ValueRankToString(int valueRank)
    {
        // Special ranks map to short symbols: -3 to "0/1", -2 to "*", -1 to "0" and 0 to "1+".
        // Positive ranks are written as their invariant-culture number, so output does not depend
        // on the current culture.
        switch (valueRank)
        {
            case -3:
                return "0/1";
            case -2:
                return "*";
            case -1:
                return "0";
            case 0:
                return "1+";
        }

        // Any rank below -3 is not a valid rank and is shown as "?" rather than as a negative
        // number.
        if (valueRank < 1)
            return "?";
        return valueRank.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    ///  Returns the textual form of a set of value specification parameters.
    /// </summary>
    /// <param name="builtInType">
    ///  <see cref="UABuiltInType"/> to be converted to the textual form.
    /// </param>
    /// <param name="valueRank">
    ///  Value rank to be converted to the textual form.
    /// </param>
    /// <param name="arrayDimensions">
    ///  Array dimensions to be converted to the textual form.
    /// </param>
    /// <returns>
    ///  The textual form of the value specifications.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static string ValueSpecsToString(UABuiltInType builtInType, int valueRank, [NotNull] int[] arrayDimensions)
    {
        // Validate parameters
        Always.RequiresNotNull(arrayDimensions, "arrayDimensions");

        // The rank suffix is added only when it says something the dimensions do not: scalar (-1)
        // adds none, and a rank of 1 or more with listed dimensions adds none. Example: Double,
        // rank 2, no dimensions gives "Double" plus the dimension text plus "{2}"; with dimensions
        // it gives only the type and dimension text.
        var result = $"{builtInType}{UAInternalUtilities.ArrayDimensionsToString(arrayDimensions)}";

        if (valueRank != -1)
        {
            // Special ranks below 1 (-3, -2, 0) always get the suffix, even when dimensions are
            // listed, because the dimensions alone cannot express them.
            if ((arrayDimensions.Length == 0) || (valueRank < 1))
                result += "{" + ValueRankToString(valueRank) + "}";
        }

        return result;
    }
}
#endregion

} // namespace BriviNex.EasyOpc.UA
