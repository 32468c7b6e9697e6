/*
 * Turns attribute read results into typed values and runs discovery requests for the OPC UA client
 * engine. The Obtain methods form a chain. ObtainValue checks the read exception and then the
 * status code. ObtainNonNullValue rejects a null value. Each typed getter then checks the runtime
 * type. Every step returns an exception instead of throwing, and leaves its out value at its
 * default when it fails. Each discovery method calls ExternalConnect and then takes the Serialize
 * lock. Inside the lock it returns a stored EngineException if one is set; otherwise it hands the
 * work to a new UAHostSession or UADiscovery. The service-exception factories rely on
 * IsGoodServiceResult, which runs the SDK check through PerformSdkAction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

// ReSharper disable MemberHidesStaticFromOuterClass

/// <summary>
/// OPC UA client engine.
/// </summary>
/// <remarks>
/// <para>
/// This class represents the Unified Architecture (OPC UA) client engine component.
/// </para>
/// </remarks>
internal class UAClientEngine : UAClientEngineBase
{
    #region Public constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UAClientEngine"/> class.
    /// </summary>
    public UAClientEngine([NotNull] IServiceProvider serviceProvider)
        : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
    }

    public UAClientEngine()
        : this(NullServiceProvider.Instance)
    {
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Accepts only a value whose runtime type is string[]; the elements themselves may be null,
    /// while a null array is already rejected by ObtainNonNullValue.
    /// </summary>
    [CanBeNull]
    internal static Exception ObtainArrayOfString(
        [NotNull] UAAttributeDataResult attributeDataResult, [CanBeNull] [ItemCanBeNull] out string[] arrayOfStringValue)
    {
        // Reset first so that every early return leaves the out value null.
        arrayOfStringValue = null;
        Exception exception = ObtainNonNullValue(attributeDataResult, out var value);
        if (exception is not null)
            return exception;
        // Type pattern only, with no conversion, so an object[] holding strings is rejected with
        // an engine exception that carries the actual type.
        if (value is not string[] result)
            return UAEngineException.Create(4609, null, value.GetType());
        arrayOfStringValue = result;
        return null;
    }

    [CanBeNull]
    internal static Exception ObtainDateTime([NotNull] UAAttributeDataResult attributeDataResult, out DateTime dateTimeValue)
    {
        dateTimeValue = default;
        Exception exception = ObtainNonNullValue(attributeDataResult, out var value);
        if (exception is not null)
            return exception;
        DateTime result;
        // A boxed DateTime is required exactly; a string holding a date is not parsed but
        // rejected.
        if (value is DateTime dateTime)
            result = dateTime;
        else
            return UAEngineException.Create(4607, null, value.GetType());
        dateTimeValue = result;
        return null;
    }

    [CanBeNull]
    internal static Exception ObtainDouble([NotNull] UAAttributeDataResult attributeDataResult, out double doubleValue)
    {
        doubleValue = default;
        Exception exception = ObtainNonNullValue(attributeDataResult, out var value);
        if (exception is not null)
            return exception;
        double result;
        // Unboxing patterns do not widen numbers, e.g. a boxed int 5 fails "is double" and returns
        // the engine exception carrying typeof(int) instead of 5.0.
        if (value is double @double)
            result = @double;
        else
            return UAEngineException.Create(4603, null, value.GetType());
        doubleValue = result;
        return null;
    }

    [CanBeNull]
    internal static Exception ObtainInt32([NotNull] UAAttributeDataResult attributeDataResult, out int int32Value)
    {
        int32Value = default;
        Exception exception = ObtainNonNullValue(attributeDataResult, out var value);
        if (exception is not null)
            return exception;
        int result;
        // A boxed short, uint or long is rejected even when its value would fit in an int.
        if (value is int int32)
            result = int32;
        else
            return UAEngineException.Create(4604, null, value.GetType());
        int32Value = result;
        return null;
    }

    /// <summary>
    /// Shared step for all typed getters: on top of ObtainValue it turns a good-status null value
    /// into an error, so callers can safely call value.GetType() when building their own
    /// type-mismatch exceptions.
    /// </summary>
    [CanBeNull]
    internal static Exception ObtainNonNullValue([NotNull] UAAttributeDataResult attributeDataResult,
        [CanBeNull] out object value)
    {
        value = null;
        Exception exception = ObtainValue(attributeDataResult, out var tempValue);
        if (exception is not null)
            return exception;
        if (tempValue is null)
            return UAEngineException.Create(4602);

        value = tempValue;
        return null;
    }

    [CanBeNull]
    internal static Exception ObtainInt64([NotNull] UAAttributeDataResult attributeDataResult, out long int64Value)
    {
        int64Value = default;
        Exception exception = ObtainNonNullValue(attributeDataResult, out var value);
        if (exception is not null)
            return exception;
        long result;
        // A boxed int is rejected here even though every int fits in a long.
        if (value is long int64)
            result = int64;
        else
            return UAEngineException.Create(4605, null, value.GetType());
        int64Value = result;
        return null;
    }

    /// <summary>
    /// The class constraint allows the "is not TValue" test, which also accepts any type derived
    /// from TValue; the mismatch exception records both the actual and the expected type.
    /// </summary>
    [CanBeNull]
    internal static Exception ObtainStructure<TValue>([NotNull] UAAttributeDataResult attributeDataResult,
        [CanBeNull] out TValue structureValue)
        where TValue : class
    {
        structureValue = default;
        Exception exception = ObtainNonNullValue(attributeDataResult, out var value);
        if (exception is not null)
            return exception;
        if (value is not TValue result)
            return UAEngineException.Create(4608, null, value.GetType(), typeof(TValue));
        structureValue = result;
        return null;
    }

    [CanBeNull]
    internal static Exception ObtainUANodeId([NotNull] UAAttributeDataResult attributeDataResult, [CanBeNull] out UANodeId nodeId)
    {
        nodeId = null;
        Exception exception = ObtainNonNullValue(attributeDataResult, out var value);
        if (exception is not null)
            return exception;
        if (value is not UANodeId result)
            return UAEngineException.Create(4606, null, value.GetType());
        nodeId = result;
        return null;
    }

    [CanBeNull]
    internal static Exception ObtainUAServerState([NotNull] UAAttributeDataResult attributeDataResult, out UAServerState serverState)
    {
        serverState = default;
        // Requires a boxed int, because it goes through ObtainInt32; the enum cast below does not
        // check that the number is a defined member, e.g. 42 becomes (UAServerState)42.
        Exception exception = ObtainInt32(attributeDataResult, out var int32);
        if (exception is not null)
            return exception;
        serverState = (UAServerState)int32;
        return null;
    }

    /// <summary>
    /// Checks run in a fixed order: an exception already stored on the result wins, then a bad
    /// status code, and only then is the value taken, which may still be null here.
    /// </summary>
    [CanBeNull]
    internal static Exception ObtainValue([NotNull] UAAttributeDataResult attributeDataResult,
        [CanBeNull] out object value)
    {
        value = null;

        var readException = attributeDataResult.Exception;
        if (readException is not null)
            return readException;

        UAAttributeData attributeData = attributeDataResult.AttributeData;
        if (!attributeData.HasGoodStatus)
        {
            var exception = UAEngineException.Create(4601, null, attributeData.StatusCode);
            // The raw status code is also stored in Data under StatusCodeDataKey, so callers can
            // get it back without parsing the message.
            exception.Data[StatusCodeDataKey] = attributeData.StatusCode;
            return exception;
        }

        value = attributeData.Value;
        return null;
    }

    #endregion

    /// <summary>
    /// Returns null for a good result; otherwise wraps the converted service result. The good check
    /// goes through IsGoodServiceResult.
    /// </summary>
    [CanBeNull]
    public UACallServiceException CreateCallServiceException([NotNull] Opc.Ua.ServiceResult sdkServiceResult)
    {
        if (IsGoodServiceResult(sdkServiceResult))
            return null;
        return new UACallServiceException(UAServiceResultUtilities.FromSdkServiceResult(sdkServiceResult));
    }

    [CanBeNull]
    public UAServiceException CreateServiceException([NotNull] Opc.Ua.ServiceResult sdkServiceResult)
    {
        if (IsGoodServiceResult(sdkServiceResult))
            return null;
        return new UAServiceException(UAServiceResultUtilities.FromSdkServiceResult(sdkServiceResult));
    }

    [CanBeNull]
    public Exception DiscoverApplications([NotNull] string discoveryHost, [NotNull] UAHostParameters hostParameters,
        [NotNull] UADiscoveryParameters discoveryParameters,
        UAApplicationTypes applicationTypes, bool flatten,
        [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
    {
        // An applicationTypes value of zero yields an empty collection at once, without connecting
        // or taking the lock.
        if (applicationTypes == default)
        {
            discoveryElementCollection = new UADiscoveryElementCollection();
            return null;
        }

        ExternalConnect();
        discoveryElementCollection = null;
        // The lock lets only one discovery operation run at a time on this engine. EngineException
        // is read inside it, so a stored engine failure is returned instead of attempting
        // discovery.
        lock (Serialize)
        {
            if (EngineException is not null)
                return EngineException;
            // A new host session is built on every call, so no session state carries over between
            // discovery requests.
            var instance = new UAHostSession(discoveryHost)
            {
                HostParameters = hostParameters,
                DiscoveryParameters = discoveryParameters,
                ClientEngine = this,
            };
            return instance.DiscoveryFindServers(
                applicationTypes, flatten, out discoveryElementCollection);
        }
    }

    [CanBeNull]
    public Exception DiscoverApplicationsOnNetwork([NotNull] string discoveryHost,
        [NotNull] IEnumerable<string> serverCapabilityFilter,
        [NotNull] UAHostParameters hostParameters,
        [NotNull] UADiscoveryParameters discoveryParameters,
        bool deepen,
        [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
    {
        // Unlike DiscoverApplications, there is no early exit here: an empty capability filter is
        // passed on unchanged.
        ExternalConnect();
        discoveryElementCollection = null;
        lock (Serialize)
        {
            if (EngineException is not null)
                return EngineException;
            var instance = new UAHostSession(discoveryHost)
            {
                HostParameters = hostParameters,
                DiscoveryParameters = discoveryParameters,
                ClientEngine = this,
            };

            var exception = instance.DiscoveryFindServersOnNetwork(serverCapabilityFilter, out var discoveryElementCollectionRaw);
            if (exception is not null)
                return exception;

            // Deepening is applied only to a successful result; on failure the out collection
            // stays null.
            discoveryElementCollection = deepen
                ? UADiscoveryElementCollection.DeepenByApplicationOrServerName(discoveryElementCollectionRaw)
                : discoveryElementCollectionRaw;

            return null;
        }
    }

    [CanBeNull]
    public Exception FindApplications(
        [NotNull] IEnumerable<string> discoveryUriStrings,
        [NotNull] UADiscoveryParameters discoveryParameters,
        UAApplicationTypes applicationTypes,
        bool flatten,
        [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
    {
        discoveryElementCollection = null;
        ExternalConnect();
        lock (Serialize)
        {
            if (EngineException is not null)
                return EngineException;
            var toolkitDiscovery = new UADiscovery
            {
                DiscoveryParameters = discoveryParameters,
                ClientEngine = this,
            };
            // The engine record is read inside the lock, together with the discovery call.
            var parameters = GetClientServerEngineRecord();
            return toolkitDiscovery.FindServers(discoveryUriStrings, applicationTypes, flatten,
                parameters, out discoveryElementCollection);
        }
    }

    [CanBeNull]
    public Exception GetEndpoints(
        [NotNull] IEnumerable<string> discoveryUris,
        [NotNull] IEnumerable<string> transportProfileUriStrings,
        [NotNull] UADiscoveryParameters discoveryParameters,
        bool matchDiscoveryUriSchemes,
        [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
    {
        discoveryElementCollection = null;
        // Materialized once because the sequence is used twice, first for the emptiness test and
        // then for the discovery call, so a lazy sequence is not enumerated twice.
        var discoveryUriList = discoveryUris.ToList();
        if (!discoveryUriList.Any())
        {
            // No discovery URIs means an empty result without connecting.
            discoveryElementCollection = new UADiscoveryElementCollection();
            return null;
        }

        ExternalConnect();
        lock (Serialize)
        {
            if (EngineException is not null)
                return EngineException;
            var toolkitDiscovery = new UADiscovery
            {
                DiscoveryParameters = discoveryParameters,
                ClientEngine = this,
            };
            var parameters = GetClientServerEngineRecord();
            return toolkitDiscovery.GetEndpoints(discoveryUriList, transportProfileUriStrings, matchDiscoveryUriSchemes,
                parameters, out discoveryElementCollection);
        }
    }

    public bool IsGoodServiceResult([NotNull] Opc.Ua.ServiceResult sdkServiceResult)
    {
        // Stays false unless the action below runs and assigns it, because the result of
        // PerformSdkAction is not examined.
        bool isGood = false;
        // The two diagnostics callbacks record the service result as input and the computed flag
        // as output around the SDK call.
        PerformSdkAction(
            UASdkCallType.Object, "static ServiceResult.IsGood",
            diagnostics => diagnostics.Details = string.Format(
                CultureInfo.InvariantCulture, "status = \"{0}\"", sdkServiceResult),
            diagnostics => diagnostics.Details = string.Format(
                CultureInfo.InvariantCulture, "@ = {0}", isGood),
            () => { isGood = Opc.Ua.ServiceResult.IsGood(sdkServiceResult); });
        return isGood;
    }

    /// <summary>
    /// Empty by default; derived engines can override it to attach their own data to an exception.
    /// </summary>
    protected internal virtual void AddEngineDataToException([NotNull] Exception exception)
    {
    }

    /// <summary>
    /// Key under which ObtainValue stores the raw status code in Exception.Data; it is hidden from
    /// debugger views.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static Guid StatusCodeDataKey = Guid.Parse("64026D72-A535-4D72-BCD6-7884F0B9E591");
}
