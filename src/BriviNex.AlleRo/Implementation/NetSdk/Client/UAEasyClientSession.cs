/*
 * Runs batched browse and method-call operations on one OPC UA server connection and reports
 * connection changes to the engine. Each list method takes pairs of a caller slot index and
 * arguments and builds one entry per pair in list order. It makes a single BrowseNodes or
 * CallMethods call, then writes each result, with the caller's State and warnings, into the
 * caller's array at the pair's key. The Begin variants run the same method on Parallelism.Maximum
 * and invoke the callback when it finishes. EasyClientEngine follows the base Engine on every
 * engine change, and connected-condition changes are passed on to it.
 */
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

/// <summary>
/// A connection to an OPC-UA server.
/// </summary>
internal sealed partial class UAEasyClientSession : UASmartClientSession
{
    #region Constants

    private const string TraceSourceName = "BriviNex.EasyOpc.UA.UAEasyClientSession";

    private const string DataTypesTraceSourceName = "BriviNex.EasyOpc.UA.UAEasyClientSession.DataTypes";

    #endregion


    #region Construction and destruction

    /// <summary>
    /// Creates an instance of the class with specified service provider
    /// and session key.
    /// </summary>
    /// <param name="serviceProvider">The service provider.</param>
    /// <param name="smartClientSessionKey">The smart client session key.</param>
    public UAEasyClientSession([NotNull] IServiceProvider serviceProvider, [NotNull] UASmartClientSessionKey smartClientSessionKey)
        : base(serviceProvider.PassThroughNonNull(nameof(serviceProvider)), smartClientSessionKey.PassThroughNonNull(nameof(smartClientSessionKey)))
    {
        // Nothing else for now
    }
    #endregion


    #region Public properties

    /// <summary>
    /// The client engine using the session.
    /// </summary>
    /// <remarks>
    /// If not provided exactly right at the session creation time, it may be <c>null</c>.
    /// </remarks>
    [CanBeNull]
    public UAEasyClientEngine EasyClientEngine { get; private set; }

    #endregion


    #region Methods

