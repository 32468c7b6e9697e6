using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Engine
{
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Provides engine-level access to all basic OPC UA operations.
    /// </summary>
    /// <remarks>
    /// This class is a singleton, in the sense that only one instance of the class exists for every application domain.
    /// The instance can be accessed using the <see cref="Instance"/> property.
    /// <para>
    /// The <see cref="EasyUAEngine"/> class is a wrapper object around the OPC UA engine, that provides access to the individual
    /// UA operations that can be performed on the engine level. The OPC UA engine itself is implemented by the
    /// <see cref="UAClientEngine"/> class. This wrapper object allows the UA operations to be performed seamlessly without
    /// the customer having to deal with explicit connection handling and other aspects of the <see cref="UAClientEngine"/> class.
    /// The easy-to-use class structure and the clear separation between the wrapper objects and the original OPC UA engine
    /// also makes the library component structure clearer.
    /// </para>
    /// <para>Considerations for multi-threaded programs:</para>
    /// <para>
    /// All the instance members of this class can be called from any thread, but none of the members can be
    /// called from callback handlers that the class may invoke internally.
    /// </para>
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.Security.SecuritySafeCritical]
    internal sealed class EasyUAEngine : EasyUAEngineBase, IEasyUAEngine
    {
        /// <summary>
        /// Written only under SyncRoot inside Instance, and never cleared in the code shown here.
        /// </summary>
        [CanBeNull]
        private static volatile EasyUAEngine _instance;

        [NotNull]
        private static readonly object SyncRoot = new object();

        [NotNull]
        private readonly HandleManager<EasyUAMonitoredItem> _monitoredItemHandleManager = new HandleManager<EasyUAMonitoredItem>();

        /// <summary>
        /// Initializes the <b>static</b> instance of the <see cref="EasyUAEngine"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static EasyUAEngine()
        {
            // Set before any instance exists, because the Create*Parameters overrides read these
            // properties when the engine creates its parameters.
            DefaultAdaptableParameters = EasyUAAdaptableParameters.Default;
            DefaultSharedParameters = EasyUASharedParameters.Default;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAEngine"/> class.
        /// </summary>
        private EasyUAEngine()
        {
        }

        /// <summary>
        /// Gets or sets the default UA Client adaptable parameters used for new <see cref="EasyUAClient"/> objects.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyUAAdaptableParameters DefaultAdaptableParameters { get; set; }

        /// <summary>
        /// Gets or sets the default UA Client shared parameters
        /// used for new UA Client objects.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static EasyUASharedParameters DefaultSharedParameters { get; set; }

        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves the singleton object that represents the OPC UA engine.
        /// </summary>
        /// <remarks>
        /// This singleton object is instantiated lazily, but only once; all callers get the same object.
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyUAEngine Instance
        {
            get
            {
                // Double-checked locking. The volatile field lets the first check run without the
                // lock, and the second check under SyncRoot stops two threads from each creating
                // an instance.
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new EasyUAEngine();
                        }
                    }
                }

                return _instance;
            }
        }

        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Creates a new instance of the <see cref="UAMonitoringParameters"/> class.
        /// </summary>
        [NotNull]
        public static UAMonitoringParameters CreateMonitoringParameters()
        {
            // Returns the shared Default object itself rather than a new one.
            return UAMonitoringParameters.Default;
        }

        [NotNull]
        public static UASubscriptionParameters CreateSubscriptionParameters()
        {
            return new UASubscriptionParameters(0);
        }

        [NotNull]
        private static IAsyncResult BeginCallList([NotNull] UASmartSession smartSession,
            [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
            [NotNull] ValueArrayResult[] valueArrayResultArray,
            [CanBeNull] AsyncCallback userCallback,
            [CanBeNull] object stateObject)
        {
            Action<UASmartSession, List<KeyValuePair<int, UACallArguments>>, ValueArrayResult[]> action = CallList;
            // The call is queued with BeginInvoke. The matching EndInvoke is done in Call, which
            // casts AsyncResult.AsyncDelegate back to this exact delegate type, so the two
            // signatures must match.
            return action.BeginInvoke(smartSession, callList, valueArrayResultArray, userCallback, stateObject);
        }

        [NotNull]
        private static IAsyncResult BeginReadList([NotNull] UASmartSession smartSession,
            [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
            [NotNull] UAAttributeDataResult[] attributeDataResultArray,
            [CanBeNull] AsyncCallback userCallback,
            [CanBeNull] object stateObject)
        {
            Action<UASmartSession, List<KeyValuePair<int, UAReadArguments>>, UAAttributeDataResult[]> action = ReadList;
            // The delegate type here must match the cast in Read, where EndInvoke is called.
            return action.BeginInvoke(smartSession, readList, attributeDataResultArray, userCallback, stateObject);
        }

        [NotNull]
        private static IAsyncResult BeginWriteList([NotNull] EasyUASession session,
            [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
            [NotNull] UAWriteResult[] writeResultArray,
            [CanBeNull] AsyncCallback userCallback,
            [CanBeNull] object stateObject)
        {
            Action<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>, UAWriteResult[]> action = WriteList;
            // The delegate type here must match the cast in Write, where EndInvoke is called.
            return action.BeginInvoke(session, writeList, writeResultArray, userCallback, stateObject);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        private static void Call([NotNull] ICollection<KeyValuePair<UASmartSession, List<KeyValuePair<int, UACallArguments>>>> callListDictionary, [NotNull] ValueArrayResult[] valueArrayResultArray)
        {
            // Optimization - if there is only one smart session, we can avoid creating threads
            if (callListDictionary.Count == 1)
            {
                var pair = callListDictionary.First();
                UASmartSession smartSession = pair.Key;
                List<KeyValuePair<int, UACallArguments>> callList = pair.Value;
                // With a single session the work runs on the calling thread, and any exception
                // reaches the caller directly.
                BriviNex.EasyOpc.UA.Engine.EasyUAEngine.CallList(smartSession, callList, valueArrayResultArray);
                return;
            }

            var asyncWaitHandles = new List<WaitHandle>();
            var asyncResults = new List<IAsyncResult>();
            foreach (KeyValuePair<UASmartSession, List<KeyValuePair<int, UACallArguments>>> pair in callListDictionary)
            {
                UASmartSession smartSession = pair.Key;
                List<KeyValuePair<int, UACallArguments>> callList = pair.Value;
                IAsyncResult result = BeginCallList(smartSession, callList, valueArrayResultArray, null, null);
                asyncWaitHandles.Add(result.AsyncWaitHandle);
                asyncResults.Add(result);
            }
            // The result array is shared by all workers. Each index belongs to exactly one
            // session's list, so every worker writes only its own slots. EndInvoke is called for
            // each worker after the wait so that an exception thrown on a worker thread is
            // rethrown here.
            bool success = WaitHandleUtilities.WaitAllBetter(asyncWaitHandles.ToArray());
            foreach (IAsyncResult asyncResult in asyncResults)
            {
                ((Action<UASmartSession, List<KeyValuePair<int, UACallArguments>>, ValueArrayResult[]>)((AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
            }
        }

        private static void CallList([NotNull] UASmartSession smartSession,
            [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
            [NotNull] ValueArrayResult[] valueArrayResultArray)
        {
            var validIndexToCallArgumentsPairs = new List<KeyValuePair<int, UACallArguments>>();
            var callEntryList = new List<UACallEntry>();
            foreach (KeyValuePair<int, UACallArguments> indexAndCallArguments in callList)
            {
                UACallArguments callArguments = indexAndCallArguments.Value;
                Type[] inputTypes = callArguments.InputTypes;
                object[] argumentArray;
                Exception exception = ConvertArgumentArray(callArguments.InputArguments, inputTypes, out argumentArray);
                if (exception != null)
                {
                    var errorResult = new ValueArrayResult(
                        callArguments.State, exception, exception.GetErrorCodeForException());
                    // A conversion failure fills the caller's slot at once, and the call is left
                    // out of the request to the server.
                    valueArrayResultArray[indexAndCallArguments.Key] = errorResult;
                    continue;
                }
                var entry = new UACallEntry(
                    callArguments.NodeDescriptor,
                    callArguments.MethodNodeDescriptor,
                    argumentArray);
                validIndexToCallArgumentsPairs.Add(indexAndCallArguments);
                callEntryList.Add(entry);
            }

            // If every call failed conversion, the server is not contacted. All slots for this
            // session have already been filled with errors.
            if (callEntryList.Count == 0)
            {
                return;
            }

            UACallEntry[] uaCallEntryArray = callEntryList.ToArray();
            Exception[] exceptionArray;
            object[][] resultsPerCallEntry;
            List<Exception>[] outcomesPerCallEntry;
            smartSession.CallMethods(uaCallEntryArray, out exceptionArray, out resultsPerCallEntry, out outcomesPerCallEntry);

            // exceptionArray, resultsPerCallEntry and outcomesPerCallEntry line up with
            // uaCallEntryArray, which holds only the calls whose arguments converted.
            // validEntryIndex walks those arrays, while Key points back to the caller's slot. A
            // call that failed conversion is skipped in both lists, so the two never drift apart.
            int validEntryIndex = 0;
            foreach (KeyValuePair<int, UACallArguments> indexAndValidCallArguments in validIndexToCallArgumentsPairs)
            {
                UACallArguments callArguments = indexAndValidCallArguments.Value;
                Exception exception = exceptionArray[validEntryIndex];
                ValueArrayResult valueArrayResult;
                if (exception == null)
                {
                    valueArrayResult = new ValueArrayResult(callArguments.State, resultsPerCallEntry[validEntryIndex]);
                }
                else
                {
                    valueArrayResult = new ValueArrayResult(
                        callArguments.State, exception, exception.GetErrorCodeForException());
                }
                valueArrayResult.Diagnostics = new ExceptionCollection(outcomesPerCallEntry[validEntryIndex]);
                valueArrayResultArray[indexAndValidCallArguments.Key] = valueArrayResult;
                validEntryIndex++;
            }
        }

        [CanBeNull]
        private static Exception ConvertArgumentArray(
            [NotNull] object[] argumentArray,
            [CanBeNull] IList<Type> types,
            [CanBeNull] out object[] convertedArgumentArray)
        {
            // Without type information the caller's own array is passed on, not a copy.
            if (types == null)
            {
                // No typing information, we do not do any conversions.
                convertedArgumentArray = argumentArray;
                return null;
            }

            int length = argumentArray.Length;
            var newValueArray = new object[length];
            for (int index = 0; index < length; index++)
            {
                object newValue;
                // When the types list is shorter than the arguments, the extra arguments are
                // passed unchanged, and a null type entry also leaves its argument as it is. For
                // example, with 3 arguments and 2 types, the third argument is not converted.
                Type type = index < types.Count ? types[index] : null;
                if (type != null)
                {
                    Exception exception = ConvertValue(argumentArray[index], type, out newValue);
                    // The first argument that fails to convert fails the whole call. No partial
                    // argument array is returned.
                    if (exception != null)
                    {
                        convertedArgumentArray = null;
                        return exception;
                    }
                }
                else
                {
                    newValue = argumentArray[index];
                }
                newValueArray[index] = newValue;
            }
            convertedArgumentArray = newValueArray;
            return null;
        }

        [CanBeNull]
        private static Exception ConvertAttributeData(
            [NotNull] UAAttributeData attributeData,
            [NotNull] Type attributeType,
            [CanBeNull] out UAAttributeData convertedAttributeData)
        {
            object value;
            Exception exception = ConvertValue(attributeData.Value, attributeType, out value);
            if (exception != null)
            {
                convertedAttributeData = null;
                return exception;
            }
            // The attribute data is copied and only Value is replaced, so the caller's
            // UAAttributeData is left as it was.
            var newAttributeData = new UAAttributeData(attributeData)
            {
                Value = value,
            };
            convertedAttributeData = newAttributeData;
            return null;
        }

        [CanBeNull]
        private static Exception ConvertValue(
            [CanBeNull] object value,
            [NotNull] Type attributeType,
            [CanBeNull] out object convertedValue)
        {
            // A string sent to a UALocalizedText attribute is wrapped with only its Text set.
            // Every other pair of value and type goes through ObjectUtilities.ChangeType.
            var stringValue = value as string;
            if (attributeType == typeof(UALocalizedText) && stringValue != null)
            {
                var localizedText = new UALocalizedText();
                localizedText.Text = stringValue;
                convertedValue = localizedText;
                return null;
            }
            else
            {
                return ObjectUtilities.ChangeType(value, attributeType, out convertedValue);
            }
        }

        [CanBeNull]
        private static Exception GetDataTypeId([NotNull] UAAttributeDataResult dataTypeResult, [CanBeNull] out UANodeId dataTypeId)
        {
            dataTypeId = null;
            Exception exception = dataTypeResult.Exception;
            if (exception != null)
            {
                return exception;
            }
            UAAttributeData dataTypeAttributeData = dataTypeResult.AttributeData;
            // We have checked that dataTypeResult.Exception is null; that exception would have been thrown otherwise.
            Debug.Assert(dataTypeAttributeData != null);
            // A result that exists but has a non-good status is treated as a failure, with the
            // status code included in the message.
            if (!dataTypeAttributeData.HasGoodStatus)
            {
                return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.EasyUAEngine_GetDataTypeId_NotGoodStatus, dataTypeAttributeData.StatusCode));
            }
            object value = dataTypeAttributeData.Value;
            if (value == null)
            {
                return new EasyUAEngineException(Resource1.EasyUAEngine_GetDataTypeId_NullValue);
            }
            // Both a null value and a value that is not a UANodeId count as errors, and the type
            // of the value found is reported.
            dataTypeId = value as UANodeId;
            if (dataTypeId == null)
            {
                    return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
                        Resource1.EasyUAEngine_GetDataTypeId_NotANodeId, value.GetType()));
            }
            return null;
        }

        [CanBeNull]
        private static Exception GetValueRank([NotNull] UAAttributeDataResult valueRankResult, out int valueRank)
        {
            valueRank = 0;
            Exception exception = valueRankResult.Exception;
            if (exception != null)
            {
                return exception;
            }
            UAAttributeData valueRankAttributeData = valueRankResult.AttributeData;
            // We have checked that valueRankResult.Exception is null; that exception would have been thrown otherwise.
            Debug.Assert(valueRankAttributeData != null);
            if (!valueRankAttributeData.HasGoodStatus)
            {
                return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.EasyUAEngine_GetValueRank_NotGoodStatus, valueRankAttributeData.StatusCode));
            }
            object valueRankValue = valueRankAttributeData.Value;
            if (valueRankValue == null)
            {
                return new EasyUAEngineException(Resource1.EasyUAEngine_GetValueRank_NullValue);
            }
            // The ValueRank attribute must be a boxed Int32. A value of any other numeric type is
            // rejected here rather than converted.
            if (!(valueRankValue is int))
            {
                return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.EasyUAEngine_GetValueRank_NotAnInt32, valueRankValue.GetType()));
            }
            var newValueRank = (int)valueRankValue;
            // Any integer that UAUtilities.IsValidValueRank rejects is reported as an error, and
            // valueRank stays 0.
            if (!UAUtilities.IsValidValueRank(newValueRank))
            {
                return new EasyUAEngineException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.EasyUAEngine_GetValueRank_NotValid, newValueRank));
            }
            valueRank = newValueRank;
            return null;
        }

        [CanBeNull]
        private static Exception GetValueType([NotNull] UAAttributeDataResult valueRankResult, [NotNull] UAAttributeDataResult dataTypeResult, [CanBeNull] out Type valueType)
        {
            valueType = null;

            int valueRank;
            Exception exception = GetValueRank(valueRankResult, out valueRank);
            if (exception != null)
            {
                return exception;
            }

            // Get data type ID
            UANodeId dataTypeId;
            exception = GetDataTypeId(dataTypeResult, out dataTypeId);
            if (exception != null)
            {
                return exception;
            }
            // Obtain type for the Variant
            Type variantType;
            // If the data type is not known, object is used, so the value is put into the Variant
            // unconverted.
            if (!UADataType.FindDataType(dataTypeId, out variantType))
            {
                variantType = typeof(object); // This forces to always push the number/string as-is into Variant
            }

            // Calculate the attribute's ValueType
            valueType = UADataType.GetValueType(variantType, valueRank);
            return null;
        }

        private static void InternalWriteList([NotNull] UASmartSession smartSession,
            [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
            [NotNull] UAWriteResult[] writeResultArray)
        {
            var validIndexToWriteArgumentsPairs = new List<KeyValuePair<int, UAWriteArguments>>();
            var writeEntryList = new List<UAWriteEntry>();
            foreach (KeyValuePair<int, UAWriteArguments> indexAndWriteArguments in writeList)
            {
                UAWriteArguments writeArguments = indexAndWriteArguments.Value;
                Type attributeType = writeArguments.AttributeType;
                UAAttributeData convertedAttributeData;
                Exception exception = ConvertAttributeData(writeArguments.AttributeData, attributeType, out convertedAttributeData);
                if (exception != null)
                {
                    var errorResult = new UAWriteResult(
                        writeArguments.State, exception, exception.GetErrorCodeForException());
                    // A write whose value cannot be converted to the attribute type gets its error
                    // now and is never sent.
                    writeResultArray[indexAndWriteArguments.Key] = errorResult;
                    continue;
                }
                var entry = new UAWriteEntry(
                    writeArguments.NodeDescriptor,
                    writeArguments.AttributeId,
                    writeArguments.IndexRangeList,
                    convertedAttributeData);
                validIndexToWriteArgumentsPairs.Add(indexAndWriteArguments);
                writeEntryList.Add(entry);
            }

            if (writeEntryList.Count == 0)
            {
                return;
            }

            UAWriteEntry[] uaWriteEntryArray = writeEntryList.ToArray();
            Exception[] exceptionArray;
            UAWriteOutcome[] uaWriteOutcomeArray;
            List<Exception>[] outcomesPerWriteEntry;
            // The returned arrays line up with uaWriteEntryArray, which holds only the writes
            // whose data converted. validEntryIndex follows them, and Key maps each result back to
            // the caller's slot.
            smartSession.WriteAttributes(uaWriteEntryArray, out exceptionArray, out uaWriteOutcomeArray, out outcomesPerWriteEntry);

            int validEntryIndex = 0;
            UAWriteOutcome[] uaWriteOutcomeArray2 = uaWriteOutcomeArray;
            // The loop below reads Clamped and CompletesAsynchronously from each outcome, which
            // relies on WriteAttributes returning an outcome for every entry, failed ones
            // included.
            Debug.Assert(uaWriteOutcomeArray2.All(outcome => outcome != null));
            foreach (KeyValuePair<int, UAWriteArguments> indexAndValidCallArguments in validIndexToWriteArgumentsPairs)
            {
                UAWriteArguments writeArguments = indexAndValidCallArguments.Value;
                Exception exception = exceptionArray[validEntryIndex];
                UAWriteOutcome uaWriteOutcome = uaWriteOutcomeArray[validEntryIndex];
                // A single constructor covers success and failure. On success the exception is
                // null, and the outcome flags are copied in either case.
                var valueArrayResult = new UAWriteResult(
                    writeArguments.State,
                    exception,
                    exception.GetErrorCodeForException())
                    {
                        Diagnostics = new ExceptionCollection(outcomesPerWriteEntry[validEntryIndex]),
                        Clamped = uaWriteOutcome.Clamped,
                        CompletesAsynchronously = uaWriteOutcome.CompletesAsynchronously
                    };
                writeResultArray[indexAndValidCallArguments.Key] = valueArrayResult;
                validEntryIndex++;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        private static void Read([NotNull] ICollection<KeyValuePair<UASmartSession, List<KeyValuePair<int, UAReadArguments>>>> readListDictionary, [NotNull] UAAttributeDataResult[] attributeDataResultArray)
        {
            // Optimization - if there is only one smart session, we can avoid creating threads
            if (readListDictionary.Count == 1)
            {
                var pair = readListDictionary.First();
                UASmartSession smartSession = pair.Key;
                List<KeyValuePair<int, UAReadArguments>> readList = pair.Value;
                // With a single session the read runs on the calling thread, with no delegate or
                // wait handle involved.
                ReadList(smartSession, readList, attributeDataResultArray);
                return;
            }

            var asyncWaitHandles = new List<WaitHandle>();
            var asyncResults = new List<IAsyncResult>();
            foreach (KeyValuePair<UASmartSession, List<KeyValuePair<int, UAReadArguments>>> pair in readListDictionary)
            {
                UASmartSession smartSession = pair.Key;
                List<KeyValuePair<int, UAReadArguments>> readList = pair.Value;
                IAsyncResult result = BeginReadList(smartSession, readList, attributeDataResultArray, null, null);
                asyncWaitHandles.Add(result.AsyncWaitHandle);
                asyncResults.Add(result);
            }
            // The workers fill disjoint slots of the shared result array, because each read index
            // was put into exactly one session's list. EndInvoke then rethrows any exception
            // raised by a worker.
            bool success = WaitHandleUtilities.WaitAllBetter(asyncWaitHandles.ToArray());
            foreach (IAsyncResult asyncResult in asyncResults)
            {
                ((Action<UASmartSession, List<KeyValuePair<int, UAReadArguments>>, UAAttributeDataResult[]>)((AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
            }
        }

        private static void ReadList([NotNull] UASmartSession smartSession,
            [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
            [NotNull] UAAttributeDataResult[] attributeDataResultArray)
        {
            // Every read is sent, since reads need no conversion. readEntryArray and
            // maximumAgeArray are filled in readList order, so the index into the arrays returned
            // by ReadAttributes matches the position in readList.
            var readEntryArray = new UAReadEntry[readList.Count];
            var maximumAgeArray = new double[readList.Count];
            int itemIndex = 0;
            foreach (UAReadArguments readArguments in readList.Select(indicesAndReadArguments => indicesAndReadArguments.Value))
            {
                var readEntry = new UAReadEntry(
                    readArguments.NodeDescriptor,
                    readArguments.AttributeId,
                    readArguments.IndexRangeList);
                readEntryArray[itemIndex] = readEntry;
                maximumAgeArray[itemIndex] = readArguments.ReadParameters.MaximumAge;
                itemIndex++;
            }

            Exception[] exceptionArray;
            UAAttributeData[] attributeDataArray;
            List<Exception>[] outcomesPerReadEntry;
            smartSession.ReadAttributes(readEntryArray, maximumAgeArray, out exceptionArray, out attributeDataArray,
                out outcomesPerReadEntry);

            // The second pass goes through readList in the same order as the first, so itemIndex
            // lines up with the returned arrays and Key puts each result in the caller's slot.
            itemIndex = 0;
            foreach (KeyValuePair<int, UAReadArguments> indexAndReadArguments in readList)
            {
                UAReadArguments readArguments = indexAndReadArguments.Value;
                Exception exception = exceptionArray[itemIndex];
                UAAttributeDataResult result;
                if (exception == null)
                {
                    result = new UAAttributeDataResult(readArguments.State, attributeDataArray[itemIndex]);
                }
                else
                {
                    result = new UAAttributeDataResult(
                        readArguments.State, exception, exception.GetErrorCodeForException());
                }
                List<Exception> outcomes = outcomesPerReadEntry[itemIndex];
                result.Diagnostics = new ExceptionCollection(outcomes);
                attributeDataResultArray[indexAndReadArguments.Key] = result;
                itemIndex++;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        private static void Write([NotNull] ICollection<KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>>> writeListDictionary, [NotNull] UAWriteResult[] writeResultArray)
        {
            // Optimization - if there is only one smart session, we can avoid creating threads
            if (writeListDictionary.Count == 1)
            {
                var pair = writeListDictionary.First();
                EasyUASession session = pair.Key;
                List<KeyValuePair<int, UAWriteArguments>> writeList = pair.Value;
                // With a single session the write runs synchronously on the calling thread.
                WriteList(session, writeList, writeResultArray);
                return;
            }

            var asyncWaitHandles = new List<WaitHandle>();
            var asyncResults = new List<IAsyncResult>();
            foreach (KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>> pair in writeListDictionary)
            {
                EasyUASession session = pair.Key;
                List<KeyValuePair<int, UAWriteArguments>> writeList = pair.Value;
                IAsyncResult result = BeginWriteList(session, writeList, writeResultArray, null, null);
                asyncWaitHandles.Add(result.AsyncWaitHandle);
                asyncResults.Add(result);
            }
            // Each write index is in exactly one session's list, so the parallel workers never
            // write to the same result slot. EndInvoke rethrows exceptions raised on the workers.
            bool success = WaitHandleUtilities.WaitAllBetter(asyncWaitHandles.ToArray());
            foreach (IAsyncResult asyncResult in asyncResults)
            {
                ((Action<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>, UAWriteResult[]>)((AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
            }
        }

        private static void WriteList([NotNull] EasyUASession session,
            [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
            [NotNull] UAWriteResult[] writeResultArray)
        {
            var resolveWriteList = new List<KeyValuePair<int, UAWriteArguments>>();
            var internalWriteList = new List<KeyValuePair<int, UAWriteArguments>>();
            foreach (KeyValuePair<int, UAWriteArguments> indexAndWriteArguments in writeList)
            {
                UAWriteArguments args = indexAndWriteArguments.Value;
                // Only Value attribute writes with no ValueType are sent to resolving. Every other
                // attribute, and any Value write whose type the caller already set, goes straight
                // to the write list.
                if (args.AttributeId == UAAttributeId.Value && args.ValueType == null)
                {
                    resolveWriteList.Add(indexAndWriteArguments);
                }
                else
                {
                    internalWriteList.Add(indexAndWriteArguments);
                }
            }

            // The order of these two calls matters. ResolveWriteList appends the writes whose
            // value type it has resolved to internalWriteList, so InternalWriteList must run
            // afterwards to send them together with the writes that needed no resolving.
            ResolveWriteList(session, resolveWriteList, internalWriteList, writeResultArray);
            InternalWriteList(session, internalWriteList, writeResultArray);
        }

        private static void ResolveWriteList([NotNull] EasyUASession session,
            [NotNull] List<KeyValuePair<int, UAWriteArguments>> resolveWriteList,
            [NotNull] ICollection<KeyValuePair<int, UAWriteArguments>> internalWriteList,
            [NotNull] UAWriteResult[] writeResultArray)
        {
            var writeArgumentsPerArrayIndex = new Dictionary<int, KeyValuePair<int, UAWriteArguments>>();
            var arrayReadList = new List<KeyValuePair<int, UAReadArguments>>();
            int newArrayIndex = 0;
            foreach (KeyValuePair<int, UAWriteArguments> pair in resolveWriteList)
            {
                int index = pair.Key;
                UAWriteArguments args = pair.Value;
                bool isArray = args.AttributeId == UAAttributeId.Value && args.ValueType == null;
                Type valueType;
                // The value type of a node is cached on the session. On a hit the write is
                // re-queued with that type and costs no extra reads; on a miss two reads are
                // queued and SetValueType below fills the cache for later writes to the same node.
                if (session.FindValueType(args.NodeDescriptor, out valueType))
                {
                    // A copy of the caller's arguments is changed, so the UAWriteArguments object
                    // the caller passed keeps its null ValueType.
                    var newWriteArguments = new UAWriteArguments(args);
                    newWriteArguments.ValueType = valueType;
                    UAWriteArguments arrayWriteArguments = newWriteArguments;
                    internalWriteList.Add(new KeyValuePair<int, UAWriteArguments>(index, arrayWriteArguments));
                }
                else
                {
                    // The pending write is keyed by the index of its first (ValueRank) read. Both
                    // reads are appended right after it, so every key is even and each write owns
                    // exactly two adjacent read slots.
                    writeArgumentsPerArrayIndex.AddNew(newArrayIndex, pair);
                    var valueRankArguments = new UAReadArguments(args, UAAttributeId.ValueRank);
                    valueRankArguments.State = args.State;
                    UAReadArguments arrayValueRankRead = valueRankArguments;
                    arrayReadList.Add(new KeyValuePair<int, UAReadArguments>(newArrayIndex, arrayValueRankRead));
                    newArrayIndex++;
                    var dataTypeArguments = new UAReadArguments(args, UAAttributeId.DataType);
                    dataTypeArguments.State = args.State;
                    UAReadArguments arrayDataTypeRead = dataTypeArguments;
                    arrayReadList.Add(new KeyValuePair<int, UAReadArguments>(newArrayIndex, arrayDataTypeRead));
                    newArrayIndex++;
                }
            }
            int readListCount = arrayReadList.Count;
            if (readListCount == 0)
            {
                return;
            }

            // Do actual reads, otherwise we would not have gotten here.
            var attributeDataResultArray = new UAAttributeDataResult[readListCount];
            ReadList(session, arrayReadList, attributeDataResultArray);
            Predicate<UAAttributeDataResult> validCheck = result => result != null;
            Debug.Assert(Array.TrueForAll(attributeDataResultArray, validCheck));

            // Walks the read results two at a time. ResolveWriteList queued the ValueRank read at
            // the even slot and the DataType read at the odd slot after it, and keyed the pending
            // write by the even slot, so this stride of 2 and the arrayIndex + 1 lookup must stay
            // in step with that layout. For example, two unresolved writes produce reads at 0, 1,
            // 2, 3, and their writes are found under keys 0 and 2.
            for (int arrayIndex = 0; arrayIndex < readListCount; arrayIndex += 2)
            {
                KeyValuePair<int, UAWriteArguments> writeArgumentsPair = writeArgumentsPerArrayIndex[arrayIndex];
                int index = writeArgumentsPair.Key;
                UAWriteArguments args = writeArgumentsPair.Value;
                UAAttributeDataResult valueRankRead = attributeDataResultArray[arrayIndex];
                UAAttributeDataResult dataTypeRead = attributeDataResultArray[arrayIndex + 1];
                Type valueType;
                Exception exception = GetValueType(valueRankRead, dataTypeRead, out valueType);
                if (exception != null)
                {
                    // If the type cannot be worked out, the write is not attempted and its slot
                    // gets the error. valueRankRead.State was copied from args.State, so the
                    // caller still sees its own state object.
                    writeResultArray[index] = new UAWriteResult(
                        valueRankRead.State,
                        exception,
                        exception.GetErrorCodeForException());
                    continue;
                }
                // The type is stored on the session before the write is sent, so a later write to
                // the same node is resolved by FindValueType with no reads.
                session.SetValueType(args.NodeDescriptor, valueType);
                var newWriteArguments = new UAWriteArguments(args);
                newWriteArguments.ValueType = valueType;
                UAWriteArguments arrayWriteArguments = newWriteArguments;
                internalWriteList.Add(new KeyValuePair<int, UAWriteArguments>(index, arrayWriteArguments));
            }
        }

        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the adaptable parameters used for <see cref="EasyUAClient"/> objects whose <see cref="EasyUAClient.AdaptableParameters"/> property returns <c>null</c>.
        /// </summary>
        /// <value>
        /// An <see cref="EasyUAAdaptableParameters"/> object.
        /// </value>
        public EasyUAAdaptableParameters AdaptableParameters
        {
            // The cast works because CreateClientIsolator below always returns an
            // EasyUAAdaptableParameters.
            get { return (EasyUAAdaptableParameters)ClientIsolator; }
        }

        /// <summary>
        /// Gets a dictionary with licensing information.
        /// </summary>
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                BriviNex.BaseLib.Licensing.License license = Licensing.License;
                return license.InfoDictionary;
            }
        }

        /// <summary>
        /// Obtains OPC UA nodes in an OPC UA address space.
        /// </summary>
        /// <param name="endpointDescriptor"> Determines the endpoint to be browsed. This is a server-level descriptor.</param>
        /// <param name="nodeDescriptor">Identifies the node to browse.</param>
        /// <param name="browseParameters">Determines the parameters of the browse operation.</param>
        /// <param name="adaptableParameters">Determines whether client objects already available should be used,
        /// or new ones should be automatically created if needed, as well as parameterization of any client objects created.
        /// </param>
        /// <param name="exception">Exception that has occurred, or <c>null</c> if no exception occurred.</param>
        /// <param name="nodeElementCollection">
        /// On return, if the call succeeded, contains an <see cref="UANodeElementCollection"/>; otherwise, contains <c>null</c>.
        /// </param>
        /// <param name="warnings">
        /// On return, contains a list of any exceptions corresponding to error codes but a
        /// nevertheless (by the definition of the OPC UA Specification) usable result was returned.
        /// </param>
        /// <exception cref="ArgumentException"><paramref name="nodeDescriptor"/> is invalid.</exception>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        /// <exception cref="UAException">An error specific to OPC UA occurred.</exception>
        public void BrowseNodes(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, UABrowseParameters browseParameters,
            EasyUAAdaptableParameters adaptableParameters, out Exception exception, out UANodeElementCollection nodeElementCollection, out List<Exception> warnings)
        {
            #region Contracts

            // None as of now.

            #endregion

            warnings = new List<Exception>();
            Exception licensingError = Licensing.CheckLicenseValidity(this);
            if (licensingError != null)
            {
                nodeElementCollection = null;
                exception = licensingError;
                return;
            }

            // When no node classes are requested, an empty collection is returned without
            // connecting or requesting a session. The licence has already been checked by this
            // point.
            if (browseParameters.NodeClasses == UANodeClass.None)
            {
                // It makes no sense to spend time because of this.
                nodeElementCollection = new UANodeElementCollection();
                exception = null;
                return;
            }

            ExternalConnect();
            // The session requested here is released in the finally block, even if BrowseNodes
            // throws.
            UASmartSession smartSession = RequestSmartSession(endpointDescriptor, adaptableParameters);
            try
            {
                smartSession.BrowseNodes(nodeDescriptor, browseParameters, out exception, out nodeElementCollection, out warnings);
            }
            finally
            {
                ReleaseSmartSession(smartSession);
            }
        }

        /// <summary>
        /// Calls UA methods.
        /// </summary>
        /// <param name="callArgumentsArray">Array of <see cref="UACallArguments"/> objects containing arguments for individual calls.</param>
        /// <param name="adaptableParameters">Determines whether client objects already available should be used,
        /// or new ones should be automatically created if needed, as well as parameterization of any client objects created.
        /// </param>
        /// <returns>
        /// Array of <see cref="ValueArrayResult"/> objects containing results of the requested calls.
        /// </returns>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        /// <exception cref="UAException">An error specific to OPC UA occurred.</exception>
        public ValueArrayResult[] CallMethods(UACallArguments[] callArgumentsArray, EasyUAAdaptableParameters adaptableParameters)
        {
            #region Contracts

            // None as of now.

            #endregion

            int callCount = callArgumentsArray.Length;
            // An empty request returns at once, before the licence check and without connecting.
            if (callCount == 0)
            {
                return new ValueArrayResult[0];
            }
            var valueArrayResultArray = new ValueArrayResult[callCount];

            // When the licence is not valid, every slot gets the same licensing error together
            // with its caller's State, and no session is requested.
            Exception licensingError = Licensing.CheckLicenseValidity(this);
            if (licensingError != null)
            {
                for (int index = 0; index < callCount; index++)
                {
                    valueArrayResultArray[index] = new ValueArrayResult(
                        callArgumentsArray[index].State, licensingError, licensingError.GetErrorCodeForException());
                }
                return valueArrayResultArray;
            }

            ExternalConnect();

            // Split the task to multiple smart sessions if necessary, associate smart session with the item
            var callListDictionary = new Dictionary<UASmartSession, List<KeyValuePair<int, UACallArguments>>>();
            for (int index = 0; index < callCount; index++)
            {
                // Acquire the smart session for this item
                UASmartSession smartSession = RequestSmartSession(callArgumentsArray[index].EndpointDescriptor, adaptableParameters);
                // See if this session is already in the dictionary
                List<KeyValuePair<int, UACallArguments>> callList;
                if (!callListDictionary.TryGetValue(smartSession, out callList))
                {
                    // Create a new list for this smart session
                    callList = new List<KeyValuePair<int, UACallArguments>>();
                    callListDictionary[smartSession] = callList;
                }
                // Add this item to the list
                callList.Add(new KeyValuePair<int, UACallArguments>(index, callArgumentsArray[index]));
            }

            try
            {
                Call(callListDictionary, valueArrayResultArray);
            }
            finally
            {
                // Release all smart sessions
                foreach (KeyValuePair<UASmartSession, List<KeyValuePair<int, UACallArguments>>> pair in callListDictionary)
                {
                    UASmartSession smartSession = pair.Key;
                    List<KeyValuePair<int, UACallArguments>> callList = pair.Value;
                    for (int index = 0; index < callList.Count; index++)
                    {
                        // RequestSmartSession ran once per item, not once per session, so the
                        // session is released once per item in its list to balance every request.
                        // If the number of requests changes, this count must change with it.
                        ReleaseSmartSession(smartSession);
                    }
                }
            }
            return valueArrayResultArray;
        }

        /// <summary>
        /// Changes UA <see cref="UAMonitoredItem">monitored items</see>.
        /// This can effectively delete existing monitored items and create new ones.
        /// </summary>
        /// <param name="easyClient">The <see cref="EasyUAClient"/> object performing the monitored items change.</param>
        /// <param name="subscriptionChangeArgumentsArray">Array of <see cref="EasyUASubscriptionChangeArguments"/>
        /// objects containing arguments for individual monitored item changes.</param>
        /// <exception cref="ArgumentException"><paramref name="subscriptionChangeArgumentsArray"/> contains an invalid handle.</exception>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        /// <exception cref="UAException">An error specific to OPC UA occurred.</exception>
        public void ChangeMonitoredItems(EasyUAClient easyClient, EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            #region Contracts

            // None as of now.

            #endregion

            // Retrieve handle count
            int count = subscriptionChangeArgumentsArray.Length;
            if (count == 0)
            {
                return;
            }

            // Lock the engine
            lock (Serialize)
            {
                // Every handle is looked up before anything is changed, so an invalid handle or a
                // handle owned by another client throws while no subscription has been touched
                // yet.
                var easyMonitoredItems = new EasyUAMonitoredItem[count];
                // Find all the easyMonitoredItem objects first, in the order given
                for (int index = 0; index < count; index++)
                {
                    EasyUASubscriptionChangeArguments subscriptionChangeArguments = subscriptionChangeArgumentsArray[index];
                    easyMonitoredItems[index] = FindMonitoredItem(easyClient, subscriptionChangeArguments.Handle);
                }

                // Proper acquiring the subscription needs to be done in multiple steps.

                // Step 1 - Determine the new subscription parameters, release old smart subscriptions and monitored items
                // Luckily, none of these involves accessing the remote server, yet!
                var smartSubscriptions = new UASmartSubscription[count];
                var newSmartSubscriptions = new List<UASmartSubscription>(count);
                for (int index = 0; index < count; index++)
                {
                    # region Capture

                    {
                        EasyUAMonitoredItem easyMonitoredItem = easyMonitoredItems[index];
                        EasyUASubscriptionChangeArguments subscriptionChangeArguments = subscriptionChangeArgumentsArray[index];
                        EasyUAMonitoredItemArguments monitoredItemArguments = easyMonitoredItem.MonitoredItemArguments;
                        UASmartMonitoredItem smartMonitoredItem = easyMonitoredItem.SmartMonitoredItem;
                        UAMonitoringEntry monitoringEntry = smartMonitoredItem.MonitoringEntry;

                        UASmartSubscription smartSubscription = easyMonitoredItem.SmartSubscription;
                        smartSubscriptions[index] = smartSubscription;
                        smartSubscription.LockMonitoredItems();

                        // The old subscription was locked on the line above. It is unlocked in
                        // step 2 even if it was released in the else branch, because
                        // smartSubscriptions keeps a reference to it.
                        UASubscriptionParameters oldSubscriptionParameters = smartSubscription.SubscriptionParameters;
                        UAMonitoringParameters oldMonitoringParameters = smartMonitoredItem.MonitoringEntry.MonitoringParameters;

                        UASubscriptionParameters newSubscriptionParameters =
                            DetermineSubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters,
                                subscriptionChangeArguments.MonitoringParameters);
                        UAMonitoringParameters newMonitoringParameters = new UAMonitoringParameters(subscriptionChangeArguments.MonitoringParameters);

                        var newMonitoringEntry = new UAMonitoringEntry(monitoringEntry)
                        {
                            MonitoringParameters = newMonitoringParameters
                        };

                        // Do not do anything unless something changes
                        // This also covers the case of subscription parameters being defaults (and therefore the same)
                        if (oldSubscriptionParameters == newSubscriptionParameters)
                        {
                            // Subscription is the same, we only need to change the monitoring parameters
                            if (oldMonitoringParameters != newMonitoringParameters)
                            {
                                // When the subscription is unchanged, the item keeps its smart
                                // subscription and smart monitored item. Only the entry and the
                                // stored arguments take the new monitoring parameters.
                                smartMonitoredItem.MonitoringEntry = newMonitoringEntry;
                                monitoredItemArguments.MonitoringParameters = newMonitoringParameters;
                            }
                        }
                        else
                        {
                            // Subscription is going to be replaced.
                            // Release old smart monitored item.
                            UASmartSession smartSession = easyMonitoredItem.SmartSession;
                            // The old item and the old subscription are released before the new
                            // ones are requested. The new monitored item reuses the existing
                            // EasyUAMonitoredItem through the factory below, so its handle and its
                            // client stay the same.
                            smartSubscription.ReleaseSmartMonitoredItem(smartMonitoredItem);
                            easyMonitoredItem.SmartMonitoredItem = null;
                            // Release old smart subscription
                            smartSession.ReleaseSmartSubscription(smartSubscription);
                            easyMonitoredItem.SmartSubscription = null;
                            // Acquire new smart subscription for the item
                            UASmartSubscription newSmartSubscription = smartSession.RequestSmartSubscription(
                                newSubscriptionParameters);
                            newSmartSubscriptions.Add(newSmartSubscription);
                            newSmartSubscription.LockMonitoredItems();
                            easyMonitoredItem.SmartSubscription = newSmartSubscription;
                            // Request new smart monitored item
                            UASmartMonitoredItem newSmartMonitoredItem = newSmartSubscription.RequestSmartMonitoredItem(
                                newMonitoringEntry, smart => easyMonitoredItem);
                            easyMonitoredItem.SmartMonitoredItem = newSmartMonitoredItem;
                            monitoredItemArguments.SubscriptionParameters = new UASubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters);
                            monitoredItemArguments.MonitoringParameters = newMonitoringParameters;
                        }
                    }

                    #endregion
                }

                // Step 2: Unlock the monitored items of all subscriptions involved.
                smartSubscriptions.ForEach(subscription => subscription.UnlockMonitoredItems());
                newSmartSubscriptions.ForEach(subscription => subscription.UnlockMonitoredItems());
            }
        }

        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Discovers OPC UA applications (servers and/or clients) on the specified discovery server.
        /// </summary>
        /// <param name="discoveryHost">Discovery hostname or <c>null</c> for the default host.</param>
        /// <param name="hostParameters">Parameters of the host.</param>
        /// <param name="discoveryParameters">Parameters of the discovery.</param>
        /// <param name="applicationTypes">
        /// Types of applications that should be discovered. <c>None</c> means all types of applications.
        /// </param>
        /// <param name="applicationElementCollection">
        /// On return, contains application collection if the call succeeded, or <c>null</c> if the call failed.
        /// </param>
        /// <returns>
        /// Exception that has occurred, or <c>null</c> if no exception occurred.
        /// </returns>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public Exception DiscoverApplications(string discoveryHost, UAHostParameters hostParameters, UADiscoveryParameters discoveryParameters,
            UAApplicationTypes applicationTypes, out UAApplicationElementCollection applicationElementCollection)
        {
            return base.DiscoverApplications(discoveryHost, hostParameters, discoveryParameters, applicationTypes, out applicationElementCollection);
        }

        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Discovers OPC UA applications by their discovery URI strings, on the specified discovery server.
        /// </summary>
        /// <param name="discoveryUriStrings">Strings to be tried as URIs for discovery of applications.</param>
        /// <param name="discoveryParameters">Parameters of the discovery.</param>
        /// <param name="applicationTypes">
        /// Types of applications that should be discovered. <c>None</c> means all types of applications.
        /// </param>
        /// <param name="applicationElementCollection">
        /// On return, contains application collection if the call succeeded, or <c>null</c> if the call failed.
        /// </param>
        /// <returns>
        /// Exception that has occurred, or <c>null</c> if no exception occurred.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="discoveryUriStrings"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public Exception FindApplications(IEnumerable<string> discoveryUriStrings, UADiscoveryParameters discoveryParameters,
            UAApplicationTypes applicationTypes, out UAApplicationElementCollection applicationElementCollection)
        {
            return base.FindApplications(discoveryUriStrings, discoveryParameters, applicationTypes, out applicationElementCollection);
        }

        /////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Finds an OPC UA monitored item object given its handle.
        /// </summary>
        /// <param name="easyClient">The <see cref="EasyUAClient"/> object that the monitored item belongs to.</param>
        /// <param name="handle">Handle for the monitored item.</param>
        /// <returns>An <see cref="EasyUAMonitoredItem"/> object.</returns>
        /// <exception cref="ArgumentException"><paramref name="handle"/> is not a valid handle for a monitored item.</exception>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        /// <exception cref="UAException">An error specific to OPC UA occurred.</exception>
        public EasyUAMonitoredItem FindMonitoredItem(EasyUAClient easyClient, int handle)
        {
            EasyUAMonitoredItem easyMonitoredItem;
            if (!_monitoredItemHandleManager.FindObject(handle, out easyMonitoredItem))
            {
                throw new ArgumentException(Resource1.EasyUAEngine_MonitoredItemSubscriptionHandleIsInvalid, "handle");
            }
            // A handle that exists but belongs to another EasyUAClient is rejected, so one client
            // cannot change or unsubscribe another client's items.
            if (easyMonitoredItem.EasyClient != easyClient)
            {
                throw new ArgumentException(Resource1.EasyUAEngine_MonitoredItemSubscriptionHandleBelongsToOtherClient, "handle");
            }
            return easyMonitoredItem;
        }

        /// <summary>
        /// Reads UA attributes.
        /// </summary>
        /// <param name="readArgumentsArray">Array of <see cref="UAReadArguments"/> objects containing arguments for individual reads.</param>
        /// <param name="adaptableParameters">Determines whether client objects already available should be used,
        /// or new ones should be automatically created if needed, as well as parameterization of any client objects created.
        /// </param>
        /// <returns>
        /// Array of <see cref="UAAttributeDataResult"/> objects containing results of the requested attribute reads.
        /// </returns>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        /// <exception cref="UAException">An error specific to OPC UA occurred.</exception>
        public UAAttributeDataResult[] ReadAttributes(UAReadArguments[] readArgumentsArray, EasyUAAdaptableParameters adaptableParameters)
        {
            #region Contracts

            // None as of now.

            #endregion

            int readCount = readArgumentsArray.Length;
            var attributeDataResultArray = new UAAttributeDataResult[readCount];
            // An empty request returns the empty array without checking the licence or connecting.
            if (readCount == 0)
            {
                return attributeDataResultArray;
            }

            Exception licensingError = Licensing.CheckLicenseValidity(this);
            if (licensingError != null)
            {
                for (int index = 0; index < readCount; index++)
                {
                    attributeDataResultArray[index] = new UAAttributeDataResult(
                        readArgumentsArray[index].State, licensingError, licensingError.GetErrorCodeForException());
                }
                return attributeDataResultArray;
            }

            ExternalConnect();

            // Split the task to multiple smart sessions if necessary, associate smart session with the item
            var readListDictionary = new Dictionary<UASmartSession, List<KeyValuePair<int, UAReadArguments>>>();
            for (int index = 0; index < readCount; index++)
            {
                // Acquire the smart session for this item
                UASmartSession smartSession = RequestSmartSession(readArgumentsArray[index].EndpointDescriptor, adaptableParameters);
                // See if this session is already in the dictionary
                List<KeyValuePair<int, UAReadArguments>> readList;
                if (!readListDictionary.TryGetValue(smartSession, out readList))
                {
                    // Create a new list for this smart session
                    readList = new List<KeyValuePair<int, UAReadArguments>>();
                    readListDictionary[smartSession] = readList;
                }
                // Add this item to the list
                readList.Add(new KeyValuePair<int, UAReadArguments>(index, readArgumentsArray[index]));
            }

            try
            {
                Read(readListDictionary, attributeDataResultArray);
            }
            finally
            {
                // Release all smart sessions
                foreach (KeyValuePair<UASmartSession, List<KeyValuePair<int, UAReadArguments>>> pair in readListDictionary)
                {
                    UASmartSession smartSession = pair.Key;
                    List<KeyValuePair<int, UAReadArguments>> readList = pair.Value;
                    for (int index = 0; index < readList.Count; index++)
                    {
                        // The session is released once for each read item because it was requested
                        // once for each item in the grouping loop.
                        ReleaseSmartSession(smartSession);
                    }
                }
            }
            return attributeDataResultArray;
        }

        /// <summary>
        /// Creates a number of UA <see cref="UAMonitoredItem">monitored items</see>.
        /// </summary>
        /// <param name="easyClient">the <see cref="EasyUAClient"/> object performing the monitored item creation.</param>
        /// <param name="adaptableParameters">Determines whether client objects already available should be used,
        /// or new ones should be automatically created if needed, as well as parameterization of any client objects created.
        /// </param>
        /// <exception cref="ArgumentException"><paramref name="monitorArgumentsArray"/> contains an invalid <see cref="EasyUAMonitoredItemArguments.NodeDescriptor"/>.</exception>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        /// <exception cref="UAException">An error specific to OPC UA occurred.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public int[] SubscribeMonitoredItems(EasyUAClient easyClient, EasyUAMonitoredItemArguments[] monitorArgumentsArray, EasyUAAdaptableParameters adaptableParameters)
        {
            #region Contracts

            // None as of now.

            #endregion

            // Retrieve handle count
            int count = monitorArgumentsArray.Length;
            // An empty request returns before connecting and before taking the Serialize lock.
            if (count == 0)
            {
                return new int[0];
            }

            // Connect if needed
            ExternalConnect();

            lock (Serialize)
            {
                var handleArray = new int[monitorArgumentsArray.Length];
                var smartSessions = new HashSet<UASmartSession>();
                var smartSubscriptions = new UASmartSubscription[count];
                // The finally block unlocks only the subscriptions acquired so far. If an item in
                // the middle throws, later slots are still null, which is why the unlock skips
                // them.
                try
                {
                for (int index = 0; index < count; index++)
                {
                    EasyUAMonitoredItemArguments monitoredItemArguments = monitorArgumentsArray[index];

                    // Determine subscription parameters
                    UASubscriptionParameters subscriptionParameters =
                        DetermineSubscriptionParameters(monitoredItemArguments.SubscriptionParameters, monitoredItemArguments.MonitoringParameters);

                    // Prepare monitoring entry
                    UANodeDescriptor nodeDescriptor = monitoredItemArguments.NodeDescriptor;
                    var monitoringEntry = new UAMonitoringEntry(
                        new UANodeDescriptor(nodeDescriptor),
                        monitoredItemArguments.AttributeId,
                        new UAIndexRangeList(monitoredItemArguments.IndexRangeList),
                        new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters));

                    // Acquire the smart session for this item
                    UASmartSession smartSession = RequestSmartSession(monitoredItemArguments.EndpointDescriptor, adaptableParameters);
                    // Only the sessions are gathered here. They are not released at the end of
                    // this method, because each subscribed item keeps its session until it is
                    // unsubscribed.
                    smartSessions.Add(smartSession);
                    // Acquire the smart subscription for this item, do not touch the monitored items yet
                    UASmartSubscription smartSubscription = smartSession.RequestSmartSubscription(subscriptionParameters);
                    smartSubscriptions[index] = smartSubscription;
                    // The subscription stays locked while its monitored item is requested, and the
                    // lock is held until every item in the batch has been prepared.
                    smartSubscription.LockMonitoredItems();
                    // Request the appropriate smart monitored item (may create a physical one if it does not exist)
                    UASmartMonitoredItem smartMonitoredItem = smartSubscription.RequestSmartMonitoredItem(
                        monitoringEntry,
                        smart => new EasyUAMonitoredItem(easyClient, smartSession, smartSubscription, smart, monitoredItemArguments));

                    // State holds the EasyUAMonitoredItem that the factory above built for a newly
                    // created smart item. A handle is allocated for it, and that handle is what
                    // the caller uses to change or unsubscribe the item.
                    var easyMonitoredItem = (EasyUAMonitoredItem)smartMonitoredItem.State;
                    // Register the new EasyUAMonitoredItem object
                    int handle = _monitoredItemHandleManager.AllocateHandle(easyMonitoredItem);
                    easyMonitoredItem.Handle = handle;
                    handleArray[index] = handle;
                }
                }
                finally
                {
                    // Everything's been prepared, so we now add the monitored items in subscriptions from which we have obtained them
                    smartSubscriptions.Where(subscription => subscription != null).ForEach(subscription => subscription.UnlockMonitoredItems());
                }

                // The smart sessions are connected only after every subscription has been
                // unlocked, so the monitored items already sit in their subscriptions when the
                // connection is made. The HashSet makes sure each distinct session is connected
                // once, no matter how many items share it.
                foreach (UASmartSession smartSession in smartSessions)
                {
                    Exception exception;
                    smartSession.ExternalConnect(0, out exception);
                }
                return handleArray;
            }
        }

        /// <summary>
        /// Destroys/forgets UA <see cref="UAMonitoredItem">monitored items</see>.
        /// </summary>
        /// <param name="easyClient">The <see cref="EasyUAClient"/> object performing the monitored items change.</param>
        /// <param name="handleArray">A sequence of monitored item handles.</param>
        /// <exception cref="ArgumentException"><paramref name="handleArray"/> contains an invalid handle.</exception>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        /// <exception cref="UAException">An error specific to OPC UA occurred.</exception>
        public void UnsubscribeMonitoredItems(EasyUAClient easyClient, int[] handleArray)
        {
            // The disposed check comes before the empty check, so even an empty handle array
            // throws once the object has been disposed.
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            // Retrieve handle count
            int count = handleArray.Length;
            if (count == 0)
            {
                return;
            }

            // Lock the engine
            lock (Serialize)
            {
                // All handles are looked up first, so a bad handle throws ArgumentException before
                // any item is released or any handle is freed.
                var easyMonitoredItems = new EasyUAMonitoredItem[count];
                // Find all the easyMonitoredItem objects first, in the order given
                for (int index = 0; index < count; index++)
                {
                    easyMonitoredItems[index] = FindMonitoredItem(easyClient, handleArray[index]);
                }

                var smartSubscriptions = new UASmartSubscription[count];
                for (int index = 0; index < count; index++)
                {
                    EasyUAMonitoredItem easyMonitoredItem = easyMonitoredItems[index];
                    UASmartMonitoredItem smartMonitoredItem = easyMonitoredItem.SmartMonitoredItem;
                    UASmartSubscription smartSubscription = easyMonitoredItem.SmartSubscription;
                    smartSubscriptions[index] = smartSubscription;
                    smartSubscription.LockMonitoredItems();
                    smartSubscription.ReleaseSmartMonitoredItem(smartMonitoredItem);
                    UASmartSession smartSession = easyMonitoredItem.SmartSession;
                    smartSession.ReleaseSmartSubscription(smartSubscription);
                    // This balances the RequestSmartSession call that SubscribeMonitoredItems made
                    // for this item. Subscribed items keep their session reference until this
                    // point.
                    ReleaseSmartSession(smartSession);
                }
                // Now we have done all the releases of the monitored items, but before unlocking the subscriptions,
                // we need to be sure we do not lose references.
                smartSubscriptions.Where(subscription => subscription != null).ForEach(subscription => subscription.UnlockMonitoredItems());

                // Actually we do not need asynchronous call, as the following code would be quite fast.

                // Foreach object in easyMonitoredItems, unregister the respective object from the handle manager.
                for (int index = 0; index < count; index++)
                {
                    // Handles are freed only after every release and unlock has run.
                    // FindMonitoredItem has already checked each handle, and this loop goes
                    // through the array in the same order.
                    _monitoredItemHandleManager.FreeExistingHandle(handleArray[index]);
                }
            }
        }

        /// <summary>
        /// Writes UA attributes.
        /// </summary>
        /// <param name="writeArgumentsArray">Array of <see cref="UAWriteArguments"/> objects containing arguments for individual writes.</param>
        /// <param name="easyUAAdaptableParameters">Determines whether client objects already available should be used,
        /// or new ones should be automatically created if needed, as well as parameterization of any client objects created.
        /// </param>
        /// <returns>
        /// Array of <see cref="UAWriteResult"/> objects containing results of the requested attribute writes.
        /// </returns>
        /// <exception cref="ArgumentException"><paramref name="writeArgumentsArray"/> contains a <see cref="UAWriteArguments"/> object with <c>null</c> as <see cref="UAWriteArguments.Value"/> property.</exception>
        /// <exception cref="ObjectDisposedException">Object has been disposed.</exception>
        /// <exception cref="UAException">An error specific to OPC UA occurred.</exception>
        public UAWriteResult[] WriteAttributes(UAWriteArguments[] writeArgumentsArray, EasyUAAdaptableParameters easyUAAdaptableParameters)
        {
            #region Contracts

            // None as of now.

            #endregion

            int writeCount = writeArgumentsArray.Length;
            UAWriteResult[] writeResultArray = new UAWriteResult[writeCount];
            if (writeCount == 0)
            {
                return writeResultArray;
            }

            Exception licensingError = Licensing.CheckLicenseValidity(this);
            if (licensingError != null)
            {
                for (int index = 0; index < writeCount; index++)
                {
                    writeResultArray[index] = new UAWriteResult(
                        writeArgumentsArray[index].State, licensingError, licensingError.GetErrorCodeForException());
                }
                return writeResultArray;
            }

            ExternalConnect();

            // Split the task to multiple smart sessions if necessary, associate smart session with the item
            var writeListDictionary = new Dictionary<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>>();
            // The result of RequestSmartSession is cast to EasyUASession because value type
            // resolving needs FindValueType and SetValueType. NewSmartSession in this class
            // creates EasyUASession objects.
            for (int index = 0; index < writeCount; index++)
            {
                // Acquire the smart session for this item
                EasyUASession smartSession = (EasyUASession)RequestSmartSession(writeArgumentsArray[index].EndpointDescriptor, easyUAAdaptableParameters);
                // See if this session is already in the dictionary
                List<KeyValuePair<int, UAWriteArguments>> writeList;
                if (!writeListDictionary.TryGetValue(smartSession, out writeList))
                {
                    // Create a new list for this smart session
                    writeList = new List<KeyValuePair<int, UAWriteArguments>>();
                    writeListDictionary[smartSession] = writeList;
                }
                // Add this item to the list
                writeList.Add(new KeyValuePair<int, UAWriteArguments>(index, writeArgumentsArray[index]));
            }

            try
            {
                Write(writeListDictionary, writeResultArray);
            }
            finally
            {
                // Release all smart sessions
                foreach (KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>> pair in writeListDictionary)
                {
                    UASmartSession smartSession = pair.Key;
                    List<KeyValuePair<int, UAWriteArguments>> writeList = pair.Value;
                    for (int index = 0; index < writeList.Count; index++)
                    {
                        // The session is released once per write item, matching the one
                        // RequestSmartSession call that each item made.
                        ReleaseSmartSession(smartSession);
                    }
                }
            }
            return writeResultArray;
        }

        #region CreateClientIsolator() Method

        /// <summary>
        /// Creates an instance of a <see cref="UASmartClientIsolator" />-derived class.
        /// </summary>
        /// <returns>The newly created instance. Must not return <c>null</c>.</returns>
        [NotNull]
        protected override UASmartClientIsolator CreateClientIsolator()
        {
            // Each part is taken from the static defaults at the moment of creation. Changing
            // DefaultAdaptableParameters afterwards does not affect parameters already built from
            // it.
            var easyUaAdaptableParameters = new EasyUAAdaptableParameters(
                CreateDiscoveryParameters(),
                CreateHostParameters(),
                CreateSmartSessionParameters(),
                CreateClientSubscriptionParameters(),
                CreateClientMonitoredItemParameters());
            return easyUaAdaptableParameters;
        }

        #endregion

        #region CreateDiscoveryParameters Method

        /// <summary>
        /// Creates an instance of the default discovery parameters used for a new <see cref="UAClientEngine"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="UADiscoveryParameters"/> object. Must not return <c>null</c>.
        /// </returns>
        [NotNull]
        protected override UADiscoveryParameters CreateDiscoveryParameters()
        {
            return DefaultAdaptableParameters.Discovery;
        }

        #endregion

        #region CreateEngineParameters Method

        /// <summary>
        /// Creates an instance of the default engine parameters used for a new <see cref="UAClientEngine"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="UAClientEngineParameters" /> object. Must not return <c>null</c>.
        /// </returns>
        [NotNull]
        protected override UAClientEngineParameters CreateClientEngineParameters()
        {
            return DefaultSharedParameters.Engine;
        }

        #endregion

        #region CreateHostParameters Method

        /// <summary>
        /// Creates an instance of the default host parameters used for a new <see cref="UAClientEngine"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="UAHostParameters"/> object. Must not return <c>null</c>.
        /// </returns>
        [NotNull]
        protected override UAHostParameters CreateHostParameters()
        {
            return DefaultAdaptableParameters.Host;
        }

        #endregion

        #region CreateClientMonitoredItemParameters Method

        /// <summary>
        /// Creates an instance of the default monitored item parameters used for a new <see cref="UAClientEngine"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="UAClientMonitoredItemParameters"/> object. Must not return <c>null</c>.
        /// </returns>
        [NotNull]
        protected override UAClientMonitoredItemParameters CreateClientMonitoredItemParameters()
        {
            return DefaultAdaptableParameters.MonitoredItem;
        }

        #endregion

        #region NewSmartSession() Method

        /// <summary>
        /// Creates a new smart session whose <see cref="UAClientSessionBase.State" /> property is set to a
        /// <see cref="UASmartSession" />-derived object.
        /// </summary>
        /// <param name="smartSessionDescriptor">Determines the smart session to be created.</param>
        /// <returns>The newly created instance. Must not return <c>null</c>.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [NotNull]
        protected override UASmartSession NewSmartSession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
        {
            // Checked explicitly because the session object is built directly from the descriptor.
            if (smartSessionDescriptor == null)
            {
                throw new ArgumentNullException("smartSessionDescriptor");
            }

            UASmartSession smartSession = new EasyUASession(smartSessionDescriptor);
            return smartSession;
        }

        #endregion

        #region CreateSmartSessionParameters() Method

        /// <summary>
        /// Creates an instance of the default session parameters used for a new <see cref="UAClientEngine"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="UASmartSessionParameters"/> object. Must not return <c>null</c>.
        /// </returns>
        [NotNull]
        protected override UASmartSessionParameters CreateSmartSessionParameters()
        {
            return DefaultAdaptableParameters.Session;
        }

        #endregion

        #region CreateClientSubscriptionParameters Method

        /// <summary>
        /// Creates an instance of the default subscription parameters used for a new <see cref="UAClientEngine"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="UAClientSubscriptionParameters"/> object. Must not return <c>null</c>.
        /// </returns>
        [NotNull]
        protected override UAClientSubscriptionParameters CreateClientSubscriptionParameters()
        {
            return DefaultAdaptableParameters.Subscription;
        }

        #endregion

        #region Dispose Method

        /// <summary>
        /// Disposes of the sub-objects used by the class.
        /// </summary>
        /// <param name="disposing">if set to <c>True</c>, it means this method is called explicitly by the user;
        /// managed resources should be disposed. If set to <c>False</c>, it means the method has been called
        /// by the runtime from inside the finalizer; only unmanaged resources can be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Clean up managed objects
            if (disposing)
            {
                // The engine disconnects before the licence is passivated and stopped, and all of
                // this is skipped when the method is called from the finalizer.
                ExternalDisconnect();
                // Eliminate link with the license
                Licensing.PassivateLicense();
                // Stop the license used for the component
                Licensing.Stop();
            }
            // Call super's implementation
            base.Dispose(disposing);
        }

        #endregion

        #region OnMonitoredItemNotification Method

        /// <summary>
        /// Method that is called when a monitored item notifies a change.
        /// </summary>
        /// <param name="smartMonitoredItem">The <see cref="UASmartMonitoredItem">monitored item</see> that sent the notification.</param>
        /// <param name="exception"> An exception possibly containing an error code or other information about the failure.
        /// In the case of success, <c>null</c> must be passed.</param>
        /// <param name="attributeData">Attribute data returned from monitored item. If <c>null</c>, <c>warnings</c> must not be <c>null</c>.</param>
        /// <param name="warnings">Exception list possibly nonempty for success as well as failure.
        /// Only used if <paramref name="attributeData"/> is not <c>null</c>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="smartMonitoredItem"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException"><paramref name="exception"/> is not <c>null</c> and <paramref name="attributeData"/> is also not <c>null</c>
        /// or <paramref name="attributeData"/> is <c>null</c> and <paramref name="warnings"/> is also <c>null</c>.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        protected override void OnMonitoredItemNotification(
            [NotNull] UASmartMonitoredItem smartMonitoredItem,
            [CanBeNull] Exception exception,
            [CanBeNull] UAAttributeData attributeData,
            [CanBeNull] List<Exception> warnings)
        {
            #region Contracts

            if (smartMonitoredItem == null)
            {
                throw new ArgumentNullException("smartMonitoredItem");
            }
            // When there is no exception, both attributeData and warnings must be present. When
            // there is an exception, either of them may be null.
            if ((exception == null) && ((attributeData == null) || (warnings == null)))
            {
                throw new ArgumentException("Incorrect combination of argument nullness.");
            }

            #endregion

            // Enforce the exception type.
            if (exception is UAException)
            {
                // This check runs after the nullness contract and before the base class sees the
                // notification, so a rejected exception never reaches subscribers.
                throw new ArgumentException("Exception cannot be UAException.");
            }

            base.OnMonitoredItemNotification(smartMonitoredItem, exception, attributeData, warnings);

            // Prepare the event data
            var easyMonitoredItem = (EasyUAMonitoredItem)smartMonitoredItem.State;
            var easyUAMonitoredItemChangedEventArgs = new EasyUAMonitoredItemChangedEventArgs(
                easyMonitoredItem.MonitoredItemArguments,
                easyMonitoredItem.Handle)
            {
                AttributeData = attributeData,
                ErrorCode = exception.GetErrorCodeForException(),
                Exception = exception,
            };
            if (warnings != null)
            {
                easyUAMonitoredItemChangedEventArgs.Diagnostics.AddRange(warnings);
            }

            // Preprocess the event data
            PreprocessEventArgs(easyUAMonitoredItemChangedEventArgs);

            // Save reference to the EasyUAClient object for later use
            EasyUAClient easyClient = easyMonitoredItem.EasyClient;

            // Raise the event
            easyClient.RaiseMonitoredItemChanged(easyUAMonitoredItemChangedEventArgs);
        }

        #endregion

        #region Private Methods

        [NotNull]
        private UASubscriptionParameters DetermineSubscriptionParameters(
            [NotNull] UASubscriptionParameters subscriptionParametersIn,
            [NotNull] UAMonitoringParameters monitoringParameters)
        {
            // A copy is changed, so the caller's subscription parameters keep a PublishingInterval
            // of 0 and are worked out again on each call.
            var subscriptionParameters = new UASubscriptionParameters(subscriptionParametersIn);
            // Fill in the parameters if necessary
            if (subscriptionParameters.PublishingInterval == 0)
            {
                // A queue size of 0 or below is treated as 1, so the computed interval never
                // collapses to 0 because of the queue size.
                int newQueueSize = Math.Max(monitoringParameters.QueueSize, 1);
                // The division is truncated to int before the multiplication, so any fraction is
                // lost first. For example, with a sampling interval of 1000, a factor of 3 and a
                // queue size of 3, the result is 3 * 333 = 999, not 1000. A queue size of 0 counts
                // as 1, and the line below raises the result to the fastest automatic interval
                // when it comes out smaller.
                int newPublishingInterval = newQueueSize * (int)(monitoringParameters.SamplingInterval / EasyEngineParameters.AutomaticPublishingFactor);
                newPublishingInterval = Math.Max(newPublishingInterval, EasyEngineParameters.FastestAutomaticPublishingInterval);
                subscriptionParameters.PublishingInterval = newPublishingInterval;
            }
            return subscriptionParameters;
        }

        private void PreprocessEventArgs([NotNull] EasyUAMonitoredItemChangedEventArgs easyUAMonitoredItemChangedEventArgs)
        {
            // If the licence is not valid, the notification is turned into a licensing error and
            // its attribute data is dropped, so the event still fires but carries no value.
            Exception licensingError = Licensing.CheckLicenseValidity(this);
            if (licensingError != null)
            {
                easyUAMonitoredItemChangedEventArgs.ErrorCode = licensingError.GetErrorCodeForException();
                easyUAMonitoredItemChangedEventArgs.Exception = licensingError;
                easyUAMonitoredItemChangedEventArgs.AttributeData = null;
            }
        }

        #endregion

        #region IEasyUAEngine Members

        bool IEasyUAEngine.IsDisposed
        {
            get { return base.IsDisposed; }
        }

        #endregion
    }
}
