/*
 * Adds batched browse, method-call, read and write operations to the smart client session. Each
 * operation takes a list of (result slot, arguments) pairs, sends one combined request through the
 * base session, and stores each outcome in the caller's result array at the pair's key. Some
 * writes and reads first need each node's DataType and ValueRank, obtained through
 * ObtainTypeInformation, which reads those two attributes via ReadList and caches them per node
 * descriptor. These are Value writes with no known value type, and, when RestrictToSupportedTypes
 * is set, all Value reads and writes. Data type ids are mapped to .NET types by walking up the
 * supertype chain. Changes in connection state or session exception become server-condition events
 * passed to the owning engine, with repeats skipped.
 */
namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.ClientServer
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Xml;

	using JetBrains.Annotations;

	using Opc.Ua;
	using Opc.Ua.Client;

	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Collections.Generic;
	using BriviNex.BaseLib.Collections.Generic.Extensions;
	using BriviNex.BaseLib.Collections.Specialized;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.OperationModel;
	using BriviNex.BaseLib.OperationModel.Generic;
	using BriviNex.BaseLib.Threading;
	using BriviNex.EasyOpc.UA.AddressSpace;
	using BriviNex.EasyOpc.UA.AddressSpace.Standard;
	using BriviNex.EasyOpc.UA.Engine;
	using BriviNex.EasyOpc.UA.Interaction;
	using BriviNex.EasyOpc.UA.OperationModel;
	using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

	#endregion

	internal sealed class EasyUAClientSession : UASmartClientSession
	{
		/// <summary>
		/// Guards only the read-compare-store of _lastServerConditionChangedEventArgs in
		/// ServerConditionChanged. The engine call happens outside this lock.
		/// </summary>
		[NotNull]
		private readonly object _serializeLastServerConditionChangedEventArgs = new object();

		/// <summary>
		/// Last server-condition event args produced, kept so an identical follow-up notification
		/// can be dropped. Stays null until the first state or exception change.
		/// </summary>
		[CanBeNull]
		private EasyUAServerConditionChangedEventArgs _lastServerConditionChangedEventArgs;

		/// <summary>
		/// Caches the outcome of DetermineDataType per data type id, for successes and failures
		/// alike. Every access happens under a lock on this dictionary itself.
		/// </summary>
		[ElementsNotNull]
		[NotNull]
		private readonly Dictionary<UANodeId, ValueResult<Type>> _dataTypeResultDictionary = new Dictionary<UANodeId, ValueResult<Type>>();

		/// <summary>
		/// Caches successfully read type information per node descriptor. Failed lookups are not
		/// stored, so they are read again next time. This class never removes entries, and every
		/// access is under a lock on the dictionary itself.
		/// </summary>
		[ElementsNotNull]
		[NotNull]
		private readonly Dictionary<UANodeDescriptor, UATypeInformation> _typeInformationDictionary = new Dictionary<UANodeDescriptor, UATypeInformation>();

		/// <summary>
		/// Both arguments are checked for null before they reach the base constructor.
		/// </summary>
		public EasyUAClientSession([NotNull] IServiceProvider serviceProvider, [NotNull] UASmartClientSessionKey smartClientSessionKey) : base(Check.PassThroughNonNull(serviceProvider, "serviceProvider"), Check.PassThroughNonNull(smartClientSessionKey, "smartClientSessionKey"))
		{
		}

		/// <summary>
		/// Typed view of the base Engine, refreshed in OnEngineChange. The list and data-type
		/// methods read SharedParameters and ClientInteraction through it, so they expect it to be
		/// set.
		/// </summary>
		[CanBeNull]
		public EasyUAClientEngine EasyClientEngine
		{
			get;
			private set;
		}

		/// <summary>
		/// Calls the base handler first so that ConnectionState, Connected and RetrialDelay already
		/// hold the new values when the event args are built.
		/// </summary>
		protected override void OnConnectionStateChange(ConnectionState oldValue)
		{
			base.OnConnectionStateChange(oldValue);
			ServerConditionChanged();
		}

		protected override void OnEngineChange(UAClientServerEngineBase oldValue)
		{
			base.OnEngineChange(oldValue);
			// The explicit cast throws if an engine of another type is assigned. A null engine
			// gives a null property, and ServerConditionChanged then forwards nothing.
			this.EasyClientEngine = (EasyUAClientEngine)this.Engine;
		}

		protected override void OnSessionExceptionChange(System.Exception oldValue)
		{
			base.OnSessionExceptionChange(oldValue);
			// The session exception is one of the event's fields, so a change in it alone produces
			// a new notification.
			ServerConditionChanged();
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Takes a snapshot of the current connection condition. RetrialDelay is reported only
		/// while Disconnected and is 0 in every other state, so it only tells the consumer when a
		/// reconnect attempt is pending.
		/// </summary>
		[NotNull]
		private EasyUAServerConditionChangedEventArgs MakeServerConditionChangedEventArgs()
		{
			System.Exception exception = this.SessionException;
			var eventArgs = new EasyUAServerConditionChangedEventArgs(this.EndpointDescriptor)
			{
				Exception	   = exception,
				ConnectionState = this.ConnectionState,
				Connected	   = this.Connected,
				RetrialDelay	= (this.ConnectionState == ConnectionState.Disconnected) ? this.RetrialDelay : 0,
			};
			return eventArgs;
		}

		/// <summary>
		/// Records the new condition and forwards it to the engine, unless it matches the last one
		/// recorded.
		/// </summary>
		private void ServerConditionChanged()
		{
			EasyUAServerConditionChangedEventArgs eventArgs = this.MakeServerConditionChangedEventArgs();
			// A snapshot that == reports equal to the stored one is dropped. Otherwise it replaces
			// the stored one, even when no engine is attached yet.
			lock (this._serializeLastServerConditionChangedEventArgs)
			{
				// Check whether repeated
				if (eventArgs == this._lastServerConditionChangedEventArgs)
				{
					return;
				}
				this._lastServerConditionChangedEventArgs = eventArgs;
			}
			// Runs after the lock is released, so engine handlers never execute while the lock is
			// held.
			EasyUAClientEngine engine = this.EasyClientEngine;
			if (engine == null)
			{
				return;
			}
			engine.SessionServerConditionChanged(this, eventArgs);
		}

		/// <summary>
		/// Starts BrowseList in the background through Parallelism.Maximum and returns its
		/// IAsyncResult. The null-value check runs first, so bad input fails on the caller's thread
		/// and not inside the background action.
		/// </summary>
		[NotNull]
		public IAsyncResult BeginBrowseList([NotNull] List<KeyValuePair<int, UABrowseArguments>> browseList, [ElementsCanBeNull] [NotNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray, [CanBeNull] AsyncCallback userCallback)
		{
			Check.RequiresAll((IEnumerable<KeyValuePair<int, UABrowseArguments>>) browseList, pair => pair.Value != null, "browseList");
			Action action = () => this.BrowseList(browseList, nodeElementCollectionResultArray);
			return Parallelism.Maximum.Start(action, userCallback);
		}

		/// <summary>
		/// Fills the caller's result array, which must be large enough for every key in browseList.
		/// For example, [(5, a), (2, b)] browses a and b in one request, and their results land in
		/// slots 5 and 2.
		/// </summary>
		public void BrowseList([NotNull] List<KeyValuePair<int, UABrowseArguments>> browseList, [ElementsCanBeNull] [NotNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray)
		{
			Check.RequiresAll((IEnumerable<KeyValuePair<int, UABrowseArguments>>) browseList, pair => pair.Value != null, "browseList");
			// Build list of nodes to browse
			var browseArray = new UABrowseEntry[browseList.Count];
			var index = 0;
			foreach (UABrowseArguments browseArguments in browseList.Select(indicesAndBrowseArguments => indicesAndBrowseArguments.Value))
			{
				var browseEntry = new UABrowseEntry(browseArguments.NodeDescriptor, browseArguments.BrowseParameters);
				browseArray[index] = browseEntry;
				index++;
			}
			// Browse all the nodes at once
			Exception[] exceptionArray;
			UANodeElementCollection[] collectionArray;
			// ReSharper disable once RedundantAssignment
			List<System.Exception>[] warningsArray;
			// BrowseNodes returns three arrays parallel to browseArray. Position i in each one
			// belongs to the i-th list entry.
			this.BrowseNodes(browseArray, out exceptionArray, out collectionArray, out warningsArray);
			// Transform the result
			index = 0;
			// The list is walked in the same order used to build browseArray, so the running index
			// lines up with the positional results while Key picks the output slot.
			foreach (KeyValuePair<int, UABrowseArguments> indexAndBrowseArguments in browseList)
			{
				UABrowseArguments browseArguments = indexAndBrowseArguments.Value;
				// Exception
				Exception exception = exceptionArray[index];
				// Result
				UANodeElementCollectionResult nodeElementCollectionResult = UANodeElementCollectionResult.Create(exception, collectionArray[index], browseArguments.State);
				// Diagnostics
				List<Exception> warnings = warningsArray[index];
				nodeElementCollectionResult.Diagnostics = new ExceptionCollection(warnings);
				// Save the result
				nodeElementCollectionResultArray[indexAndBrowseArguments.Key] = nodeElementCollectionResult;
				index++;
			}
		}

		/// <summary>
		/// Converts each input argument to its desired type. When types is null, the argument array
		/// is returned as it is. Arguments beyond types.Count, or with a null type, are copied
		/// unconverted. For example, args [1, "x"] with types [double] convert 1 to double and copy
		/// "x" unchanged. The first conversion failure stops the process: it is returned, and the
		/// output array is set to null.
		/// </summary>
		[CanBeNull]
		private static System.Exception ConvertArgumentArray([ElementsCanBeNull] [NotNull] object[] argumentArray, [CanBeNull] [ElementsNotNull] IList<Type> types, [CanBeNull] [ElementsCanBeNull] out object[] convertedArgumentArray)
		{
			if (types == null)
			{
				convertedArgumentArray = argumentArray;
				return null;
			}

			int length = argumentArray.Length;
			var newArgumentArray = new object[length];

			for (int index = 0; index < length; index++)
			{
				object variant;
				// A types list shorter than the arguments is allowed, and the remaining arguments
				// are simply not converted.
				Type desiredType = (index < types.Count) ? types[index] : null;
				if (desiredType != null)
				{
					System.Exception exception = UAClientEngine.ConvertValue(argumentArray[index], desiredType, out variant);
					if (exception != null)
					{
						convertedArgumentArray = null;
						return exception;
					}
				}
				else
				{
					variant = argumentArray[index];
				}
				newArgumentArray[index] = variant;
			}

			convertedArgumentArray = newArgumentArray;
			return null;
		}

		/// <summary>
		/// Starts CallList in the background and returns its IAsyncResult. The user callback is
		/// passed on to Parallelism.Maximum.Start.
		/// </summary>
		[NotNull]
		public IAsyncResult BeginCallList([NotNull] List<KeyValuePair<int, UACallArguments>> callList, [ElementsCanBeNull] [NotNull] ValueArrayResult[] valueArrayResultArray, [CanBeNull] AsyncCallback userCallback)
		{
			Action action = () => this.CallList(callList, valueArrayResultArray);
			return Parallelism.Maximum.Start(action, userCallback);
		}

		/// <summary>
		/// Calls with arguments that fail conversion get an error result right away and are left
		/// out of the server request. The rest are called together, and each result is stored at
		/// the call's key.
		/// </summary>
		public void CallList([NotNull] List<KeyValuePair<int, UACallArguments>> callList, [ElementsCanBeNull] [NotNull] ValueArrayResult[] valueArrayResultArray)
		{
			// Build list of nodes to call
			var newCallList = new List<KeyValuePair<int, UACallArguments>>();
			var callEntryList = new List<UACallEntry>();
			foreach (KeyValuePair<int, UACallArguments> indexAndCallArguments in callList)
			{
				UACallArguments callArguments = indexAndCallArguments.Value;
				Type[] inputTypes = callArguments.InputTypes;
				// Convert input arguments
				object[] outArguments;
				// The converted array goes into the call entry, and the caller's UACallArguments
				// is not changed.
				var exc = ConvertArgumentArray(callArguments.InputArguments, inputTypes, out outArguments);
				if (exc != null)
				{
					var result = new ValueArrayResult(callArguments.State, exc);
					valueArrayResultArray[indexAndCallArguments.Key] = result;
				}
				else
				{
					var entry = new UACallEntry(callArguments.NodeDescriptor, callArguments.MethodNodeDescriptor, outArguments);
					newCallList.Add(indexAndCallArguments);
					callEntryList.Add(entry);
				}
			}
			// If every call failed conversion, or the list was empty, no request is sent and all
			// results are already filled in.
			if (callEntryList.Count == 0)
			{
				return;
			}
			// Call all the nodes at once
			UACallEntry[] callArray = callEntryList.ToArray();
			Exception[] exceptionArray;
			object[][] valueArrayArray;
			List<System.Exception>[] warningsArray;
			this.CallMethods(callArray, out exceptionArray, out valueArrayArray, out warningsArray);
			// Transform the result
			var index = 0;
			// newCallList and callEntryList were filled in step, so position index in the returned
			// arrays matches the index-th entry here. Skipped calls have no position.
			foreach (KeyValuePair<int, UACallArguments> indexAndCallArguments in newCallList)
			{
				ValueArrayResult valueArrayResult;
				UACallArguments callArguments = indexAndCallArguments.Value;
				// Exception
				Exception exception = exceptionArray[index];
				if (exception == null)
				{
					// Result
					valueArrayResult = new ValueArrayResult(callArguments.State, valueArrayArray[index]);
				}
				else
				{
					valueArrayResult = new ValueArrayResult(callArguments.State, exception);
				}
				// Diagnostics
				List<Exception> warnings = warningsArray[index];
				valueArrayResult.Diagnostics = new ExceptionCollection(warnings);
				// Save the result
				valueArrayResultArray[indexAndCallArguments.Key] = valueArrayResult;
				index++;
			}
		}

		/// <summary>
		/// Starts ReadList in the background after checking on the caller's thread that no pair has
		/// a null value.
		/// </summary>
		[NotNull]
		public IAsyncResult BeginReadList([NotNull] List<KeyValuePair<int, UAReadArguments>> readList, [ElementsCanBeNull] [NotNull] UAAttributeDataResult[] attributeDataResultArray, [CanBeNull] AsyncCallback userCallback)
		{
			Check.RequiresAll((IEnumerable<KeyValuePair<int, UAReadArguments>>) readList, pair => pair.Value != null, "readList");
			Action action = () => this.ReadList(readList, attributeDataResultArray);
			return Parallelism.Maximum.Start(action, userCallback);
		}

		/// <summary>
		/// Reads attributes for every pair and stores each result at its key. With
		/// RestrictToSupportedTypes set, Value reads of unsupported types get their error result
		/// first and are removed before the read.
		/// </summary>
		public void ReadList([NotNull] List<KeyValuePair<int, UAReadArguments>> readList, [ElementsCanBeNull] [NotNull] UAAttributeDataResult[] attributeDataResultArray)
		{
			Check.RequiresAll((IEnumerable<KeyValuePair<int, UAReadArguments>>) readList, pair => pair.Value != null, "readList");
			// Reads the engine's shared parameters, so EasyClientEngine must already be set.
			if (EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
			{
				List<KeyValuePair<int, UAReadArguments>> readList2;
				this.CheckDataTypes(readList, attributeDataResultArray, out readList2);
				readList = readList2;
			}
			this.ReadListInternal(readList, attributeDataResultArray);
		}

		/// <summary>
		/// Reads all entries in one request through ReadAttributes. Both loops run in parallel: the
		/// first writes only slot i of its arrays, and the second writes only the slot named by its
		/// pair's key.
		/// </summary>
		private void ReadListInternal([NotNull] List<KeyValuePair<int, UAReadArguments>> readList, [ElementsCanBeNull] [NotNull] UAAttributeDataResult[] attributeDataResultArray)
		{
			Check.RequiresAll((IEnumerable<KeyValuePair<int, UAReadArguments>>) readList, pair => pair.Value != null, "readList");
			// Build list of nodes to read
			var readEntryArray = new UAReadEntry[readList.Count];
			var maximumAgeArray = new double[readList.Count];
			// Each entry carries its own MaximumAge, collected into a parallel array that
			// ReadAttributes consumes by position.
			System.Threading.Tasks.Parallel.For(0, readList.Count, i =>
			{
				UAReadArguments readArguments = readList[i].Value;
				var readEntry = new UAReadEntry(readArguments.NodeDescriptor, readArguments.AttributeId, readArguments.IndexRangeList, readArguments.ReadParameters.EncodingName);
				readEntryArray[i] = readEntry;
				maximumAgeArray[i] = readArguments.ReadParameters.MaximumAge;
			});
			// Read all the nodes at once
			Exception[] exceptionArray;
			UAAttributeData[] attributeDataArray;
			List<System.Exception>[] warningsArray;
			this.ReadAttributes(readEntryArray, maximumAgeArray, out exceptionArray, out attributeDataArray, out warningsArray);
			// Transform the result
			System.Threading.Tasks.Parallel.For(0, readList.Count, i =>
			{
				// Pair i matches position i in the three arrays returned by ReadAttributes,
				// because readList was not reordered after readEntryArray was built.
				KeyValuePair<int, UAReadArguments> indexAndReadArguments = readList[i];
				UAReadArguments readArguments = indexAndReadArguments.Value;
				// Exception
				Exception exception = exceptionArray[i];
				// Result
				UAAttributeDataResult attributeDataResult = UAAttributeDataResult.Create(exception, attributeDataArray[i], readArguments.State);
				// Diagnostics
				List<Exception> warnings = warningsArray[i];
				attributeDataResult.Diagnostics = new ExceptionCollection(warnings);
				// Save the result
				attributeDataResultArray[indexAndReadArguments.Key] = attributeDataResult;
			});
		}

		/// <summary>
		/// Starts WriteList in the background and returns its IAsyncResult. Unlike the browse and
		/// read variants, no arguments are checked up front.
		/// </summary>
		[NotNull]
		public IAsyncResult BeginWriteList([NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList, [ElementsCanBeNull] [NotNull] UAWriteResult[] writeResultArray, [CanBeNull] AsyncCallback userCallback)
		{
			Action action = () => this.WriteList(writeList, writeResultArray);
			return Parallelism.Maximum.Start(action, userCallback);
		}

		/// <summary>
		/// Runs the optional supported-type check first. Value writes with no ValueType then have
		/// their type resolved, and every write that is still valid is sent in one batch.
		/// </summary>
		public void WriteList([NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList, [ElementsCanBeNull] [NotNull] UAWriteResult[] writeResultArray)
		{
			if (this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
			{
				List<KeyValuePair<int, UAWriteArguments>> writeList2;
				this.CheckDataTypes(writeList, writeResultArray, out writeList2);
				writeList = writeList2;
			}

			// Writes that can go directly, and Value writes whose value type must be resolved first
			var internalWriteList = new List<KeyValuePair<int, UAWriteArguments>>();
			var resolveWriteList = new List<KeyValuePair<int, UAWriteArguments>>();
			foreach (KeyValuePair<int, UAWriteArguments> indexAndWriteArguments in writeList)
			{
				UAWriteArguments writeArguments = indexAndWriteArguments.Value;
				// Only a Value write with an unknown .NET value type needs the node's data type
				// and value rank before its data can be converted. Writes of other attributes, or
				// with ValueType set, go straight through.
				if (writeArguments.AttributeId == UAAttributeId.Value && writeArguments.ValueType == null)
				{
					resolveWriteList.Add(indexAndWriteArguments);
				}
				else
				{
					internalWriteList.Add(indexAndWriteArguments);
				}
			}

			// Must run before WriteListInternal, because it adds the resolved writes to
			// internalWriteList. Writes whose type lookup fails get their result here and are
			// never sent.
			this.ResolveWriteList(resolveWriteList, internalWriteList, writeResultArray);
			this.WriteListInternal(internalWriteList, writeResultArray);
		}

		/// <summary>
		/// Looks up type information for each pending Value write. On failure, it stores an error
		/// result at the write's key. On success, it adds a copy of the arguments, completed with
		/// DataTypeId, ValueRank and ValueType, to internalWriteList.
		/// </summary>
		private void ResolveWriteList([NotNull] List<KeyValuePair<int, UAWriteArguments>> resolveWriteList,
			[NotNull] ICollection<KeyValuePair<int, UAWriteArguments>> internalWriteList,
			[ElementsCanBeNull] [NotNull] UAWriteResult[] writeResultArray)
		{
			IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable = resolveWriteList.Select(pair =>
			{
				UAWriteArguments writeArguments = pair.Value;
				return new ValueArguments<UANodeDescriptor>(pair, writeArguments.NodeDescriptor);
			});
			IEnumerable<ValueResult<UATypeInformation>> typeInformationResultEnumerable = this.ObtainTypeInformation(nodeDescriptorArgumentsEnumerable);
			foreach (ValueResult<UATypeInformation> typeInformationResult in typeInformationResultEnumerable)
			{
				// The whole (key, arguments) pair was passed as state to ObtainTypeInformation, so
				// it comes back here and links each result to its write.
				var indexAndWriteArguments = (KeyValuePair<int, UAWriteArguments>) typeInformationResult.State;
				int index = indexAndWriteArguments.Key;
				UAWriteArguments writeArguments = indexAndWriteArguments.Value;
				System.Exception exception = typeInformationResult.Exception;
				if (exception != null)
				{
					writeResultArray[index] = new UAWriteResult(writeArguments.State, exception);
					continue;
				}
				// Complete the arguments with the type information
				UATypeInformation typeInformation = typeInformationResult.Value;
				// The value type depends on the value being written as well as on the node's
				// element type and rank.
				Type valueType = UAType.GetValueType(typeInformation.ElementType, typeInformation.ValueRank, writeArguments.AttributeData.Value);
				var resolvedWriteArguments = new UAWriteArguments(writeArguments)
				{
					DataTypeId = typeInformation.DataTypeId,
					ValueRank = typeInformation.ValueRank,
					ValueType = valueType
				};
				// Keeps the original key, so the result still lands in the caller's slot even
				// though resolved writes come after the direct ones in the list.
				internalWriteList.Add(new KeyValuePair<int, UAWriteArguments>(index, resolvedWriteArguments));
			}
		}

		/// <summary>
		/// Converts each write's attribute data to the target type. Failures get an immediate error
		/// result. The rest are sent in one WriteAttributes request, and each outcome is stored at
		/// its key.
		/// </summary>
		private void WriteListInternal([NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList, [ElementsCanBeNull] [NotNull] UAWriteResult[] writeResultArray)
		{
			// Build list of nodes to write
			var newWriteList = new List<KeyValuePair<int, UAWriteArguments>>();
			var writeEntryList = new List<UAWriteEntry>();
			foreach (KeyValuePair<int, UAWriteArguments> indexAndWriteArguments in writeList)
			{
				UAWriteArguments writeArguments = indexAndWriteArguments.Value;
				Type attributeType = writeArguments.AttributeType;
				// Convert attribute data
				UAAttributeData convertedAttributeData;
				// Uses AttributeType together with the DataTypeId that may have been filled in by
				// ResolveWriteList.
				System.Exception exception = ConvertAttributeData(writeArguments.AttributeData, attributeType, writeArguments.DataTypeId, out convertedAttributeData);
				if (exception != null)
				{
					var result = new UAWriteResult(writeArguments.State, exception);
					writeResultArray[indexAndWriteArguments.Key] = result;
				}
				else
				{
					var entry = new UAWriteEntry(writeArguments.NodeDescriptor, writeArguments.AttributeId, writeArguments.IndexRangeList, convertedAttributeData);
					newWriteList.Add(indexAndWriteArguments);
					writeEntryList.Add(entry);
				}
			}
			// When every conversion failed, or nothing was left to write, no request is made.
			if (writeEntryList.Count == 0)
			{
				return;
			}
			// Write all the nodes at once
			UAWriteEntry[] writeArray = writeEntryList.ToArray();
			Exception[] exceptionArray;
			UAWriteOutcome[] writeOutcomeArray;
			List<System.Exception>[] warningsArray;
			this.WriteAttributes(writeArray, out exceptionArray, out writeOutcomeArray, out warningsArray);
			// Transform the result
			var index = 0;
			foreach (KeyValuePair<int, UAWriteArguments> indexAndWriteArguments in newWriteList)
			{
				UAWriteArguments writeArguments = indexAndWriteArguments.Value;
				UAWriteOutcome writeOutcome = writeOutcomeArray[index];
				// The exception from WriteAttributes may be null, which means success. Clamped and
				// CompletesAsynchronously are copied from that write's outcome.
				var writeResult = new UAWriteResult(writeArguments.State, exceptionArray[index])
				{
					Diagnostics = new ExceptionCollection(warningsArray[index]),
					Clamped = writeOutcome.Clamped,
					CompletesAsynchronously = writeOutcome.CompletesAsynchronously
				};
				// Save the result
				writeResultArray[indexAndWriteArguments.Key] = writeResult;
				index++;
			}
		}

		/// <summary>
		/// Positional variant used by the base session. Without RestrictToSupportedTypes it defers
		/// to the base. Otherwise each (node, attribute) tuple is checked through the generic
		/// overload. Slot i gets the result's exception and diagnostics, or an empty warnings list
		/// when the entry passed.
		/// </summary>
		internal override void CheckDataTypes([NotNull] Tuple<UANodeDescriptor, UAAttributeId>[] argumentArray, out Exception[] exceptionArray, out List<System.Exception>[] warningsArray)
		{
			if (!this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
			{
				base.CheckDataTypes(argumentArray, out exceptionArray, out warningsArray);
				return;
			}

			int length = argumentArray.Length;
			exceptionArray = new Exception[length];
			warningsArray = new List<System.Exception>[length];
			if (length == 0)
			{
				return;
			}

			// Uses each tuple's position as its key, so generic results land back in slot i of
			// resultArray.
			List<KeyValuePair<int, UAAttributeArguments>> oldArgumentsList = argumentArray.Select((argument, i) =>
				new KeyValuePair<int, UAAttributeArguments>(i,
					new UAAttributeArguments(this.EndpointDescriptor, argument.Item1, argument.Item2))).ToList();
			OperationResult[] resultArray = new OperationResult[length];
			List<KeyValuePair<int, UAAttributeArguments>> internalArgumentsList;
			this.CheckDataTypes(oldArgumentsList, resultArray, out internalArgumentsList);
			for (int i = 0; i < length; i++)
			{
				OperationResult result = resultArray[i];
				// The generic check leaves passing entries null, so null here means supported,
				// with no exception and no warnings.
				if (result == null)
				{
					warningsArray[i] = new List<System.Exception>();
					continue;
				}
				exceptionArray[i] = result.Exception;
				warningsArray[i] = result.Diagnostics.ToList();
			}
		}

		/// <summary>
		/// Splits the list: only Value attribute entries are checked. The others pass through
		/// unchecked. The returned list has the other entries first and the passing Value entries
		/// after them. Keys are kept, so order does not matter to callers that store results by
		/// key.
		/// </summary>
		private void CheckDataTypes<TArguments, TResult>([NotNull] List<KeyValuePair<int, TArguments>> oldArgumentsList, [ElementsCanBeNull] [NotNull] TResult[] resultArray, [NotNull] out List<KeyValuePair<int, TArguments>> newArgumentsList)
			where TArguments : UAAttributeArguments
			where TResult : OperationResult, new()
		{
			if (oldArgumentsList.Count == 0)
			{
				newArgumentsList = new List<KeyValuePair<int, TArguments>>();
				return;
			}

			// Value attribute arguments, to be checked for data types
			var valueArgumentsList = new List<KeyValuePair<int, TArguments>>();
			// Other arguments, to be passed through unchecked
			var otherArgumentsList = new List<KeyValuePair<int, TArguments>>();
			foreach (var pair in oldArgumentsList)
			{
				TArguments arguments = pair.Value;
				if (arguments.AttributeId == UAAttributeId.Value)
				{
					valueArgumentsList.Add(pair);
				}
				else
				{
					otherArgumentsList.Add(pair);
				}
			}

			// Check the Value arguments for data types
			List<KeyValuePair<int, TArguments>> valueArgumentsList2;
			this.CheckDataTypesInternal(valueArgumentsList, resultArray, out valueArgumentsList2);

			// Consolidate the resulting list
			newArgumentsList = otherArgumentsList.Concat(valueArgumentsList2).ToList();
		}

		/// <summary>
		/// Gets type information for each entry and tests it with CheckSupported. A failed lookup
		/// or an unsupported type stores a new TResult with the entry's state and exception at the
		/// key. Entries that pass are returned for further processing.
		/// </summary>
		private void CheckDataTypesInternal<TArguments, TResult>([NotNull] List<KeyValuePair<int, TArguments>> oldArgumentsList,
			[ElementsCanBeNull] [NotNull] TResult[] resultArray,
			[NotNull] out List<KeyValuePair<int, TArguments>> newArgumentsList)
			where TArguments : UAAttributeArguments
			where TResult : OperationResult, new()
		{
			newArgumentsList = new List<KeyValuePair<int, TArguments>>();
			if (oldArgumentsList.Count == 0)
			{
				return;
			}
			IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable = oldArgumentsList.Select(pair =>
			{
				TArguments argument = pair.Value;
				return new ValueArguments<UANodeDescriptor>(pair, argument.NodeDescriptor);
			});
			IEnumerable<ValueResult<UATypeInformation>> typeInformationResultEnumerable = this.ObtainTypeInformation(nodeDescriptorArgumentsEnumerable);
			foreach (ValueResult<UATypeInformation> typeInformationResult in typeInformationResultEnumerable)
			{
				// The whole pair travelled as state through ObtainTypeInformation, and casting it
				// back recovers both the key and the arguments.
				KeyValuePair<int, TArguments> indexAndArgument = (KeyValuePair<int, TArguments>) typeInformationResult.State;
				int index = indexAndArgument.Key;
				TArguments argument = indexAndArgument.Value;
				System.Exception exception = typeInformationResult.Exception;
				if (exception == null)
				{
					// Read the results
					UATypeInformation typeInformation = typeInformationResult.Value;
					// For Value attribute, check data type and value rank support
					exception = this.CheckSupported(typeInformation);
				}
				if (exception != null)
				{
					// Creating TResult with new() is why the generic constraint requires a
					// parameterless constructor.
					resultArray[index] = new TResult
					{
						State = argument.State,
						Exception = exception
					};
				}
				else
				{
					newArgumentsList.Add(new KeyValuePair<int, TArguments>(index, argument));
				}
			}
		}

		/// <summary>
		/// Returns null when the option is off, for the BaseDataType id, and for element types
		/// outside the listed set. Any Object element type is rejected, with an extra note when the
		/// rank is OneOrMoreDimensions. LocalizedText, NodeClass, NodeId, QualifiedName, StatusCode
		/// and XmlElement are rejected too.
		/// </summary>
		[CanBeNull]
		private System.Exception CheckSupported([NotNull] UATypeInformation typeInformation)
		{
			if (!this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
			{
				return null;
			}

			UANodeId dataTypeId = typeInformation.DataTypeId;
			// A BaseDataType id accepts any value, so it is not treated as an unsupported Object
			// mapping.
			if (dataTypeId == UADataTypeIds.BaseDataType)
			{
				return null;
			}

			Type elementType = typeInformation.ElementType;
			int valueRank = typeInformation.ValueRank;
			string additionalInformation = null;
			// An Object element type falls through to the error message whatever its rank. The
			// rank only adds the extra note.
			if (elementType == typeof(Object))
			{
				if (valueRank == UAValueRanks.OneOrMoreDimensions)
				{
					additionalInformation = "Specifically, ValueRank of OneOrMoreDimensions (0) is not supported in this case.";
				}
			}
			else if (elementType != typeof(Object)
				&& elementType != typeof(UALocalizedText)
				&& elementType != typeof(UANodeClass)
				&& elementType != typeof(UANodeId)
				&& elementType != typeof(UAQualifiedName)
				&& elementType != typeof(UAStatusCode)
				&& elementType != typeof(XmlElement))
			{
				return null;
			}

			string message = string.Format(CultureInfo.CurrentCulture,
				"The data type ID \"{0}\" with value rank {1}, resolving to element type \"{2}\" is not fully supported, and cannot be used when the '{3}' option is set.",
				dataTypeId, valueRank, elementType, "RestrictToSupportedTypes");
			if (!string.IsNullOrEmpty(additionalInformation))
			{
				message += " Additional information: " + additionalInformation;
			}
			var exception = new EasyUAEngineException(message);
			return exception;
		}

		/// <summary>
		/// Maps a data type id to a .NET type and caches the outcome for that id. Both the cache
		/// lookup and a first-time resolution, which may browse the server, run under the
		/// dictionary lock, so concurrent callers wait for each other.
		/// </summary>
		[CanBeNull]
		private System.Exception DetermineDataType([NotNull] UANodeId dataTypeId, [CanBeNull] out Type dataType)
		{
			ValueResult<Type> dataTypeResult;
			// On a cache miss, the result is computed and stored inside the lock and returned
			// directly. Only a cache hit reaches the lines after the lock.
			lock (this._dataTypeResultDictionary)
			{
				if (!this._dataTypeResultDictionary.TryGetValue(dataTypeId, out dataTypeResult))
				{
					// Determine types from the address space
					var exception = this.DetermineDataTypeInternal(dataTypeId, out dataType);
					dataTypeResult = exception == null
						? ValueResult.Success(dataType)
						: ValueResult.Failure<Type>(exception);
					this._dataTypeResultDictionary.AddNew(dataTypeId, dataTypeResult);
					return exception;
				}
			}
			dataType = dataTypeResult.Value;
			return dataTypeResult.Exception;
		}

		/// <summary>
		/// Climbs the HasSubtype hierarchy until UAType.FindDataType recognizes an id. For example,
		/// a custom subtype of Int32 fails the first match, the inverse browse returns the Int32
		/// id, and the second iteration matches. If the chain stops, the result is typeof(Object)
		/// with no exception.
		/// </summary>
		[CanBeNull]
		private System.Exception DetermineDataTypeInternal([NotNull] UANodeId dataTypeId, [CanBeNull] out Type dataType)
		{
			// Limits the walk to 10 supertype browses. After the 10th, one more FindDataType
			// attempt is made and then the loop ends.
			int remainingDepthCounter = 10;
			var encounteredTypeIdSet = new HashSet<UANodeId>();
			while (true)
			{
				// Match data type for the data type id
				if (UAType.FindDataType(dataTypeId, out dataType))
				{
					return null;
				}
				// Prevent loops
				if (remainingDepthCounter == 0)
				{
					break;
				}
				remainingDepthCounter--;
				// Remembers visited ids so that a cyclic supertype chain stops instead of going
				// round again.
				encounteredTypeIdSet.AddNew(dataTypeId);
				// Browse for supertype
				var browseParameters = new UABrowseParameters(UANodeClass.DataType, UABrowseDirections.Inverse,
					UAReferenceTypeIds.HasSubtype);
				var browseArray = new[] { new UABrowseEntry(dataTypeId, browseParameters) };
				System.Exception[] exceptionArray;
				UANodeElementCollection[] nodeElementCollectionArray;
				// ReSharper disable once RedundantAssignment
				List<System.Exception>[] warningsArray;
				this.BrowseNodes(browseArray, out exceptionArray, out nodeElementCollectionArray, out warningsArray);
				System.Exception exception = exceptionArray[0];
				UANodeElementCollection nodeElementCollection = nodeElementCollectionArray[0];
				List<System.Exception> warnings = warningsArray[0];
				if (exception != null)
				{
					break;
				}
				int count = nodeElementCollection.Count;
				if (count != 1)
				{
					// A browse error or anything other than exactly one supertype ends the walk
					// with the Object fallback, not with an error.
					break;
				}
				UANodeElement nodeElement = nodeElementCollection[0];
				dataTypeId = nodeElement.NodeId;
				// Prevent loops
				if (encounteredTypeIdSet.Contains(dataTypeId))
				{
					break;
				}
			}
			dataType = typeof (Object);
			return null;
		}

		/// <summary>
		/// Takes the data type id from the DataType read, maps it to an element type, and then
		/// takes the value rank from the ValueRank read. The first failure is returned.
		/// </summary>
		[CanBeNull]
		private System.Exception DetermineValueType([NotNull] UAAttributeDataResult dataTypeResult, [NotNull] UAAttributeDataResult valueRankResult, [CanBeNull] out UANodeId dataTypeId, out int valueRank, [CanBeNull] out Type elementType)
		{
			// The outputs are set to defaults first, so on any early error the caller sees null, 0
			// and null.
			dataTypeId = null;
			valueRank = 0;
			elementType = null;
			// Get data type id
			System.Exception exception;
			UANodeId dataTypeId2;
			exception = this.GetDataTypeId(dataTypeResult, out dataTypeId2);
			if (exception != null)
			{
				return exception;
			}
			// Determine data type
			System.Exception exception2;
			Type elementType2;
			exception2 = this.DetermineDataType(dataTypeId2, out elementType2);
			if (exception2 != null)
			{
				return exception2;
			}
			// Get value rank
			System.Exception exception3;
			int valueRank2;
			exception3 = EasyUAClientSession.GetValueRank(valueRankResult, out valueRank2);
			if (exception3 != null)
			{
				return exception3;
			}
			// Return the values
			dataTypeId = dataTypeId2;
			valueRank = valueRank2;
			elementType = elementType2;
			return null;
		}

		/// <summary>
		/// An exception from the read itself is returned as it is. Otherwise
		/// UAClientEngine.ObtainUANodeId extracts and validates the node id from the read result.
		/// </summary>
		[CanBeNull]
		private static System.Exception GetDataTypeId([NotNull] UAAttributeDataResult dataTypeResult, [CanBeNull] out UANodeId dataTypeId)
		{
			dataTypeId = null;
			System.Exception exception = dataTypeResult.Exception;
			if (exception != null)
			{
				// This exception is reported as a general problem, properly
				return exception;
			}
			UAAttributeData attributeData = dataTypeResult.AttributeData;
			// Validate the value
			exception = UAClientEngine.ObtainUANodeId(dataTypeResult, out dataTypeId);
			return exception;
		}

		/// <summary>
		/// Extracts an Int32 from the ValueRank read and checks it with
		/// UAUtilities.IsValidValueRank. An invalid rank produces an EasyUAEngineException with a
		/// formatted message, and valueRank stays 0.
		/// </summary>
		[CanBeNull]
		private static System.Exception GetValueRank([NotNull] UAAttributeDataResult valueRankResult, out int valueRank)
		{
			valueRank = 0;
			// Get value of the value rank
			System.Exception exception;
			int attributeValueRank;
			exception = UAClientEngine.ObtainInt32(valueRankResult, out attributeValueRank);
			if (exception != null)
			{
				return exception;
			}
			// Validate the value rank
			if (!UAUtilities.IsValidValueRank(attributeValueRank))
			{
				string message = string.Format(CultureInfo.CurrentCulture, Resource1.EasyUAEngine_GetValueRank_NotValid, attributeValueRank);
				return new EasyUAEngineException(message);
			}
			// Return results
			valueRank = attributeValueRank;
			return null;
		}

		/// <summary>
		/// Returns one result per input, in input order, each carrying the input's state. An empty
		/// input returns an empty array without connecting.
		/// </summary>
		[NotNull]
		public IEnumerable<ValueResult<UATypeInformation>> ObtainTypeInformation([NotNull] IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable)
		{
			// Turns the input into an array only once, so a lazy sequence is not enumerated twice.
			var nodeDescriptorArgumentsArray = nodeDescriptorArgumentsEnumerable as ValueArguments<UANodeDescriptor>[] ?? nodeDescriptorArgumentsEnumerable.ToArray();
			int length = nodeDescriptorArgumentsArray.Length;
			var typeInformationResultArray = new ValueResult<UATypeInformation>[length];
			if (length == 0)
			{
				return typeInformationResultArray;
			}
			this.ObtainTypeInformationInternal(nodeDescriptorArgumentsArray, typeInformationResultArray);
			return typeInformationResultArray;
		}

		/// <summary>
		/// Fills typeInformationResultArray by position. Cached entries are answered directly, and
		/// the rest are read from the server and added to the cache when they succeed.
		/// </summary>
		private void ObtainTypeInformationInternal([ElementsNotNull] [NotNull] ValueArguments<UANodeDescriptor>[] nodeDescriptorArgumentsArray,
			[ElementsCanBeNull] [NotNull] ValueResult<UATypeInformation>[] typeInformationResultArray)
		{
			Exception connectException;
			int length = nodeDescriptorArgumentsArray.Length;
			using (this.ExternalConnectAndLock(out connectException))
			{
				// If connecting fails, every slot gets the same connection exception and nothing
				// is read.
				if (connectException != null)
				{
					System.Threading.Tasks.Parallel.For(0, length, i =>
					{
						ValueArguments<UANodeDescriptor> arguments = nodeDescriptorArgumentsArray[i];
						typeInformationResultArray[i] = new ValueResult<UATypeInformation>(arguments.State, connectException);
					});
					return;
				}
				// The lock covers the cache check, the server read and the cache update together.
				// ReadTypeInformation is lazy, so its reads run while the foreach below enumerates
				// it, still inside this lock.
				lock (this._typeInformationDictionary)
				{
					// Read what we need only
					var nodeDescriptorArgumentsList = new List<ValueArguments<UANodeDescriptor>>();
					for (int index = 0; index < length; index++)
					{
						ValueArguments<UANodeDescriptor> arguments = nodeDescriptorArgumentsArray[index];
						UANodeDescriptor nodeDescriptor = arguments.Value;
						// ReSharper disable once RedundantAssignment
						object state = arguments.State;
						UATypeInformation typeInformation;
						if (this._typeInformationDictionary.TryGetValue(nodeDescriptor, out typeInformation))
						{
							// Already in the dictionary
							typeInformationResultArray[index] = new ValueResult<UATypeInformation>(state, typeInformation);
						}
						else
						{
							// Add to the list
							nodeDescriptorArgumentsList.Add(new ValueArguments<UANodeDescriptor>(Tuple.Create(state, index), nodeDescriptor));
						}
					}
					// Read what remains
					var unconvertedTypeInformationResultEnumerable = this.ReadTypeInformation(nodeDescriptorArgumentsList);

					// Process the results
					foreach (ValueResult<UATypeInformation> typeInformationResult in unconvertedTypeInformationResultEnumerable)
					{
						// Unpacks the state wrapped above into the caller's state and the output
						// position.
						var indices = (Tuple<object, int>) typeInformationResult.State;
						object state = indices.Item1;
						int index = indices.Item2;
						System.Exception exception = typeInformationResult.Exception;
						if (exception != null)
						{
							typeInformationResultArray[index] = new ValueResult<UATypeInformation>(state, exception);
							continue;
						}
						UATypeInformation typeInformation = typeInformationResult.Value;
						// Save result
						typeInformationResultArray[index] = new ValueResult<UATypeInformation>(state, typeInformation);
						// Store in the dictionary
						ValueArguments<UANodeDescriptor> arguments = nodeDescriptorArgumentsArray[index];
						UANodeDescriptor nodeDescriptor = arguments.Value;
						// Stores only successes, so a failed node is looked up again on the next
						// request.
						this._typeInformationDictionary[nodeDescriptor] = typeInformation;
					}
				}
			}
		}

		/// <summary>
		/// Lazy iterator: issues one batched ReadList for ValueRank and DataType of every node,
		/// then yields one type-information result per node, in input order. These reads target
		/// non-Value attributes, so the supported-type filter in ReadList lets them through without
		/// another type lookup.
		/// </summary>
		[NotNull]
		private IEnumerable<ValueResult<UATypeInformation>> ReadTypeInformation([NotNull] IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable)
		{
			var nodeDescriptorArgumentsList = nodeDescriptorArgumentsEnumerable as IList<ValueArguments<UANodeDescriptor>> ?? nodeDescriptorArgumentsEnumerable.ToList();

			// Determine the list of reads to be issued
			var readList = new List<KeyValuePair<int, UAReadArguments>>();
			foreach (ValueArguments<UANodeDescriptor> nodeDescriptorArguments in nodeDescriptorArgumentsList)
			{
				UANodeDescriptor nodeDescriptor = nodeDescriptorArguments.Value;
				var attributeArguments = new UANodeArguments(this.EndpointDescriptor, nodeDescriptor)
				{
					State = nodeDescriptorArguments.State
				};
				// Adds two reads per node, so the read list holds 2n entries with keys 0 to 2n-1.
				EasyUAClientSession.AddArgumentsToReadList(attributeArguments, readList);
			}
			// Do not send a read at all (would result in an exception from the SDK)
			if (readList.Count == 0)
			{
				yield break;
			}
			var attributeDataResultArray = new UAAttributeDataResult[readList.Count];
			// Issue the read
			this.ReadList(readList, attributeDataResultArray);
			// Convert the results to type information, and return them
			int index = 0;
			foreach (ValueArguments<UANodeDescriptor> nodeDescriptorArguments in nodeDescriptorArgumentsList)
			{
				var nodeDescriptor = nodeDescriptorArguments.Value;
				// The results carry the node's state, which was copied into both reads.
				var state = attributeDataResultArray[index].State;
				UANodeId dataTypeId;
				int valueRank;
				Type elementType;
				var exception = this.RetrieveElementType(attributeDataResultArray, index, out dataTypeId, out valueRank, out elementType);
				// Moves past this node's pair of results: ValueRank at 2k and DataType at 2k+1.
				index += 2;
				if (exception != null)
				{
					yield return new ValueResult<UATypeInformation>(state, exception);
				}
				else
				{
					yield return new ValueResult<UATypeInformation>(state, new UATypeInformation(dataTypeId, valueRank, elementType));
				}
			}
		}

		/// <summary>
		/// attributeDataResultArray[index] holds the ValueRank read and [index + 1] the DataType
		/// read, as AddArgumentsToReadList adds them. The call passes [index + 1] as the data type
		/// result and [index] as the value rank result, which matches them correctly despite the
		/// local names.
		/// </summary>
		[CanBeNull]
		private System.Exception RetrieveElementType([ElementsNotNull] [NotNull] UAAttributeDataResult[] attributeDataResultArray, int index, [CanBeNull] out UANodeId dataTypeId, out int valueRank, [CanBeNull] out Type elementType)
		{
			UAAttributeDataResult dataTypeIdResult = attributeDataResultArray[index];
			UAAttributeDataResult valueRankResult = attributeDataResultArray[index + 1];
			// Interpret read results, determine the element type
			var exception = this.DetermineValueType(valueRankResult, dataTypeIdResult, out dataTypeId, out valueRank, out elementType);
			if (exception != null)
			{
				return exception;
			}
			return null;
		}

		/// <summary>
		/// Appends the ValueRank read and then the DataType read for one node, both keyed by their
		/// position in readList. RetrieveElementType depends on this order and on the fact that
		/// exactly two reads are added.
		/// </summary>
		private static void AddArgumentsToReadList([NotNull] UANodeArguments nodeArguments, [NotNull] List<KeyValuePair<int, UAReadArguments>> readList)
		{
			// Read ValueRank
			var valueRankArguments = new UAReadArguments(nodeArguments, UAAttributeId.ValueRank)
			{
				State = nodeArguments.State
			};
			// Using readList.Count as the key makes each key equal to the entry's index, so
			// results come back in list order.
			readList.Add(new KeyValuePair<int, UAReadArguments>(readList.Count, valueRankArguments));
			// Read DataType
			var dataTypeArguments = new UAReadArguments(nodeArguments, UAAttributeId.DataType)
			{
				State = nodeArguments.State
			};
			readList.Add(new KeyValuePair<int, UAReadArguments>(readList.Count, dataTypeArguments));
		}

		/// <summary>
		/// Once the base handling is done, this session's notification group is cancelled through
		/// the engine's client interaction.
		/// </summary>
		protected override void OnSdkSessionCreateFailure()
		{
			base.OnSdkSessionCreateFailure();
			IEasyUAClientInteraction clientInteraction = this.EasyClientEngine.ClientInteraction;
			clientInteraction.CancelNotificationGroup(this.ServiceProvider, this);
		}

		/// <summary>
		/// The decision is left to the engine's client interaction, which receives the endpoint,
		/// domains, server certificate, default reply and timeout. Its answer is returned without
		/// change.
		/// </summary>
		protected override bool UserAllowEndpointDomain(UAClientEngine clientEngine, string endpointUrl, string domains, BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate serverCertificate, bool defaultReply, int millisecondsTimeout)
		{
			IEasyUAClientInteraction clientInteraction = this.EasyClientEngine.ClientInteraction;
			bool replyToUser = clientInteraction.AllowEndpointDomain(this.ServiceProvider, endpointUrl, domains, serverCertificate, defaultReply, millisecondsTimeout);
			return replyToUser;
		}
	}
}