    /// <summary>
    /// Begins to do the browse operation on the list.
    /// </summary>
    /// <param name="browseList">The "input" array with browse arguments.</param>
    /// <param name="nodeElementCollectionResultArray">The "output" array for the results.</param>
    /// <param name="userCallback">The user callback to be called when the operation finishes.</param>
    /// <returns>The async result through which the results can be obtained.</returns>
    [NotNull]
    public IAsyncResult BeginBrowseList
    (
        [NotNull] List<KeyValuePair<int, UABrowseArguments>> browseList,
        [NotNull, ItemCanBeNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray,
        [CanBeNull] AsyncCallback userCallback
    )
    {
        // Checked here as well as in BrowseList, so a null argument is caught before the work is
        // scheduled.
        browseList.RequiresAll(pair => pair.Value is not null, nameof(browseList));

        // nodeElementCollectionResultArray is filled by the background work, and is complete only
        // once the returned async result completes.
        return Parallelism.Maximum.Start(() => BrowseList(browseList, nodeElementCollectionResultArray), userCallback);
    }

    /// <summary>
    /// Executes multiple browse operations at a single call.
    /// </summary>
    /// <param name="browseList">The "input" array with browse arguments.</param>
    /// <param name="nodeElementCollectionResultArray">The "output" array for the results.</param>
    public void BrowseList
    (
        [NotNull] List<KeyValuePair<int, UABrowseArguments>> browseList,
        [NotNull, ItemCanBeNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray
    )
    {
        browseList.RequiresAll(pair => pair.Value is not null, nameof(browseList));

        int length = browseList.Count;

        UAClientSession.BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", nameof(BrowseList), length);

        // Entry i is the i-th pair of the list, whatever its key, and the arrays from BrowseNodes
        // follow the same positions. For browseList [(5, a), (2, b)], b is entry 1 and its result
        // goes to slot 2.
        UABrowseEntry[] argumentArray = new UABrowseEntry[length];
        int i = 0;
        foreach (var browseArguments in browseList.Select(indicesAndBrowseArguments => indicesAndBrowseArguments.Value))
        {
            UABrowseEntry argument = new UABrowseEntry(browseArguments.NodeDescriptor, browseArguments.BrowseParameters);
            argumentArray[i] = argument;
            i++;
        }

        BrowseNodes(argumentArray, out Exception[] exceptionArray, out UANodeElementCollection[] nodeElementCollectionArray, out List<Exception>[] warningsArray);

        i = 0;
        foreach (var indicesAndBrowseArguments in browseList)
        {
            var browseArguments = indicesAndBrowseArguments.Value;
            var result = UANodeElementCollectionResult.Create(exceptionArray[i], nodeElementCollectionArray[i], browseArguments.State);
            var resultWarnings = warningsArray[i];
            result.Diagnostics = new ExceptionCollection(resultWarnings);
            // Slots whose index is not a key in browseList are left untouched.
            nodeElementCollectionResultArray[indicesAndBrowseArguments.Key] = result;
            i++;
        }
    }

    /// <summary>
    /// With no types, the input array itself is passed on. Otherwise each position with a non-null
    /// expected type is converted by UAClientServerEngine.ConvertValue; positions with a null type,
    /// or beyond the end of types, are copied as they are. For three arguments and two types, the
    /// third goes through unconverted. The first conversion failure stops the loop and returns its
    /// exception with a null output.
    /// </summary>
    [CanBeNull]
    private static Exception ConvertArgumentArray
    (
        [NotNull, ItemCanBeNull] object[] argumentArray,
        [CanBeNull, ItemNotNull] IList<Type> types,
        [ItemCanBeNull] [CanBeNull] out object[] convertedArgumentArray
    )
    {
        if (types is null)
        {
            convertedArgumentArray = argumentArray;
            return null;
        }

        int length = argumentArray.Length;
        object[] array = new object[length];
        for (int i = 0; i < length; i++)
        {
            object convertedValue;
            var expectedType = (i < types.Count) ? types[i] : null;
            if (expectedType is not null)
            {
                var exception = UAClientServerEngine.ConvertValue(argumentArray[i], expectedType, out convertedValue);
                if (exception is not null)
                {
                    convertedArgumentArray = null;
                    return exception;
                }
            }
            else
            {
                convertedValue = argumentArray[i];
            }

            array[i] = convertedValue;
        }

        convertedArgumentArray = array;
        return null;
    }

    [NotNull]
    public IAsyncResult BeginCallList
    (
        [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
        [NotNull, ItemCanBeNull] ValueArrayResult[] valueArrayResultArray,
        [CanBeNull] AsyncCallback userCallback
    )
    {
        // Runs CallList in the background and invokes userCallback when it finishes;
        // valueArrayResultArray is filled by that work.
        return Parallelism.Maximum.Start(() => CallList(callList, valueArrayResultArray), userCallback);
    }

    /// <summary>
    /// Works in two passes. Calls whose inputs fail conversion get a failed result at once and are
    /// left out of the server call. The rest go into keyList and callEntryList, which stay aligned,
    /// so result i of CallMethods belongs to keyList[i] and is written at its key.
    /// </summary>
    public void CallList
    (
        [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
        [NotNull, ItemCanBeNull] ValueArrayResult[] valueArrayResultArray
    )
    {
        //
        // Parameterize UACallEntry array (on client side).
        //
        var keyList = new List<KeyValuePair<int, UACallArguments>>();
        var callEntryList = new List<UACallEntry>();
        foreach (var pair in callList)
        {
            var arguments = pair.Value;
            var inputTypes = arguments.InputTypes;
            object[] convertedInputArguments;
            var exception = ConvertArgumentArray(arguments.InputArguments, inputTypes, out convertedInputArguments);
            if (exception is not null)
            {
                ValueArrayResult result = new ValueArrayResult(arguments.State, exception);
                valueArrayResultArray[pair.Key] = result;
            }
            else
            {
                UACallEntry callEntry = new UACallEntry(arguments.NodeDescriptor, arguments.MethodNodeDescriptor, convertedInputArguments);
                keyList.Add(pair);
                callEntryList.Add(callEntry);
            }
        }

        if (callEntryList.Count == 0)
        {
            // When every conversion failed, no server call is made.
            return;
        }

        //
        // Make the call (on client side).
        //
        UACallEntry[] callArray = callEntryList.ToArray();
        CallMethods(callArray, out Exception[] exceptionArray, out object[][] outputArgumentsArray, out List<Exception>[] warningsArray);

        //
        // Process the results (on client side).
        //
        int i = 0;
        foreach (var pair in keyList)
        {
            ValueArrayResult result;
            var arguments = pair.Value;
            var exception = exceptionArray[i];
            // Output arguments are taken only on success; either way the warnings are attached.
            if (exception is null)
            {
                result = new ValueArrayResult(arguments.State, outputArgumentsArray[i]);
            }
            else
            {
                result = new ValueArrayResult(arguments.State, exception);
            }
            var resultWarnings = warningsArray[i];
            result.Diagnostics = new ExceptionCollection(resultWarnings);
            valueArrayResultArray[pair.Key] = result;
            i++;
        }
    }

    #endregion


    #region Overridden methods

    /// <summary>
    /// Called when the value of the <see cref="UASessionBase.ConnectedCondition"/> property changes.
    /// </summary>
    /// <param name="connectedConditionChangedEventArgs">The event data.</param>
    protected override void OnConnectedConditionChanged(ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
    {
        // Base handling runs first. The event is forwarded only while an engine is set; otherwise
        // it is built and dropped.
        base.OnConnectedConditionChanged(connectedConditionChangedEventArgs);
        EasyUAServerConditionChangedEventArgs easyConditionChangedEventArgs = MakeServerConditionChangedEventArgs(connectedConditionChangedEventArgs);
        EasyClientEngine?.SessionServerConditionChanged(this, easyConditionChangedEventArgs);
    }

    /// <summary>
    /// Called when the engine changes.
    /// </summary>
    /// <param name="oldValue">The old value.</param>
    protected override void OnEngineChange(UAClientServerEngineBase oldValue)
    {
        base.OnEngineChange(oldValue);
        // The direct cast needs Engine to be a UAEasyClientEngine or null; any other engine type
        // throws InvalidCastException here.
        EasyClientEngine = (UAEasyClientEngine)Engine;
    }
    #endregion


    #region Private methods

    /// <summary>
    /// When the session has no communication profile of its own, the one from the effective
    /// endpoint selection policy is reported.
    /// </summary>
    [NotNull]
    private EasyUAServerConditionChangedEventArgs MakeServerConditionChangedEventArgs
    ([NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
    {
        // ReSharper disable once InconsistentNaming
        return new EasyUAServerConditionChangedEventArgs(connectedConditionChangedEventArgs, EndpointDescriptor,
            CommunicationProfile ?? EffectiveEndpointSelectionPolicy.CommunicationProfile);
    }
    #endregion


    #region Object invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Nothing else for now
    }
    #endregion
}
