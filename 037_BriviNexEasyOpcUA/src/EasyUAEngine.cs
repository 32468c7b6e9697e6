using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Implementation.Rlm;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.Internal;


namespace BriviNex.EasyOpc.UA
{
////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides client-side access to OPC Unified Architecture (UA) servers.
/// </summary>
////////////////////////////////////////////////////////////////////////////////
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
sealed class EasyUAEngine : EasyUAEngineBase
{
#region Constructor, destructor

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Static constructor.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
static EasyUAEngine()
{
    // The defaults are read by the Create*Parameters overrides when the engine builds its client
    // isolator, so changing them later has no effect on an engine that already exists.
    DefaultAdaptableParameters = EasyUAAdaptableParameters.Default;
    DefaultSharedParameters = EasyUASharedParameters.Default;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Private constructor.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

private EasyUAEngine()
{
}

#endregion


#region Construction and destruction helpers

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// The unique engine instance, once created.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[CanBeNull]
static volatile EasyUAEngine _instance;

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Static synchronization root.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
static readonly object SyncRoot = new object();

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Monitored item handle manager.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
readonly HandleManager<EasyUAMonitoredItem> _monitoredItemHandleManager =
    new HandleManager<EasyUAMonitoredItem>();

#endregion


#region Public properties

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Gets the default adaptable parameters collection used for creating new engine instances when they
/// are not provided explicitly.
/// </summary>
/// <remarks>
/// <para>
/// The parameters can be changed at runtime until the first instance of the engine is created.
/// </para>
/// </remarks>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public static EasyUAAdaptableParameters DefaultAdaptableParameters
{
    get;
    set;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Gets the default shared parameters collection used for creating new engine instances when they
/// are not provided explicitly.
/// </summary>
/// <remarks>
/// <para>
/// The parameters can be changed at runtime until the first instance of the engine is created.
/// </para>
/// </remarks>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public static EasyUASharedParameters DefaultSharedParameters
{
    get;
    set;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Gets the unique OPC engine instance.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public static EasyUAEngine Instance
{
    get
    {
        if (_instance == null)
        {
            lock (SyncRoot)
            {
                if (_instance == null)
                {
                    // Double-checked lock: the outer test skips the lock once the instance exists,
                    // and the inner test stops a second engine being built by a thread that waited
                    // on SyncRoot. The field is volatile so a reader outside the lock sees the
                    // constructed engine.
                    _instance = new EasyUAEngine();
                }
            }
        }
        return _instance;
    }
}

#endregion


////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Creates new instance of the monitoring parameters that can be used in a call to the AddReference method.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public static UAMonitoringParameters CreateMonitoringParameters()
{
    UAMonitoringParameters result = new UAMonitoringParameters();
    return result;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Creates new instance of the subscription parameters that can be used in a call to the AddReference method.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public static UASubscriptionParameters CreateSubscriptionParameters()
{
    // Publishing interval 0 means "derive it" in DetermineSubscriptionParameters.
    UASubscriptionParameters result = new UASubscriptionParameters(0);
    return result;
}


#region Private static methods

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Begins the asynchronous execution of the <see cref="CallList"/> method.
/// </summary>
/// <param name="smartSession">
/// The UA smart session serving the call arguments.
/// </param>
/// <param name="callList">
/// See the <see cref="CallMethods"/> method.
/// It contains only those elements that it makes sense to pass to the server.
/// </param>
/// <param name="valueArrayResultArray">
/// Contains the result objects. Each element in the array contains the result for the corresponding element in <paramref name="callList"/>.
/// </param>
/// <param name="userCallback">
/// See <c>AsyncCallback</c> delegate.
/// </param>
/// <param name="stateObject">
/// See <c>BeginInvoke</c> method.
/// </param>
/// <returns>
/// An <c>IAsyncResult</c> interface that represents the asynchronous call.
/// </returns>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
static IAsyncResult BeginCallList(
    [NotNull] UASmartSession smartSession,
    [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
    [NotNull] ValueArrayResult[] valueArrayResultArray,
    [CanBeNull] AsyncCallback userCallback,
    [CanBeNull] Object stateObject)
{
    var action = new Action<UASmartSession, List<KeyValuePair<int, UACallArguments>>, ValueArrayResult[]>(CallList);
    IAsyncResult asyncResult = action.BeginInvoke(smartSession, callList, valueArrayResultArray, userCallback,
        stateObject);
    return asyncResult;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Begins the asynchronous execution of the <see cref="ReadList"/> method.
/// </summary>
/// <param name="smartSession">
/// The UA smart session serving the read arguments.
/// </param>
/// <param name="readList">
/// See the <see cref="ReadAttributes"/> method.
/// It contains only those elements that it makes sense to pass to the server.
/// </param>
/// <param name="attributeDataResultArray">
/// Contains the result objects. Each element in the array contains the result for the corresponding element in <paramref name="readList"/>.
/// </param>
/// <param name="userCallback">
/// See <c>AsyncCallback</c> delegate.
/// </param>
/// <param name="stateObject">
/// See <c>BeginInvoke</c> method.
/// </param>
/// <returns>
/// An <c>IAsyncResult</c> interface that represents the asynchronous call.
/// </returns>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
static IAsyncResult BeginReadList(
    [NotNull] UASmartSession smartSession,
    [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
    [NotNull] UAAttributeDataResult[] attributeDataResultArray,
    [CanBeNull] AsyncCallback userCallback,
    [CanBeNull] Object stateObject)
{
    var action = new Action<UASmartSession, List<KeyValuePair<int, UAReadArguments>>, UAAttributeDataResult[]>(ReadList);
    IAsyncResult asyncResult = action.BeginInvoke(smartSession, readList, attributeDataResultArray, userCallback,
        stateObject);
    return asyncResult;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Begins the asynchronous execution of the <see cref="WriteList"/> method.
/// </summary>
/// <param name="session">
/// The UA session serving the write arguments.
/// </param>
/// <param name="writeList">
/// See the <see cref="WriteAttributes"/> method.
/// It contains only those elements that it makes sense to pass to the server.
/// </param>
/// <param name="writeResultArray">
/// Contains the result objects. Each element in the array contains the result for the corresponding element in <paramref name="writeList"/>.
/// </param>
/// <param name="userCallback">
/// See <c>AsyncCallback</c> delegate.
/// </param>
/// <param name="stateObject">
/// See <c>BeginInvoke</c> method.
/// </param>
/// <returns>
/// An <c>IAsyncResult</c> interface that represents the asynchronous call.
/// </returns>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
static IAsyncResult BeginWriteList(
    [NotNull] EasyUASession session,
    [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
    [NotNull] UAWriteResult[] writeResultArray,
    [CanBeNull] AsyncCallback userCallback,
    [CanBeNull] Object stateObject)
{
    var action = new Action<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>, UAWriteResult[]>(WriteList);
    IAsyncResult asyncResult = action.BeginInvoke(session, writeList, writeResultArray, userCallback, stateObject);
    return asyncResult;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Serves a batch of call list, potentially over more than one session.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
static void Call(
    [NotNull] ICollection<KeyValuePair<UASmartSession, List<KeyValuePair<int, UACallArguments>>>> callListDictionary,
    [NotNull] ValueArrayResult[] valueArrayResultArray)
{
    // A single session is served on the calling thread, which avoids the delegate BeginInvoke
    // overhead.
    if (callListDictionary.Count == 1)
    {
        // Simple case -- one session only
        KeyValuePair<UASmartSession, List<KeyValuePair<int, UACallArguments>>> pair = callListDictionary.First();

        UASmartSession smartSession = pair.Key;
        List<KeyValuePair<int, UACallArguments>> callList = pair.Value;

        // Call the methods
        CallList(smartSession, callList, valueArrayResultArray);
    }
    else
    {
        // Complex case -- multiple sessions
        List<WaitHandle> waitHandleList = new List<WaitHandle>();

        // Iterate over all queues
        foreach (KeyValuePair<UASmartSession, List<KeyValuePair<int, UACallArguments>>> pair in callListDictionary)
        {
            UASmartSession smartSession = pair.Key;
            List<KeyValuePair<int, UACallArguments>> callList = pair.Value;

            // Call the methods asynchronously
            IAsyncResult asyncResult = BeginCallList(smartSession, callList, valueArrayResultArray, null, null);
            // Each session's batch runs on a thread-pool delegate; all of them write into one
            // result array at disjoint indices.
            waitHandleList.Add(asyncResult.AsyncWaitHandle);
        }

        // Wait for all asynchronous methods to finish
        // Note that currently this method actually works synchronously -- does not return until all previously
        // issued asynchronous calls are finished.
        // ReSharper disable once RedundantAssignment
        bool sure = WaitHandleUtilities.WaitAllBetter(waitHandleList.ToArray());
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Serves a batch of UA call list using a single session.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

static void CallList(
    [NotNull] UASmartSession smartSession,
    [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
    [NotNull] ValueArrayResult[] valueArrayResultArray)
{
    var innerArrayItemIndexList = new List<KeyValuePair<int, UACallArguments>>();
    var innerCallEntryList = new List<UACallEntry>();

    foreach (KeyValuePair<int, UACallArguments> indexAndCallArguments in callList)
    {
        UACallArguments callArguments = indexAndCallArguments.Value;

        var callEntry = new UACallEntry(callArguments.NodeDescriptor, callArguments.MethodNodeDescriptor, callArguments.InputArgumentArray);
        innerArrayItemIndexList.Add(indexAndCallArguments);
        innerCallEntryList.Add(callEntry);
    }

    if (innerCallEntryList.Count == 0)
        return;

    UACallEntry[] innerCallEntryArray = innerCallEntryList.ToArray();
    System.Exception[] innerExceptionArray;
    Object[][] innerOutputArgumentArray;
    List<System.Exception>[] innerDiagnosticsArray;
#pragma warning disable 612
#pragma warning disable 618
    smartSession.CallMethods(innerCallEntryArray, out innerExceptionArray, out innerOutputArgumentArray,
        out innerDiagnosticsArray);
#pragma warning restore 618
#pragma warning restore 612

    // Process the returned UA calls
    int innerIndex = 0;
    // innerIndex walks the session's result arrays in the same order the call entries were queued,
    // while the pair's Key puts the result back at the caller's original position.
    foreach (KeyValuePair<int, UACallArguments> indexAndCallArguments in innerArrayItemIndexList)
    {
        UACallArguments callArguments = indexAndCallArguments.Value;
        System.Exception exception = innerExceptionArray[innerIndex];
        ValueArrayResult valueArrayResult;
        if (exception == null)
        {
            // Success
            valueArrayResult = new ValueArrayResult(callArguments.State, innerOutputArgumentArray[innerIndex]);
        }
        else
        {
            // We failed
            valueArrayResult = new ValueArrayResult(callArguments.State, exception,
                UAUtilities.GetErrorCodeForException(exception));
        }
        valueArrayResult.Diagnostics = new Collection<System.Exception>(innerDiagnosticsArray[innerIndex]);
        // Several sessions may fill the shared result array at once on worker threads; they never
        // collide because each caller index sits in exactly one session list.
        valueArrayResultArray[indexAndCallArguments.Key] = valueArrayResult;
        innerIndex++;
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Performs data conversion for the attribute data, if necessary.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[CanBeNull]
static System.Exception ConvertAttributeData(
    [NotNull] UAAttributeData attributeData,
    [NotNull] Type attributeType,
    [CanBeNull] out UAAttributeData convertedAttributeData)
{
    // Convert the value, if necessary
    object convertedValue;
    System.Exception exception = ConvertValue(attributeData.Value, attributeType, out convertedValue);
    if (exception != null)
    {
        convertedAttributeData = null;
        return exception;
    }

    // A new attribute data is built from the original, so the caller's arguments keep their
    // unconverted value.
    var attributeDataTemp = new UAAttributeData(attributeData);
    attributeDataTemp.Value = convertedValue;
    convertedAttributeData = attributeDataTemp;
    return null;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Performs data conversion for the value, if necessary.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[CanBeNull]
static System.Exception ConvertValue([CanBeNull] object value, [NotNull] Type attributeType,
    [CanBeNull] out object convertedValue)
{
    var valueString = value as string;

    // Convert to UALocalizedText, if a string
    if (attributeType == typeof(UALocalizedText) && valueString != null)
    {
        var valueTemp = new UALocalizedText();
        valueTemp.Text = valueString;
        convertedValue = valueTemp;
        return null;
    }

    // Let the default conversion be done.
    return ObjectUtilities.ChangeType(value, attributeType, out convertedValue);
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Gets the Data Type Id.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[CanBeNull]
static System.Exception GetDataTypeId([NotNull] UAAttributeDataResult dataTypeResult, [CanBeNull] out UANodeId dataTypeId)
{
    // Set 'out' values.
    dataTypeId = null;

    System.Exception resultException = dataTypeResult.Exception;
    if (resultException != null)
        return resultException;

    UAAttributeData dataTypeAttributeData = dataTypeResult.AttributeData;
    if (!dataTypeAttributeData.IsGoodStatus())
    {
        // ReSharper disable ExceptionNotDocumented
#pragma warning disable CA2201 // Do not raise reserved exception types.
        return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
            Resource1.EasyUAEngine_GetDataTypeId_NotGoodStatus, dataTypeAttributeData.StatusCode));
#pragma warning restore CA2201 // Do not raise reserved exception types.
        // ReSharper restore ExceptionNotDocumented
    }

    // Get Data Type value
    object value = dataTypeAttributeData.Value;
    if (value == null)
    {
        // ReSharper disable ExceptionNotDocumented
#pragma warning disable CA2201 // Do not raise reserved exception types.
        return new EasyUAEngineException(Resource1.EasyUAEngine_GetDataTypeId_NullValue);
#pragma warning restore CA2201 // Do not raise reserved exception types.
        // ReSharper restore ExceptionNotDocumented
    }

    var id = value as UANodeId;
    if (id == null)
    {
        // ReSharper disable ExceptionNotDocumented
#pragma warning disable CA2201 // Do not raise reserved exception types.
        return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
            Resource1.EasyUAEngine_GetDataTypeId_NotANodeId, value.GetType()));
#pragma warning restore CA2201 // Do not raise reserved exception types.
        // ReSharper restore ExceptionNotDocumented
    }

    dataTypeId = id;

    // Everything is fine.
    return null;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Gets the ValueRank.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[CanBeNull]
static System.Exception GetValueRank([NotNull] UAAttributeDataResult valueRankResult, out int valueRank)
{
    // Set 'out' values.
    valueRank = 0;

    System.Exception resultException = valueRankResult.Exception;
    if (resultException != null)
        return resultException;

    UAAttributeData valueRankAttributeData = valueRankResult.AttributeData;
    if (!valueRankAttributeData.IsGoodStatus())
    {
        // ReSharper disable ExceptionNotDocumented
#pragma warning disable CA2201 // Do not raise reserved exception types.
        return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
            Resource1.EasyUAEngine_GetValueRank_NotGoodStatus, valueRankAttributeData.StatusCode));
#pragma warning restore CA2201 // Do not raise reserved exception types.
        // ReSharper restore ExceptionNotDocumented
    }

    // Get ValueRank value
    object value = valueRankAttributeData.Value;
    if (value == null)
    {
        // ReSharper disable ExceptionNotDocumented
#pragma warning disable CA2201 // Do not raise reserved exception types.
        return new EasyUAEngineException(Resource1.EasyUAEngine_GetValueRank_NullValue);
#pragma warning restore CA2201 // Do not raise reserved exception types.
        // ReSharper restore ExceptionNotDocumented
    }

    if (!(value is Int32))
    {
        // ReSharper disable ExceptionNotDocumented
#pragma warning disable CA2201 // Do not raise reserved exception types.
        return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
            Resource1.EasyUAEngine_GetValueRank_NotAnInt32, value.GetType()));
#pragma warning restore CA2201 // Do not raise reserved exception types.
        // ReSharper restore ExceptionNotDocumented
    }

    var valueRankInt32 = (Int32) value;

    // Type check on a boxed Int32 first; the unbox cast below relies on it.
    if (!UAUtilities.IsValidValueRank(valueRankInt32))
    {
        // ReSharper disable ExceptionNotDocumented
#pragma warning disable CA2201 // Do not raise reserved exception types.
        return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
            Resource1.EasyUAEngine_GetValueRank_NotValid, valueRankInt32));
#pragma warning restore CA2201 // Do not raise reserved exception types.
        // ReSharper restore ExceptionNotDocumented
    }

    // Set 'out' value
    valueRank = valueRankInt32;

    // Everything is fine.
    return null;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Gets the value type (.NET CLR type).
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[CanBeNull]
static System.Exception GetValueType([NotNull] UAAttributeDataResult valueRankResult,
    [NotNull] UAAttributeDataResult dataTypeResult, [CanBeNull] out Type valueType)
{
    // Set 'out' values
    valueType = null;

    // Get ValueRank value
    int valueRank;
    // ValueRank is checked before DataType, so when both fail the ValueRank error is the one
    // reported.
    System.Exception valueRankException = GetValueRank(valueRankResult, out valueRank);
    if (valueRankException != null)
        return valueRankException;

    // Get Data Type value
    UANodeId dataTypeId;
    System.Exception dataTypeIdException = GetDataTypeId(dataTypeResult, out dataTypeId);
    if (dataTypeIdException != null)
        return dataTypeIdException;

    // Resolve Data Type to .NET CLR type
    Type dataType;
    // An unknown DataType falls back to object, so the write still proceeds with the value's own
    // type.
    bool result = UADataType.FindDataType(dataTypeId, out dataType);
    if (!result)
    {
        // Did not find the data type, fall back to object
        dataType = typeof(object);
    }

    // Get value type using both data type and value rank
    valueType = UADataType.GetValueType(dataType, valueRank);

    // Everything is fine.
    return null;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Serves a batch of write list, for a single session.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

static void InternalWriteList(
    [NotNull] UASmartSession smartSession,
    [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
    [NotNull] UAWriteResult[] writeResultArray)
{
    var innerArrayItemIndexList = new List<KeyValuePair<int, UAWriteArguments>>();
    var innterWriteEntryList = new List<UAWriteEntry>();

    foreach (KeyValuePair<int, UAWriteArguments> indexAndWriteArguments in writeList)
    {
        UAWriteArguments writeArguments = indexAndWriteArguments.Value;

        Type attributeType = writeArguments.AttributeType;

        UAAttributeData attributeData;
        System.Exception conversionException = ConvertAttributeData(writeArguments.AttributeData, attributeType,
            out attributeData);
        // A value that cannot be converted to the attribute type fails only that element; it is
        // left out of the server batch and the others still go through.
        if (conversionException != null)
        {
            // Problem in conversion
            var writeResult = new UAWriteResult(writeArguments.State, conversionException,
                UAUtilities.GetErrorCodeForException(conversionException));
            writeResultArray[indexAndWriteArguments.Key] = writeResult;
        }
        else
        {
            // OK, we can write the attribute later
            var writeEntry = new UAWriteEntry(writeArguments.NodeDescriptor, writeArguments.AttributeId,
                writeArguments.IndexRangeList, attributeData);
            innerArrayItemIndexList.Add(indexAndWriteArguments);
            innterWriteEntryList.Add(writeEntry);
        }
    }

    if (innterWriteEntryList.Count == 0)
        return;

    UAWriteEntry[] innterWriteEntryArray = innterWriteEntryList.ToArray();
    System.Exception[] innerExceptionArray;
    UAWriteOutcome[] innerWriteOutcomeArray;
    List<System.Exception>[] innerDiagnosticsArray;
#pragma warning disable 612
#pragma warning disable 618
    smartSession.WriteAttributes(innterWriteEntryArray, out innerExceptionArray, out innerWriteOutcomeArray,
        out innerDiagnosticsArray);
#pragma warning restore 618
#pragma warning restore 612

    // Process the returned UA writes
    int innerIndex = 0;
    // Only converted entries were queued, so innerIndex counts queued entries while the Key maps
    // back to the caller's slot; elements that failed conversion already hold their results.
    foreach (KeyValuePair<int, UAWriteArguments> indexAndWriteArguments in innerArrayItemIndexList)
    {
        UAWriteArguments writeArguments = indexAndWriteArguments.Value;
        System.Exception exception = innerExceptionArray[innerIndex];
        UAWriteOutcome writeOutcome = innerWriteOutcomeArray[innerIndex];
        // The exception may be null on success; the write result carries an error code derived
        // from it either way, plus the clamped and asynchronous-completion flags from the server.
        UAWriteResult writeResult = new UAWriteResult(writeArguments.State, exception,
            UAUtilities.GetErrorCodeForException(exception))
        {
            Diagnostics = new Collection<System.Exception>(innerDiagnosticsArray[innerIndex]),
            Clamped = writeOutcome.Clamped,
            CompletesAsynchronously = writeOutcome.CompletesAsynchronously,
        };
        writeResultArray[indexAndWriteArguments.Key] = writeResult;
        innerIndex++;
    }

}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Makes a value result out of a UA attribute data result.
/// </summary>
/// <param name="attributeDataResult">
/// The UA attribute data result from which to make the value result.
/// </param>
////////////////////////////////////////////////////////////////////////////////

[NotNull] // (Manually) Needed to avoid Code Analysis warning (Possibly only Visual Studio 2013 part of Windows Visual Studio 8.0 SDK bug).
static ValueResult MakeValueResult([NotNull] UAAttributeDataResult attributeDataResult)
{
    System.Exception exception = attributeDataResult.Exception;
    UAAttributeData attributeData = attributeDataResult.AttributeData;
    UAStatusCode attributeStatusCode = attributeData.StatusCode;
    // A read that reached the server but came back with a non-good status is reported as a
    // UAStatusCodeException, so callers of value reads see it as an error rather than a value.
    if (exception == null && !attributeData.IsGoodStatus())
    {
        string message = string.Format(CultureInfo.CurrentCulture,
            Resource1.EasyUAEngine_StatusIsNotGoodFormat, attributeStatusCode);
        exception = new UAStatusCodeException(message, attributeStatusCode);
    }

    ValueResult result;
    if (exception == null)
    {
        // Data OK
        var value = attributeData.Value;
        result = new ValueResult(attributeDataResult.State, value);
    }
    else
    {
        // Error
        result = new ValueResult(attributeDataResult.State, exception,
            UAUtilities.GetErrorCodeForException(exception));
    }

    // The diagnostics collection is shared with the attribute-data result, not copied.
    result.Diagnostics = attributeDataResult.Diagnostics;
    return result;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Serves a batch of reads, potentially over more than one session.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
static void Read(
    [NotNull] ICollection<KeyValuePair<UASmartSession, List<KeyValuePair<int, UAReadArguments>>>> readListDictionary,
    [NotNull] UAAttributeDataResult[] attributeDataResultArray)
{
    if (readListDictionary.Count == 1)
    {
        // Simple case -- one session only

        KeyValuePair<UASmartSession, List<KeyValuePair<int, UAReadArguments>>> pair = readListDictionary.First();

        UASmartSession smartSession = pair.Key;
        List<KeyValuePair<int, UAReadArguments>> readList = pair.Value;

        // Read the attributes
        ReadList(smartSession, readList, attributeDataResultArray);
    }
    else
    {
        // Complex case -- multiple sessions
        List<WaitHandle> waitHandleList = new List<WaitHandle>();

        // Iterate over all queues
        foreach (KeyValuePair<UASmartSession, List<KeyValuePair<int, UAReadArguments>>> pair in readListDictionary)
        {
            UASmartSession smartSession = pair.Key;
            List<KeyValuePair<int, UAReadArguments>> readList = pair.Value;

            // Read the attributes asynchronously
            IAsyncResult asyncResult = BeginReadList(smartSession, readList, attributeDataResultArray, null, null);
            waitHandleList.Add(asyncResult.AsyncWaitHandle);
        }

        // Wait for all asynchronous methods to finish
        // Note that currently this method actually works synchronously -- does not return until all previously
        // issued asynchronous reads are finished.
        // ReSharper disable once RedundantAssignment
        bool sure = WaitHandleUtilities.WaitAllBetter(waitHandleList.ToArray());
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Serves a batch of UA read list using a single session.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

static void ReadList(
    [NotNull] UASmartSession smartSession,
    [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
    [NotNull] UAAttributeDataResult[] attributeDataResultArray)
{
    // Arrays are sized from readList, so each read entry and its maximum age share the same index.
    var readEntryArray = new UAReadEntry[readList.Count];
    var maximumAgeArray = new double[readList.Count];

    int innerIndex = 0;
    foreach (UAReadArguments readArguments in
        from indicesAndReadArguments in readList
        select indicesAndReadArguments.Value)
    {
        var readEntry = new UAReadEntry(readArguments.NodeDescriptor, readArguments.AttributeId,
            readArguments.IndexRangeList);
        readEntryArray[innerIndex] = readEntry;
        maximumAgeArray[innerIndex] = readArguments.ReadParameters.MaximumAge;
        innerIndex++;
    }

#pragma warning disable 612
#pragma warning disable 618
    System.Exception[] innerExceptionArray;
    UAAttributeData[] innerAttributeDataArray;
    List<System.Exception>[] innerDiagnosticsArray;
    smartSession.ReadAttributes(readEntryArray, maximumAgeArray, out innerExceptionArray, out innerAttributeDataArray, out innerDiagnosticsArray);
#pragma warning restore 618
#pragma warning restore 612

    // Process the returned UA reads
    innerIndex = 0;
    // ReadList queues every element, so innerIndex and the list position always match one to one.
    foreach (KeyValuePair<int, UAReadArguments> indicesAndReadArguments in readList)
    {
        UAReadArguments readArguments = indicesAndReadArguments.Value;
        System.Exception exception = innerExceptionArray[innerIndex];
        UAAttributeDataResult attributeDataResult;
        if (exception == null)
        {
            // Success
            attributeDataResult = new UAAttributeDataResult(readArguments.State,
                innerAttributeDataArray[innerIndex]);
        }
        else
        {
            // We failed
            attributeDataResult = new UAAttributeDataResult(readArguments.State, exception,
                UAUtilities.GetErrorCodeForException(exception));
        }
        var diagnostics = innerDiagnosticsArray[innerIndex];
        attributeDataResult.Diagnostics = new Collection<System.Exception>(diagnostics);
        attributeDataResultArray[indicesAndReadArguments.Key] = attributeDataResult;
        innerIndex++;
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Serves a batch of write list, potentially over more than one session.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
static void Write(
    [NotNull] ICollection<KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>>> writeListDictionary,
    [NotNull] UAWriteResult[] writeResultArray)
{
    if (writeListDictionary.Count == 1)
    {
        // Simple case -- one session only

        KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>> pair = writeListDictionary.First();

        EasyUASession session = pair.Key;
        List<KeyValuePair<int, UAWriteArguments>> writeList = pair.Value;

        // Write the attributes
        WriteList(session, writeList, writeResultArray);
    }
    else
    {
        // Complex case -- multiple sessions
        List<WaitHandle> waitHandleList = new List<WaitHandle>();

        // Iterate over all queues
        foreach (KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>> pair in writeListDictionary)
        {
            EasyUASession session = pair.Key;
            List<KeyValuePair<int, UAWriteArguments>> writeList = pair.Value;

            // Write the attributes asynchronously
            IAsyncResult asyncResult = BeginWriteList(session, writeList, writeResultArray, null, null);
            waitHandleList.Add(asyncResult.AsyncWaitHandle);
        }

        // Wait for all asynchronous methods to finish
        // Note that currently this method actually works synchronously -- does not return until all previously
        // issued asynchronous writes are finished.
        // ReSharper disable once RedundantAssignment
        bool sure = WaitHandleUtilities.WaitAllBetter(waitHandleList.ToArray());
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Serves a batch of UA write list.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

static void WriteList(
    [NotNull] EasyUASession session,
    [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
    [NotNull] UAWriteResult[] writeResultArray)
{
    // Split the requested list into two parts
    var internalWriteList = new List<KeyValuePair<int, UAWriteArguments>>();
    var resolveWriteList = new List<KeyValuePair<int, UAWriteArguments>>();

    foreach (KeyValuePair<int, UAWriteArguments> indexAndWriteArguments in writeList)
    {
        UAWriteArguments writeArguments = indexAndWriteArguments.Value;

        // Only Value attribute writes without an explicit ValueType need the server's ValueRank
        // and DataType; all other attributes are written with the type already in the arguments.
        if (writeArguments.AttributeId == UAAttributeId.Value && writeArguments.ValueType == null)
        {
            // This particular element does not have a specified value type -- we need to resolve the value type
            resolveWriteList.Add(indexAndWriteArguments);
        }
        else
        {
            // This element has everything set explicitly -- no need to go to the server to resolve something.
            internalWriteList.Add(indexAndWriteArguments);
        }
    }

    // Do the "resolve" part -- read ValueRank and DataType and resolve to the value type.
    ResolveWriteList(session, resolveWriteList, internalWriteList, writeResultArray);

    // Do the "internal" part
    InternalWriteList(session, internalWriteList, writeResultArray);
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Resolves the value type of the write arguments (from the session's cache or via actual read from the server),
/// and adds them to the <paramref name="internalWriteList"/> list.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

static void ResolveWriteList(
    [NotNull] EasyUASession session,
    [NotNull] List<KeyValuePair<int, UAWriteArguments>> resolveWriteList,
    [NotNull] ICollection<KeyValuePair<int, UAWriteArguments>> internalWriteList,
    [NotNull] UAWriteResult[] writeResultArray)
{
    var resolveWriteDictionary =
        new Dictionary<int, KeyValuePair<int, UAWriteArguments>>();
    var readList = new List<KeyValuePair<int, UAReadArguments>>();

    int index = 0;
    foreach (KeyValuePair<int, UAWriteArguments> pair in resolveWriteList)
    {
        int i = pair.Key;
        UAWriteArguments writeArguments = pair.Value;
        Type valueType;
        // On a cache hit the write goes straight to the internal list and costs no server read.
        if (session.FindValueType(writeArguments.NodeDescriptor, out valueType))
        {
            var modifiedWriteArguments = new UAWriteArguments(writeArguments)
            {
                ValueType = valueType
            };
            internalWriteList.Add(new KeyValuePair<int, UAWriteArguments>(i, modifiedWriteArguments));
        }
        else
        {
            // The key is the read index the ValueRank read is about to take, not the caller's
            // index. It always lands on an even number because each unresolved write adds two
            // reads.
            resolveWriteDictionary.AddNew(index, pair);

            var readArgumentsValueRank = new UAReadArguments(writeArguments, UAAttributeId.ValueRank)
            {
                State = writeArguments.State,
            };
            readList.Add(new KeyValuePair<int, UAReadArguments>(index, readArgumentsValueRank));
            index++;

            var readArgumentsDataType = new UAReadArguments(writeArguments, UAAttributeId.DataType)
            {
                State = writeArguments.State,
            };
            readList.Add(new KeyValuePair<int, UAReadArguments>(index, readArgumentsDataType));
            index++;
        }
    }

    int count = readList.Count;
    if (count != 0)
    {
        var attributeDataResultArray = new UAAttributeDataResult[count];

        // Run the reads to retrieve the outstanding info
        ReadList(session, readList, attributeDataResultArray);

        // ResolveWriteList queues exactly two reads per unresolved write, ValueRank at even index
        // i and DataType at i + 1, so stepping by two pairs them back up. resolveWriteDictionary
        // is keyed by that even index, which is why lookup by i finds the write.
        for (int i = 0; i < count; i += 2)
        {
            KeyValuePair<int, UAWriteArguments> indexAndWriteArguments = resolveWriteDictionary[i];
            int outIndex = indexAndWriteArguments.Key;
            UAWriteArguments writeArguments = indexAndWriteArguments.Value;

            UAAttributeDataResult valueRankResult = attributeDataResultArray[i];
            UAAttributeDataResult dataTypeResult = attributeDataResultArray[i + 1];

            Type valueType;
            System.Exception valueTypeException = GetValueType(valueRankResult, dataTypeResult, out valueType);
            if (valueTypeException != null)
            {
                // A failed type lookup fills the caller's slot directly and the write is dropped
                // from the internal list, so no server write happens for it.
                writeResultArray[outIndex] = new UAWriteResult(valueRankResult.State, valueTypeException,
                    UAUtilities.GetErrorCodeForException(valueTypeException));
                continue;
            }


            // Store it for next time
            session.SetValueType(writeArguments.NodeDescriptor, valueType);

            // Modify the write arguments accordingly
            var modifiedWriteArguments = new UAWriteArguments(writeArguments)
            {
                ValueType = valueType
            };
            internalWriteList.Add(new KeyValuePair<int, UAWriteArguments>(outIndex, modifiedWriteArguments));
        }
    }
}
#endregion


#region Protected override methods

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides the adaptable parameters being associated with new instances of smart clients.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected override UASmartClientIsolator CreateClientIsolator()
{
    var adaptableParameters = new EasyUAAdaptableParameters(
        CreateDiscoveryParameters(),
        CreateHostParameters(),
        CreateSmartSessionParameters(),
        CreateClientSubscriptionParameters(),
        CreateClientMonitoredItemParameters()
        );
    return adaptableParameters;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides the adaptable parameters being associated with new instances of discovery.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected override UADiscoveryParameters CreateDiscoveryParameters()
{
    return DefaultAdaptableParameters.Discovery;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides the shared client engine parameters being associated with new instances of UA engines.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected override UAClientEngineParameters CreateClientEngineParameters()
{
    return DefaultSharedParameters.Engine;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides the adaptable host parameters being associated with new instances of host.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected override UAHostParameters CreateHostParameters()
{
    return DefaultAdaptableParameters.Host;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides the adaptable monitored item parameters being associated with new instances of monitored items.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected override UAClientMonitoredItemParameters CreateClientMonitoredItemParameters()
{
    return DefaultAdaptableParameters.MonitoredItem;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Creates a specialized new UA smart session.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
protected override UASmartSession NewSmartSession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
{
    Contract.Requires<ArgumentNullException>(smartSessionDescriptor != null, "smartSessionDescriptor");
    UASmartSession session = new EasyUASession(smartSessionDescriptor);
    return session;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides the adaptable smart session  parameters being associated with new instances of smart session.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected override UASmartSessionParameters CreateSmartSessionParameters()
{
    return DefaultAdaptableParameters.Session;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides the adaptable client create subscription  being associated with new instances of monitored items.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
protected override UAClientSubscriptionParameters CreateClientSubscriptionParameters()
{
    return DefaultAdaptableParameters.Subscription;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Disposes of all the unmanaged resources used.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

protected override void Dispose(bool disposing)
{
    if (disposing)
    {
        // Disconnect synchronously.
        ExternalDisconnect();

        // Terminate use of license.
        Licensing.PassivateLicense();
        Licensing.Stop();
    }

    // Call the base class.
    base.Dispose(disposing);
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Process any UA monitored item notification.
/// </summary>
/// <param name="smartMonitoredItem">The smart monitored item the notification is for.</param>
/// <param name="exception">The exception for the monitored item notification.</param>
/// <param name="attributeData">The attribute data for the monitored item notification.</param>
/// <param name="warnings">
/// The warnings collection for the monitored item notification.
/// </param>
////////////////////////////////////////////////////////////////////////////////

[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected override void OnMonitoredItemNotification(
    [NotNull] UASmartMonitoredItem smartMonitoredItem,
    [CanBeNull] System.Exception exception,
    [CanBeNull] UAAttributeData attributeData,
    [CanBeNull] List<System.Exception> warnings)
{
    Contract.Requires<ArgumentNullException>(smartMonitoredItem != null, "smartMonitoredItem");
    // Either an exception is given, or both attribute data and warnings are.
    Contract.Requires<ArgumentException>((exception != null) || ((attributeData != null) && (warnings != null)),
        "Incorrect combination of argument nullness.");

    // It is not allowed to have UAException as a exception type.
    // ReSharper disable once ExceptionNotDocumented
    if (exception is UAException)
        throw new ArgumentException("Exception cannot be UAException.");

    // Call the base class.
    base.OnMonitoredItemNotification(smartMonitoredItem, exception, attributeData, warnings);

    // State is always the EasyUAMonitoredItem set by the factories in SubscribeMonitoredItems and
    // ChangeMonitoredItems.
    EasyUAMonitoredItem easyMonitoredItem = (EasyUAMonitoredItem)smartMonitoredItem.State;

    // create EasyUAMonitoredItemChangedEventArgs event arguments
    var easyUAMonitoredItemChangedEventArgs = new EasyUAMonitoredItemChangedEventArgs(easyMonitoredItem.Handle,
        easyMonitoredItem.MonitoredItemArguments)
    {
        AttributeData = attributeData,
        ErrorCode = UAUtilities.GetErrorCodeForException(exception),
        Exception = exception
    };

    // Add possible warnings
    if (warnings != null)
    {
        easyUAMonitoredItemChangedEventArgs.Diagnostics.AddRange(warnings);
    }

    // Preprocess easyUAMonitoredItemChangedEventArgs event arguments
    PreprocessEventArgs(easyUAMonitoredItemChangedEventArgs);

    // Raise easyClient notification event.
    easyMonitoredItem.EasyClient.RaiseMonitoredItemChanged(easyUAMonitoredItemChangedEventArgs);
}

#endregion


#region Private methods

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Adjust the of subscription parameters to be associated with new monitored item.
/// </summary>
/// <param name="subscriptionParametersIn">
/// The subscription parameters to be associated with new monitored item.
/// </param>
/// <param name="monitoringParameters">
/// The monitoring parameters parameters to be associated with new monitored item.
/// </param>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
UASubscriptionParameters DetermineSubscriptionParameters([NotNull] UASubscriptionParameters subscriptionParametersIn,
    [NotNull] UAMonitoringParameters monitoringParameters)
{
    // Create a copy that will be modified if necessary.
    var subscriptionParameters = new UASubscriptionParameters(subscriptionParametersIn);

    // If publishing interval has not been specified, determine it base on the monitoring parameters.
    if (subscriptionParameters.PublishingInterval == 0)
    {
        // Getting the effective queue size
        int effectiveQueueSize = Math.Max(monitoringParameters.QueueSize, 1);

        // Calculating the effective publishing interval
        int effectivePublishingInterval = effectiveQueueSize *
                                          (int)(monitoringParameters.SamplingInterval / EasyEngineParameters.AutomaticPublishingFactor);

        // Ensure that the publishing interval is not faster than the configured fastest interval
        effectivePublishingInterval = Math.Max(effectivePublishingInterval,
            EasyEngineParameters.FastestAutomaticPublishingInterval);

        subscriptionParameters.PublishingInterval = effectivePublishingInterval;
    }
    return subscriptionParameters;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Preprocesses a monitored item changed event arguments before the monitored item notification event is called.
/// </summary>
/// <param name="easyUAMonitoredItemChangedEventArgs">
/// Event arguments that are going to be used to call the monitored item notification event handlers.
/// </param>
////////////////////////////////////////////////////////////////////////////////

void PreprocessEventArgs([NotNull] EasyUAMonitoredItemChangedEventArgs easyUAMonitoredItemChangedEventArgs)
{
    // Check possible license failure
    System.Exception exception = CheckLicenseValidity();
    if (exception != null)
    {
        // No license, generate error
        easyUAMonitoredItemChangedEventArgs.ErrorCode = UAUtilities.GetErrorCodeForException(exception);
        easyUAMonitoredItemChangedEventArgs.Exception = exception;
        // A license failure overrides the notification: the data is cleared and the license
        // exception is reported instead.
        easyUAMonitoredItemChangedEventArgs.AttributeData = null;
    }
}

#endregion


#region Public methods

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Browses UA nodes from a UA server.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

public void BrowseNodes(
    [NotNull] UAEndpointDescriptor endpointDescriptor,
    [NotNull] UANodeDescriptor nodeDescriptor,
    [NotNull] UABrowseParameters browseParameters,
    [NotNull] EasyUAAdaptableParameters adaptableParameters,
    [CanBeNull] out System.Exception exception,
    [CanBeNull] out UANodeElementCollection nodeElementCollection,
    [NotNull] out List<System.Exception> warnings)
{
    // Assume no warnings (will be initially filled with warnings collected while retrieving the session).
    warnings = new List<System.Exception>();

    // Check possible license failure
    System.Exception exceptionLocal = CheckLicenseValidity();
    if (exceptionLocal != null)
    {
        // No license, generate error
        // ReSharper disable once ExceptionNotThrown
        nodeElementCollection = null;
        exception = exceptionLocal;
        return;
    }

    // Check for an empty request
    if (browseParameters.NodeClasses == UANodeClass.Undefined)
    {
        nodeElementCollection = new UANodeElementCollection();
        exception = null;
        return;
    }

    // The session is requested before try, so if the request throws there is no lease to release.
    UASmartSession smartSession = RequestSmartSession(endpointDescriptor, adaptableParameters);
    try
    {
        smartSession.BrowseNodes(nodeDescriptor, browseParameters, out exception, out nodeElementCollection, out warnings);
    }
    finally
    {
        // Release the session.
        ReleaseSmartSession(smartSession);
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Calls UA methods from UA servers.
/// </summary>
/// <remarks>
/// The <see cref="EasyUAEngine"/> class itself maintains no state, so the instance
/// does not have to be locked during the call, even if it is asynchronous.
/// </remarks>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public ValueArrayResult[] CallMethods(
    [NotNull] UACallArguments[] callArgumentsArray,
    [NotNull] EasyUAAdaptableParameters adaptableParameters)
{
    int count = callArgumentsArray.Length;

    // Check for an empty request.
    if (count == 0)
    {
        // Empty requests return before the license check and before connecting, so they never fail
        // on licensing.
        return new ValueArrayResult[0];
    }

    var valueArrayResultArray = new ValueArrayResult[count];

    // Check possible license failure.
    System.Exception exceptionLocal = CheckLicenseValidity();
    if (exceptionLocal != null)
    {
        // No license, generate error
        for (int index = 0; index < count; index++)
        {
            valueArrayResultArray[index] = new ValueArrayResult(callArgumentsArray[index].State, exceptionLocal,
                UAUtilities.GetErrorCodeForException(exceptionLocal));
        }
        // Under a license failure every element gets the same exception, and no session is
        // requested or connected.
        return valueArrayResultArray;
    }

    // Establish connection on both managed and internal sides.
    ExternalConnect();

    // Produce a list of unique smart session / list of UA calls pairs.
    // In such a list, the arguments are ordered the same way as in the original callArgumentsArray.
    var uniqueSessionList =
        new Dictionary<UASmartSession, List<KeyValuePair<int, UACallArguments>>>();
    for (int index = 0; index < count; index++)
    {
        // Request the smart session based on the endpoint information.
        UASmartSession smartSession = RequestSmartSession(callArgumentsArray[index].EndpointDescriptor, adaptableParameters);

        // Now find a list in our session dictionary; create a new one if not found.
        List<KeyValuePair<int, UACallArguments>> list;
        if (!uniqueSessionList.TryGetValue(smartSession, out list))
        {
            list = new List<KeyValuePair<int, UACallArguments>>();
            uniqueSessionList[smartSession] = list;
        }
        // Add a record in the list.
        list.Add(new KeyValuePair<int, UACallArguments>(index, callArgumentsArray[index]));
    }

    // Sessions are released in finally so a failing worker does not leak the leases already taken.
    try
    {
        // Call the worker to do the actual job.
        Call(uniqueSessionList, valueArrayResultArray);
    }
    finally
    {
        // Release the sessions.

        // Browse through all sessions.
        // Note that we use release once for each *call* list in which the session is used,
        // not just once for a session.
        // Nevertheless, the smart session implements all internal synchronization properly.
        foreach (KeyValuePair<UASmartSession, List<KeyValuePair<int, UACallArguments>>> pair in uniqueSessionList)
        {
            UASmartSession smartSession = pair.Key;
            List<KeyValuePair<int, UACallArguments>> list = pair.Value;
            // One release per list entry matches the one RequestSmartSession call per array
            // element made above.
            for (int index = 0; index < list.Count; index++)
            {
                // Release the session.
                ReleaseSmartSession(smartSession);
            }
        }
    }

    return valueArrayResultArray;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Changes the subscription and monitoring parameters of existing monitored items.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

public void ChangeMonitoredItems(
    [NotNull] EasyUAClient easyClient,
    [NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
{
    // Check for an empty request.
    int count = subscriptionChangeArgumentsArray.Length;
    if (count == 0) return;

    lock (Serialize)
    {
        // Find the items first.
        var easyMonitoredItems = new EasyUAMonitoredItem[count];
        for (int outerIndex = 0; outerIndex < count; outerIndex++)
        {
            EasyUASubscriptionChangeArguments subscriptionChangeArguments = subscriptionChangeArgumentsArray[outerIndex];
            // All handles are checked first, so an invalid or foreign handle throws before any
            // item is changed.
            easyMonitoredItems[outerIndex] = FindMonitoredItem(easyClient, subscriptionChangeArguments.Handle);
        }

        // Now react based on whether the subscription parameters are the same or not.

        // This is only used to keep track of subscriptions which do not exist anymore, in order to release session.
        var discardedSmartSubscriptions = new UASmartSubscription[count];

        // This is only used to keep track of subscriptions which are new, in order to release session.
        var newSmartSubscriptions = new List<UASmartSubscription>(count);


        for (int outerIndex = 0; outerIndex < count; outerIndex++)
        {
            // Note that we scrape the original monitoring link parameters off before being replaced by the new ones.

            EasyUAMonitoredItem easyMonitoredItem = easyMonitoredItems[outerIndex];

            EasyUASubscriptionChangeArguments subscriptionChangeArguments = subscriptionChangeArgumentsArray[outerIndex];

            // Get those for easier coding.
            EasyUAMonitoredItemArguments monitoredItemArguments = easyMonitoredItem.MonitoredItemArguments;
            UASmartMonitoredItem smartMonitoredItem = easyMonitoredItem.SmartMonitoredItem;

            UAMonitoringEntry monitoringEntry = smartMonitoredItem.MonitoringEntry;

            UASmartSubscription oldSmartSubscription = easyMonitoredItem.SmartSubscription;

            // Mark the subscription for session release operation done at the end.
            discardedSmartSubscriptions[outerIndex] = oldSmartSubscription;

            // Lock the old collection.
            oldSmartSubscription.LockMonitoredItems();

            // Get information pertinent to the old subscription.
            UASubscriptionParameters oldSubscriptionParameters = oldSmartSubscription.SubscriptionParameters;
            UAMonitoringParameters oldMonitoringParameters = smartMonitoredItem.MonitoringEntry.MonitoringParameters;

            // Prepare the new subscription parameter (including determining the subscription/monitoring link parameters if necessary).
            UASubscriptionParameters newSubscriptionParameters = DetermineSubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters, subscriptionChangeArguments.MonitoringParameters);

            UAMonitoringParameters newMonitoringParameters = new UAMonitoringParameters(subscriptionChangeArguments.MonitoringParameters);

            // Create a monitoring entry with new parameters
            var newMonitoringEntry = new UAMonitoringEntry(monitoringEntry) {MonitoringParameters = newMonitoringParameters };

            // Compare the old and new subscription parameters.
            if (oldSubscriptionParameters == newSubscriptionParameters)
            {
                // The subscription parameters remain the same.
                if (oldMonitoringParameters != newMonitoringParameters)
                {
                    // The monitoring parameters have changed, we modify the existing subscription.
                    smartMonitoredItem.MonitoringEntry = newMonitoringEntry;
                    monitoredItemArguments.MonitoringParameters = newMonitoringParameters;
                }
            }
            else
            {
                // The subscription parameters have changed, create a new subscription.

                // The old smart session obtained when creating the monitored item.
                UASmartSession oldSmartSession = easyMonitoredItem.SmartSession;

                // Release the old smart monitored item first.
                oldSmartSubscription.ReleaseSmartMonitoredItem(smartMonitoredItem);
                easyMonitoredItem.SmartMonitoredItem = null;

                // Release the old smart subscription (not the smart session, because the engine is managing that from the "lease" side).
                oldSmartSession.ReleaseSmartSubscription(oldSmartSubscription);
                easyMonitoredItem.SmartSubscription = null;

                // Request the new smart subscription.
                UASmartSubscription newSmartSubscription = oldSmartSession.RequestSmartSubscription(newSubscriptionParameters);

                // Mark it for session release operation done at the end.
                newSmartSubscriptions.Add(newSmartSubscription);

                // Lock the new collection.
                newSmartSubscription.LockMonitoredItems();

                easyMonitoredItem.SmartSubscription = newSmartSubscription;

                // Request the new smart monitored item.
                easyMonitoredItem.SmartMonitoredItem = newSmartSubscription.RequestSmartMonitoredItem(newMonitoringEntry,
                    smart =>
                    {
                        return easyMonitoredItem;
                    });

                // Remember the new subscription parameters in the arguments structure.
                monitoredItemArguments.SubscriptionParameters = new UASubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters);

                // Remember the new monitoring parameters in the arguments structure.
                monitoredItemArguments.MonitoringParameters = newMonitoringParameters;
            }

        }

        // Now unlock subscriptions to allow monitored items release.

        discardedSmartSubscriptions.ForEach(subscription => ((UAClientSubscriptionBase)subscription).UnlockMonitoredItems());

        newSmartSubscriptions.ForEach(subscription => ((UAClientSubscriptionBase)subscription).UnlockMonitoredItems());
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Finds the monitored item with a given handle that belongs to the given client;
/// throws if the handle is invalid or belongs to another client.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public EasyUAMonitoredItem FindMonitoredItem([NotNull] EasyUAClient easyClient, int handle)
{
    EasyUAMonitoredItem easyMonitoredItem;
    bool result = _monitoredItemHandleManager.FindObject(handle, out easyMonitoredItem);
    if (!result)
    {
        throw new ArgumentException(Resource1.EasyUAEngine_MonitoredItemSubscriptionHandleIsInvalid,
            "handle");
    }

    if (easyMonitoredItem.EasyClient != easyClient)
    {
        throw new ArgumentException(
            Resource1.EasyUAEngine_MonitoredItemSubscriptionHandleBelongsToOtherClient,
            "handle");
    }

    return easyMonitoredItem;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Reads UA attribute data from UA servers.
/// </summary>
/// <remarks>
/// The <see cref="EasyUAEngine"/> class itself maintains no state, so the instance
/// does not have to be locked during the read, even if it is asynchronous.
/// </remarks>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public UAAttributeDataResult[] ReadAttributes(
    [NotNull] UAReadArguments[] readArgumentsArray,
    [NotNull] EasyUAAdaptableParameters adaptableParameters)
{
    int count = readArgumentsArray.Length;

    var attributeDataResultArray = new UAAttributeDataResult[count];

    // Check for an empty request.
    if (count == 0)
    {
        return attributeDataResultArray;
    }

    // Check possible license failure.
    System.Exception exceptionLocal = CheckLicenseValidity();
    if (exceptionLocal != null)
    {
        // No license, generate error
        for (int index = 0; index < count; index++)
        {
            attributeDataResultArray[index] = new UAAttributeDataResult(readArgumentsArray[index].State,
                exceptionLocal, UAUtilities.GetErrorCodeForException(exceptionLocal));
        }
        return attributeDataResultArray;
    }

    // Establish connection on both managed and internal sides.
    ExternalConnect();

    // Produce a list of unique smart session / list of UA reads pairs.
    // In such a list, the arguments are ordered the same way as in the original readArgumentsArray.
    var uniqueSessionList =
        new Dictionary<UASmartSession, List<KeyValuePair<int, UAReadArguments>>>();
    for (int index = 0; index < count; index++)
    {
        // Request the smart session based on the endpoint information.
        UASmartSession smartSession = RequestSmartSession(readArgumentsArray[index].EndpointDescriptor, adaptableParameters);

        // Now find a list in our session dictionary; create a new one if not found.
        List<KeyValuePair<int, UAReadArguments>> list;
        if (!uniqueSessionList.TryGetValue(smartSession, out list))
        {
            list = new List<KeyValuePair<int, UAReadArguments>>();
            uniqueSessionList[smartSession] = list;
        }
        // Add a record in the list.
        list.Add(new KeyValuePair<int, UAReadArguments>(index, readArgumentsArray[index]));
    }

    try
    {
        // Call the worker to do the actual job.
        Read(uniqueSessionList, attributeDataResultArray);
    }
    finally
    {
        // Release the sessions.

        // Browse through all sessions.
        // Note that we use release once for each *read* list in which the session is used,
        // not just once for a session.
        // Nevertheless, the smart session implements all internal synchronization properly.
        foreach (KeyValuePair<UASmartSession, List<KeyValuePair<int, UAReadArguments>>> pair in uniqueSessionList)
        {
            UASmartSession smartSession = pair.Key;
            List<KeyValuePair<int, UAReadArguments>> list = pair.Value;
            for (int index = 0; index < list.Count; index++)
            {
                // Release the session.
                ReleaseSmartSession(smartSession);
            }
        }
    }

    return attributeDataResultArray;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Reads UA attribute values from UA servers.
/// </summary>
/// <remarks>
/// The <see cref="EasyUAEngine"/> class itself maintains no state, so the instance
/// does not have to be locked during the read, even if it is asynchronous.
/// </remarks>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public ValueResult[] ReadAttributeValues(
    [NotNull] UAReadArguments[] readArgumentsArray,
    [NotNull] EasyUAAdaptableParameters adaptableParameters)
{
    // Read failures and non-good status codes are turned into exception results by
    // MakeValueResult.
    UAAttributeDataResult[] attributeDataResultArray = ReadAttributes(readArgumentsArray, adaptableParameters);

    int count = attributeDataResultArray.Length;
    var valueResultArray = new ValueResult[count];

    for (int index = 0; index < count; index++)
    {
        UAAttributeDataResult attributeDataResult = attributeDataResultArray[index];
        valueResultArray[index] = MakeValueResult(attributeDataResult);
    }

    return valueResultArray;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Starts reporting data changes for a particular attribute of a particular node.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[NotNull]
public int[] SubscribeMonitoredItems(
    [NotNull] EasyUAClient easyClient,
    [NotNull] EasyUAMonitoredItemArguments[] monitorArgumentsArray,
    [NotNull] EasyUAAdaptableParameters adaptableParameters)
{
    // Check for an empty request
    if (monitorArgumentsArray.Length == 0)
        return new int[0];

    // Establish connection on both managed and internal sides.
    ExternalConnect();

    lock (Serialize)   // synchronize with own object
    {
        var results = new int[monitorArgumentsArray.Length];

        var uniqueSessionList = new HashSet<UASmartSession>();

        // Create an array of UASmartSubscription and fill it in the first loop.
        var smartSubscriptions = new UASmartSubscription[monitorArgumentsArray.Length];

        // The first loop doesn't make any calls to UA servers, just prepares all data structures by maintaining a list
        // of required sessions (and performs other preparations as well).
        for (int index = 0; index < monitorArgumentsArray.Length; index++)
        {
            // We need to generate subscription and monitoring parameters.
            EasyUAMonitoredItemArguments monitoredItemArguments = monitorArgumentsArray[index];
            UASubscriptionParameters subscriptionParameters = DetermineSubscriptionParameters(
                monitoredItemArguments.SubscriptionParameters, monitoredItemArguments.MonitoringParameters);

            // Create UASmartMonitoredItem creation parameters
            UANodeDescriptor nodeDescriptor = monitoredItemArguments.NodeDescriptor;
            var monitoringEntry = new UAMonitoringEntry(
                new UANodeDescriptor(nodeDescriptor),
                monitoredItemArguments.AttributeId,
                new UAIndexRangeList(monitoredItemArguments.IndexRangeList),
                    new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters));

            UASmartSession smartSession = RequestSmartSession(monitoredItemArguments.EndpointDescriptor, adaptableParameters);
            // A HashSet is used so each involved session is connected only once, although a lease
            // is taken per item.
            uniqueSessionList.Add(smartSession);

            UASmartSubscription smartSubscription = smartSession.RequestSmartSubscription(subscriptionParameters);
            smartSubscriptions[index] = smartSubscription;

            // Lock the collection so it doesn't change until monitored items are inserted. Lock is released after operation
            // finishes, async or not.
            smartSubscription.LockMonitoredItems();

            // The factory builds the EasyUAMonitoredItem as the smart item's State;
            // OnMonitoredItemNotification casts State back to this type.
            UASmartMonitoredItem smartMonitoredItem = smartSubscription.RequestSmartMonitoredItem(monitoringEntry, smart => new EasyUAMonitoredItem(easyClient, smartSession, smartSubscription, smart, monitoredItemArguments));

            // note that EasyMonitoredItem was created by using the smart monitored item's state being constructed
            var easyMonitoredItem = (EasyUAMonitoredItem)smartMonitoredItem.State;

            // Allocate monitor handle
            int handle = _monitoredItemHandleManager.AllocateHandle(easyMonitoredItem);

            // Save handle in EasyUAMonitoredItem
            easyMonitoredItem.Handle = handle;

            results[index] = handle;
        }

        // Unlocking before connecting lets the subscriptions create their queued items on the
        // server.
        smartSubscriptions.ForEach(smartSubscription => ((UAClientSubscriptionBase)smartSubscription).UnlockMonitoredItems());

        // Now issue "external connect" on all involved sessions without waiting for the result. This way, this operation starts immediately,
        // and the client gets results via monitored item notification callback events.
        foreach (UASmartSession smartSession in uniqueSessionList)
        {
            // Note that for this API, an async completion time of zero milliseconds is actually OK.
            System.Exception exception;
            ((UAClientSessionBase)smartSession).ExternalConnect(0, out exception);
        }

        // Good.
        return results;
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Stops reporting data changes for a particular attribute-changed event.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

public void UnsubscribeMonitoredItems(
    [NotNull] EasyUAClient easyClient,
    [NotNull] int[] handleArray)
{
    int count = handleArray.Length;

    // Check for an empty request.
    if (count == 0)
    {
        return;
    }

    lock (Serialize)    // synchronize with own object
    {
        var easyMonitoredItems = new EasyUAMonitoredItem[count];
        for (int index = 0; index < count; index++)
        {
            // All handles are checked first, so a bad handle throws before anything is released.
            easyMonitoredItems[index] = FindMonitoredItem(easyClient, handleArray[index]);
        }

        // This is only used to keep track of subscriptions which do not exist anymore, in order to release session.
        var discardedSmartSubscriptions = new UASmartSubscription[count];

        for (int index = 0; index < count; index++)
        {
            EasyUAMonitoredItem easyMonitoredItem = easyMonitoredItems[index];

            UASmartMonitoredItem smartMonitoredItem = easyMonitoredItem.SmartMonitoredItem;
            UASmartSubscription smartSubscription = easyMonitoredItem.SmartSubscription;

            discardedSmartSubscriptions[index] = smartSubscription;

            // Lock the collection so it doesn't change until monitored items are removed. Lock is released after operation
            // finishes, async or not.
            ((UAClientSubscriptionBase)smartSubscription).LockMonitoredItems();

            smartSubscription.ReleaseSmartMonitoredItem(smartMonitoredItem);

            // Release the smart session from the subscription.
            UASmartSession session = easyMonitoredItem.SmartSession;
            session.ReleaseSmartSubscription(smartSubscription);

            // Release the smart session from us.
            ReleaseSmartSession(session);
        }

        discardedSmartSubscriptions.ForEach(subscription => ((UAClientSubscriptionBase)subscription).UnlockMonitoredItems());

        // Deallocate the monitor handles
        for (int index = 0; index < count; index++)
        {
            // Handles are freed last, after the items have been released and their subscriptions
            // unlocked.
            _monitoredItemHandleManager.FreeExistingHandle(handleArray[index]);
        }
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Writes UA attribute values to UA servers.
/// </summary>
/// <remarks>
/// The <see cref="EasyUAEngine"/> class itself maintains no state, so the instance
/// does not have to be locked during the write, even if it is asynchronous.
/// </remarks>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public UAWriteResult[] WriteAttributes(
    [NotNull] UAWriteArguments[] writeArgumentsArray,
    [NotNull] EasyUAAdaptableParameters easyUAAdaptableParameters)
{
    int count = writeArgumentsArray.Length;

    var writeResultArray = new UAWriteResult[count];

    // Check for an empty request.
    if (count == 0)
    {
        return writeResultArray;
    }

    // Check possible license failure.
    System.Exception exceptionLocal = CheckLicenseValidity();
    if (exceptionLocal != null)
    {
        // No license, generate error
        for (int index = 0; index < count; index++)
        {
            writeResultArray[index] = new UAWriteResult(writeArgumentsArray[index].State, exceptionLocal,
                UAUtilities.GetErrorCodeForException(exceptionLocal));
        }
        return writeResultArray;
    }

    // Establish connection on both managed and internal sides.
    ExternalConnect();

    // Produce a list of unique smart session / list of UA writes pairs.
    // In such a list, the arguments are ordered the same way as in the original writeArgumentsArray.
    var uniqueSessionList =
        new Dictionary<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>>();
    for (int index = 0; index < count; index++)
    {
        // Request the smart session based on the endpoint information.
        EasyUASession session = (EasyUASession)RequestSmartSession(writeArgumentsArray[index].EndpointDescriptor, easyUAAdaptableParameters);

        // Now find a list in our session dictionary; create a new one if not found.
        List<KeyValuePair<int, UAWriteArguments>> list;
        if (!uniqueSessionList.TryGetValue(session, out list))
        {
            list = new List<KeyValuePair<int, UAWriteArguments>>();
            uniqueSessionList[session] = list;
        }
        // Add a record in the list.
        list.Add(new KeyValuePair<int, UAWriteArguments>(index, writeArgumentsArray[index]));
    }

    try
    {
        // Call the worker to do the actual job.
        Write(uniqueSessionList, writeResultArray);
    }
    finally
    {
        // Release the sessions.

        // Browse through all sessions.
        // Note that we use release once for each *write* list in which the session is used,
        // not just once for a session.
        // Nevertheless, the smart session implements all internal synchronization properly.
        foreach (KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>> pair in uniqueSessionList)
        {
            UASmartSession smartSession = pair.Key;
            List<KeyValuePair<int, UAWriteArguments>> list = pair.Value;
            for (int index = 0; index < list.Count; index++)
            {
                // Release the session.
                ReleaseSmartSession(smartSession);
            }
        }
    }
    return writeResultArray;
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Writes UA attribute values to UA servers.
/// </summary>
/// <remarks>
/// The <see cref="EasyUAEngine"/> class itself maintains no state, so the instance
/// does not have to be locked during the write, even if it is asynchronous.
/// </remarks>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public UAWriteResult[] WriteAttributeValues(
    [NotNull] UAWriteValueArguments[] writeValueArgumentsArray,
    [NotNull] EasyUAAdaptableParameters adaptableParameters)
{
    // Convert the array with write value arguments into an array of the write arguments.
    int count = writeValueArgumentsArray.Length;
    var writeArgumentsArray = new UAWriteArguments[count];

    for (int index = 0; index < count; index++)
    {
        UAWriteValueArguments writeValueArguments = writeValueArgumentsArray[index];
        UAWriteArguments writeArguments = new UAWriteArguments(writeValueArguments.EndpointDescriptor,
            writeValueArguments.NodeDescriptor)
        {
            State = writeValueArguments.State,
            AttributeId = writeValueArguments.AttributeId,
            IndexRangeList = writeValueArguments.IndexRangeList,
            AttributeData = { Value = writeValueArguments.Value },
            ValueType = writeValueArguments.ValueType,
        };
        writeArgumentsArray[index] = writeArguments;
    }
    return WriteAttributes(writeArgumentsArray, adaptableParameters);
}

#endregion


#region Public properties

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Gets the <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/> with information about the license.
/// </summary>
////////////////////////////////////////////////////////////////////////////////

[NotNull]
public Dictionary<string, Object> LicenseInfo
{
    get
    {
        License license = Licensing.License;
        return license.InfoDictionary;
    }
}

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Gets EasyUASmartClientAdaptableParameters for this instance.
/// </summary>
////////////////////////////////////////////////////////////////////////////////
[NotNull]
public EasyUAAdaptableParameters AdaptableParameters
{
    get
    {
        // The isolator is always the EasyUAAdaptableParameters made by CreateClientIsolator.
        return (EasyUAAdaptableParameters)ClientIsolator;
    }
}
#endregion

}

}
