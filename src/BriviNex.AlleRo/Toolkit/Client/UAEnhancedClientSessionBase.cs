/*
 * Extends the client session with limits and identity data read from the connected server's
 * standard Server object, caching them in nullable fields. On connect, OnConnected uses the server
 * start time to decide whether to re-read MaxNodesPerRead and then one batched read of
 * capabilities, operation limits, start time and build info. The limit overrides return those
 * fields when present and otherwise defer to the base session. Build info also selects per-product
 * workarounds for browse references and monitored items per subscription. Static helpers parse
 * version strings and turn failed, out-of-range or invalid read results into null.
 */
using System.Globalization;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// OPC UA client session that adds features on top of <see cref="UAClientSession"/>.
/// </summary>
internal /*open*/ class UAEnhancedClientSessionBase : UAClientSession
{
	#region Internal static methods

	/// <summary>
	/// Splits SoftwareVersion and BuildNumber at their first dot. A null field becomes an empty
	/// string, and the appended dot makes Split with a count of 2 return two elements, so index 1
	/// exists even for an empty or dotless value. NumberStyles.None rejects signs and whitespace,
	/// and any part that fails TryParse stays 0, so a server without build info yields (0, 0, 0,
	/// 0).
	/// </summary>
	internal static (int VersionMajor, int VersionMinor, int BuildMajor, int BuildMinor) GetVersionAndBuildNumbers(
		[NotNull] BuildInfo sdkBuildInfo)
	{
		// BuildInfo fields may be null if Standard UA variables are not implemented in the server
		var softwareVersionFields = ((sdkBuildInfo.SoftwareVersion ?? "") + ".").Split(new[] { '.' }, 2);
		int.TryParse(softwareVersionFields[0], NumberStyles.None, CultureInfo.InvariantCulture,
			out int versionMajor);
		int.TryParse(softwareVersionFields[1], NumberStyles.None, CultureInfo.InvariantCulture,
			out int versionMinor);
		var buildNumberFields = ((sdkBuildInfo.BuildNumber ?? "") + ".").Split(new[] { '.' }, 2);
		int.TryParse(buildNumberFields[0], NumberStyles.None, CultureInfo.InvariantCulture, out int buildMajor);
		int.TryParse(buildNumberFields[1], NumberStyles.None, CultureInfo.InvariantCulture, out int buildMinor);
		return (versionMajor, versionMinor, buildMajor, buildMinor);
	}

	/// <summary>
	/// Matches exact manufacturer and product name pairs through a property pattern,
	/// case-sensitively; either listed pair gives true.
	/// </summary>
	internal static bool IsKepServerExOrItsBranding([NotNull] BuildInfo buildInfo)
	{
		return
			buildInfo is { ManufacturerName: "Kepware", ProductName: "KEPServerEX" } or
				{ ManufacturerName: "Software Toolbox", ProductName: "TOP Server" };
	}

	/// <summary>
	/// A server reporting no version numbers parses as (0, 0, 0, 0), so a matched product without
	/// build numbers counts as affected.
	/// </summary>
	internal static bool IsKepServerExOrItsBrandingWithMessageSizeBug([NotNull] BuildInfo sdkBuildInfo)
	{
		return
			IsKepServerExOrItsBranding(sdkBuildInfo) &&
				!IsVersionAndBuildGreaterThanOrEqualTo(sdkBuildInfo, (6, 4, 321, 0));
	}

	private static bool IsSiemensS7_1500Server([NotNull] BuildInfo sdkBuildInfo)
	{
		return sdkBuildInfo.ProductName == "SIMATIC S7-1500 OPC UA" ||
			sdkBuildInfo.ProductUri == "https://www.siemens.com/s7-1500 ";
	}

	/// <summary>
	/// Compares the four parsed fields lexicographically, most significant first, returning at the
	/// first field that differs; equal tuples give true. Example: a server at (7, 0, 0, 0) against
	/// (6, 4, 321, 0) stops at the major field, where 7 &gt; 6, and returns true.
	/// </summary>
	internal static bool IsVersionAndBuildGreaterThanOrEqualTo([NotNull] BuildInfo buildInfo,
		(int VersionMajor, int VersionMinor, int BuildMajor, int BuildMinor) versionInfo)
	{
		var buildInfoVersionInfo = GetVersionAndBuildNumbers(buildInfo);
		if (buildInfoVersionInfo.VersionMajor > versionInfo.VersionMajor)
			return true;
		if (buildInfoVersionInfo.VersionMajor < versionInfo.VersionMajor)
			return false;
		if (buildInfoVersionInfo.VersionMinor > versionInfo.VersionMinor)
			return true;
		if (buildInfoVersionInfo.VersionMinor < versionInfo.VersionMinor)
			return false;
		if (buildInfoVersionInfo.BuildMajor > versionInfo.BuildMajor)
			return true;
		if (buildInfoVersionInfo.BuildMajor < versionInfo.BuildMajor)
			return false;
		if (buildInfoVersionInfo.BuildMinor > versionInfo.BuildMinor)
			return true;
		if (buildInfoVersionInfo.BuildMinor < versionInfo.BuildMinor)
			return false;
		return true;
	}

	private static bool IsMissingNodeResult([NotNull] UAAttributeDataResult attributeDataResult)
	{
		// Note that attribute result may be successful even if the node is missing (StatusCode bad)
		return attributeDataResult.Succeeded &&
			(int)attributeDataResult.AttributeData.StatusCode.CodeBits == (int)(StatusCodes.BadNodeIdUnknown >> 16);
	}

	/// <summary>
	/// Operation limits must be at least 1, so a 0, negative or out-of-int-range value becomes null
	/// and the matching limit override falls back to the base value.
	/// </summary>
	private static void RetrieveOperationLimit([NotNull] UAAttributeDataResult attributeDataResult,
		out int? result) =>
		RetrieveValueFromInt64(attributeDataResult, out result, value => (value >= 1), optional: true);

	/// <summary>
	/// Shared pattern of the RetrieveValueFrom helpers: result starts null, a non-null return from
	/// the UAClientEngine Obtain call ends the method with result still null, and a value failing
	/// validityPredicate also becomes null. Null therefore covers missing, unreadable and invalid
	/// values alike; with no predicate every obtained value is kept.
	/// </summary>
	private static void RetrieveValueFromArrayOfString([NotNull] UAAttributeDataResult attributeDataResult,
		[ItemCanBeNull] [CanBeNull] out string[] result, [CanBeNull] Predicate<string[]>? validityPredicate = null,
		bool optional = false)
	{
		result = null;
		var obtainedResult = UAClientEngine.ObtainArrayOfString(attributeDataResult, out var value);
		if (obtainedResult != null)
		{
			return;
		}
		result = (validityPredicate?.Invoke(value) ?? true) ? value : null;
	}
	
	private static void RetrieveValueFromDateTime([NotNull] UAAttributeDataResult attributeDataResult,
		out DateTime? result, [CanBeNull] Predicate<DateTime>? validityPredicate = null, bool optional = false)
	{
		result = default;
		var obtainedResult = UAClientEngine.ObtainDateTime(attributeDataResult, out var value);
		if (obtainedResult != null)
		{
			return;
		}
		result = (validityPredicate?.Invoke(value) ?? true) ? value : null;
	}
	
	private static void RetrieveValueFromDouble([NotNull] UAAttributeDataResult attributeDataResult,
		out double? result, [CanBeNull] Predicate<double>? validityPredicate = null, bool optional = false)
	{
		result = default;
		var obtainedResult = UAClientEngine.ObtainDouble(attributeDataResult, out var value);
		if (obtainedResult != null)
		{
			return;
		}
		result = (validityPredicate?.Invoke(value) ?? true) ? value : null;
	}
	
	private static void RetrieveValueFromInt32([NotNull] UAAttributeDataResult attributeDataResult, out int? result,
		[CanBeNull] Predicate<int>? validityPredicate = null, bool optional = false)
	{
		result = default;
		var obtainedResult = UAClientEngine.ObtainInt32(attributeDataResult, out var value);
		if (obtainedResult != null)
		{
			return;
		}
		result = (validityPredicate?.Invoke(value) ?? true) ? value : null;
	}

	/// <summary>
	/// Reads a 64-bit value but stores an int. Values outside the int range leave result null
	/// before the predicate runs. Example: 4294967296 gives null, while 500 with the
	/// operation-limit predicate gives 500.
	/// </summary>
	private static void RetrieveValueFromInt64([NotNull] UAAttributeDataResult attributeDataResult,
		out int? result, [CanBeNull] Predicate<long>? validityPredicate = null, bool optional = false)
	{
		result = default;
		var obtainedResult = UAClientEngine.ObtainInt64(attributeDataResult, out var value);
		if (obtainedResult != null)
		{
			return;
		}
		if ((value < int.MinValue) || (value > int.MaxValue))
		{
			return;
		}
		result = (validityPredicate?.Invoke(value) ?? true) ? (int)value : null;
	}

	/// <summary>
	/// The class constraint lets a rejected or unobtained structure be represented by null.
	/// </summary>
	private static void RetrieveValueFromStructure<TValue>([NotNull] UAAttributeDataResult attributeDataResult,
		[CanBeNull] out TValue result, [CanBeNull] Predicate<TValue>? validityPredicate = null, bool optional = false)
		where TValue : class
	{
		result = default;
		var obtainedResult = UAClientEngine.ObtainStructure<TValue>(attributeDataResult, out var value);
		if (obtainedResult != null)
		{
			return;
		}
		result = (validityPredicate?.Invoke(value) ?? true) ? value : null;
	}

	#endregion

	public UAEnhancedClientSessionBase([NotNull] IServiceProvider serviceProvider,
		[NotNull] UAEndpointDescriptor endpointDescriptor)
		: base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)),
			Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor))) { }

	[InvalidValue((string)null, typeof(ArgumentNullException))]
	[NotNull]
	public UAEnhancedClientSessionParameters EnhancedClientSessionParameters
	{
		// Assigning null writes the current parameters back, leaving them unchanged.
		get => (UAEnhancedClientSessionParameters)ClientSessionParameters;
		set => ClientSessionParameters = value ?? EnhancedClientSessionParameters;
	}

	/// <summary>
	/// The state created here casts its session back to this class to reach
	/// EnhancedClientSessionParameters when choosing retrial delays.
	/// </summary>
	protected override UAClientSessionState CreateClientSessionState()
	{
		return new UAEnhancedClientSessionState(this);
	}

	/// <summary>
	/// Each limit override returns the value cached from the server, or the base default while that
	/// field is null.
	/// </summary>
	protected override int GetMaximumBrowseContinuationPoints() =>
		_maxBrowseContinuationPoints ?? base.GetMaximumBrowseContinuationPoints();

	protected override int GetMaximumElementsPerBrowse() =>
		_maxNodesPerBrowse ?? base.GetMaximumElementsPerBrowse();

	protected override int GetMaximumElementsPerRead() =>
		_maxNodesPerRead ?? base.GetMaximumElementsPerRead();

	protected override int GetMaximumElementsPerRegisterNodes() =>
		_maxNodesPerRegisterNodes ?? base.GetMaximumElementsPerRegisterNodes();

	protected override int GetMaximumElementsPerUnregisterNodes() =>
		_maxNodesPerRegisterNodes ?? base.GetMaximumElementsPerUnregisterNodes();

	protected override int GetMaximumElementsPerWrite() =>
		_maxNodesPerWrite ?? base.GetMaximumElementsPerWrite();

	/// <summary>
	/// Only for servers matched by IsKepServerExOrItsBrandingWithMessageSizeBug is the value capped
	/// at 400, and a base value of 0 becomes 400 rather than staying 0. Example: base 1000 gives
	/// 400, base 100 stays 100, base 0 gives 400. Without build info the base value is returned
	/// unchanged.
	/// </summary>
	protected override int GetRequestedMaximumReferencesPerBrowseNode()
	{
		var result = base.GetRequestedMaximumReferencesPerBrowseNode();

		// KepServerEX v. below 6.4.321.0 cannot handle messages longer than slightly more than 16384,
		// limit it to less than that
		if ((_sdkBuildInfo is not null) && IsKepServerExOrItsBrandingWithMessageSizeBug(_sdkBuildInfo))
		{
			var kepServerExMessageSizeWorkaroundValue = 400;
			result = result == 0 ? kepServerExMessageSizeWorkaroundValue : Math.Min(result, kepServerExMessageSizeWorkaroundValue);
		}

		return result;
	}

	[CanBeNull]
	protected BuildInfo? GetSdkBuildInfo() => _sdkBuildInfo;

	[ItemCanBeNull]
	[NotNull]
	protected string[] GetSdkServerProfileArray() => _sdkServerProfileArray ?? [];

	/// <summary>
	/// A previously known start time is re-read. If it changed, or no start time is known before or
	/// after, the limits and run information are read again. Example: a first connect starts from
	/// null, so both reads run; a reconnect to a server with the same start time keeps the cached
	/// fields.
	/// </summary>
	protected override void OnConnected()
	{
		base.OnConnected();

		var oldStartTime = _startTime;
		if (oldStartTime != null)
			ReadStartTime();
		var newStartTime = _startTime;
		if ((oldStartTime != newStartTime) || (newStartTime == null))
		{
			// Runs before the larger batch read, so the _maxNodesPerRead that
			// GetMaximumElementsPerRead returns is current when that read is made.
			ReadMaxNodesPerRead();
			ReadServerRunInformation();
		}
		
		// Unknown start time or build info is reported as an empty string.
		UAClientEngineEventSource? eventSource = EngineEventSource;
		eventSource?.ServerStartTimeAndBuildInfo(EndpointDescriptor.UrlString,
			_startTime.HasValue ?
				_startTime.Value.ToString(CultureInfo.InvariantCulture) :
				"",
			_sdkBuildInfo?.Format() ?? "");
	}

	[ItemNotNull]
	[NotNull]
	protected UAAttributeDataResult[] InternalReadAttributes([ItemNotNull] [NotNull] UAReadEntry[] readEntryArray)
	{
		// Requests no timestamps and zips the exception and data arrays pairwise into one result
		// per entry, in entry order; callers index results by position.
		InternalReadAttributes(readEntryArray,
			int.MaxValue, TimestampsToReturn.Neither, out Exception[] exceptionArray, out UAAttributeData[] dataArray,
			out List<Exception>[] allExceptionsArray);
		return exceptionArray.Zip(dataArray,
			(exception, data) => UAAttributeDataResult.Create(exception, data))
		.ToArray();
	}

	protected internal override void AddSessionDataToException(Exception exception)
	{
		base.AddSessionDataToException(exception);

		if (_sdkBuildInfo != null)
			exception.Data["Session.Server.SdkServerStatus.BuildInfo"] =
				new UAExtensionObject(new UASdkEncodable(_sdkBuildInfo));
		if (_sdkServerProfileArray != null)
			exception.Data["Session.Server.SdkServerStatus.ServerProfileArray"] =
				_sdkServerProfileArray;
	}

	protected internal override int GetMaximumMonitoredItemsPerCall() =>
		_maxMonitoredItemsPerCall ?? base.GetMaximumMonitoredItemsPerCall();

	/// <summary>
	/// Precedence: a non-negative parameter wins, including 0. Next comes the server value, where 0
	/// is widened to int.MaxValue, then 1000 for servers matched by IsSiemensS7_1500Server, and
	/// then the base value. A negative parameter therefore selects the server-derived limit.
	/// </summary>
	protected internal override int GetMaximumMonitoredItemsPerSubscription()
	{
		int value = EnhancedClientSessionParameters.MaximumMonitoredItemsPerSubscription;
		if (value >= 0)
			return value;
		if (_maxMonitoredItemsPerSubscription != null)
		{
			value = _maxMonitoredItemsPerSubscription.Value;
			// OPC UA specification says that 0 value of MaxMonitoredItemsPerSubscription variable
			// means "no limit" (see OPC 10000-5 4.8.31, 9.51 and 9.52)
			if (value <= 0)
				value = int.MaxValue;
		}
		else if ((_sdkBuildInfo is not null) && IsSiemensS7_1500Server(_sdkBuildInfo))
		{
			// Siemens S7-1500 fails to return the value equal to number of available sessions.
			//   "The maximum session count for a CPU 1512 is 200, for an S7-1515 600 and for an S7-1518 1000."
			// Opening more subscriptions causes "ClientSideTimeout" after 10s during activation.
			// Limit the value.
			value = 1000;
		}
		else
		{
			value = base.GetMaximumMonitoredItemsPerSubscription();
		}
		return value;
	}

	/// <summary>
	/// Converts the double sample rate into whole units, rounding up and clamping at int.MaxValue.
	/// Example: 0.5 gives 1 rather than 0, and 250.0 stays 250.
	/// </summary>
	protected internal override int GetMinimumSamplingInterval()
	{
		if (_minSupportedSampleRate == null)
			return base.GetMinimumSamplingInterval();
		var value = _minSupportedSampleRate.Value;
		if (value > int.MaxValue)
			return int.MaxValue;
		// Subtlety: Round it UP, not to zero.
		return (int)Math.Ceiling(value);
	}

	#region Private methods

	private void ReadMaxNodesPerRead()
	{
		RetrieveOperationLimit(InternalReadAttributes([
			new UAReadEntry(UAVariableIds.Server_ServerCapabilities_OperationLimits_MaxNodesPerRead)
		])[0], out _maxNodesPerRead);
	}

	private void ReadServerRunInformation()
	{
		// The order of these entries fixes result indexes 0 to 13 used below; adding or reordering
		// an entry requires changing the matching index.
		UAReadEntry[] readEntryArray = [
			new(UAVariableIds
				.Server_ServerCapabilities_ServerProfileArray),
			new(UAVariableIds
				.Server_ServerCapabilities_MinSupportedSampleRate),
			new(UAVariableIds
				.Server_ServerCapabilities_MaxBrowseContinuationPoints),

			new(UAVariableIds.Server_ServerCapabilities_MaxArrayLength),
			new(UAVariableIds
				.Server_ServerCapabilities_MaxStringLength),
			new(UAVariableIds
				.Server_ServerCapabilities_MaxMonitoredItemsPerSubscription),
			new(UAVariableIds
				.Server_ServerCapabilities_OperationLimits_MaxNodesPerWrite),

			new(UAVariableIds
				.Server_ServerCapabilities_OperationLimits_MaxNodesPerMethodCall),
			new(UAVariableIds
				.Server_ServerCapabilities_OperationLimits_MaxNodesPerBrowse),
			new(UAVariableIds
				.Server_ServerCapabilities_OperationLimits_MaxNodesPerRegisterNodes),
			new(UAVariableIds
				.Server_ServerCapabilities_OperationLimits_MaxNodesPerTranslateBrowsePathsToNodeIds),
			new(UAVariableIds
				.Server_ServerCapabilities_OperationLimits_MaxMonitoredItemsPerCall),

			new(UAVariableIds.Server_ServerStatus_StartTime),
			new(UAVariableIds
				.Server_ServerStatus_BuildInfo)
		];
		var attributeDataResultArray = InternalReadAttributes(readEntryArray);

		RetrieveValueFromArrayOfString(attributeDataResultArray[0], out _sdkServerProfileArray, null,
			optional: false);
				// This is mandatory according to the OPC UA specification, but may not necessarily be present.

		RetrieveValueFromDouble(attributeDataResultArray[1], out _minSupportedSampleRate, value => (value >= 0),
			optional: false);
				// This is mandatory according to the OPC UA specification, but may not necessarily be present.

		RetrieveValueFromInt32(attributeDataResultArray[2], out _maxBrowseContinuationPoints, value => (value >= 0),
			optional: false);
				// This is mandatory according to the OPC UA specification, but may not necessarily be present.

		RetrieveValueFromInt32(attributeDataResultArray[3], out _maxArrayLength, value => (value >= 0),
			optional: true);
		// Lengths and counts here accept 0 and above, unlike the operation limits below, which
		// require at least 1.
		RetrieveValueFromInt32(attributeDataResultArray[4], out _maxStringLength, value => (value >= 0),
			optional: true);
		RetrieveValueFromInt32(attributeDataResultArray[5], out _maxMonitoredItemsPerSubscription,
			value => (value >= 0),	optional: true);
		RetrieveOperationLimit(attributeDataResultArray[6], out _maxNodesPerWrite);

		RetrieveOperationLimit(attributeDataResultArray[7], out _maxNodesPerMethodCall);
		RetrieveOperationLimit(attributeDataResultArray[8], out _maxNodesPerBrowse);
		RetrieveOperationLimit(attributeDataResultArray[9], out _maxNodesPerRegisterNodes);
		RetrieveOperationLimit(attributeDataResultArray[10],
			out _maxNodesPerTranslateBrowsePathsToNodeIds);
		RetrieveOperationLimit(attributeDataResultArray[11], out _maxMonitoredItemsPerCall);

		// Overwriting the start time here gives the next OnConnected its comparison value; a
		// failed read sets the field, like build info, to null.
		RetrieveValueFromDateTime(attributeDataResultArray[12], out _startTime, null, optional: false);
		RetrieveValueFromStructure<BuildInfo>(attributeDataResultArray[13], out _sdkBuildInfo, null, optional: false);
	}

	private void ReadStartTime()
	{
		// this read causes a lot of pain for both the OLD toolkits and NEW engine. OLD performance after
		// session connect drops to 0.61x, some NEW engine tests keep failing for such clients (which read it,
		// and do not activate it with subscribe(getInitialValues: true) or monitor). Root cause is not obvious.
		RetrieveValueFromDateTime(
			InternalReadAttributes([new UAReadEntry(UAVariableIds.Server_ServerStatus_StartTime)])[0],
			out _startTime, null, optional: false);
	}
	#endregion

	#region Private fields

	/// <summary>
	/// Null means not yet read, unreadable or rejected by validation. Values persist across
	/// reconnects until a changed or missing start time triggers a new read.
	/// </summary>
	private int? _maxArrayLength;
	private int? _maxBrowseContinuationPoints;
	private int? _maxMonitoredItemsPerCall;
	private int? _maxMonitoredItemsPerSubscription;
	private int? _maxNodesPerBrowse;
	private int? _maxNodesPerMethodCall;
	private int? _maxNodesPerRead;
	private int? _maxNodesPerRegisterNodes;
	private int? _maxNodesPerTranslateBrowsePathsToNodeIds;
	private int? _maxNodesPerWrite;
	private int? _maxStringLength;

	private double? _minSupportedSampleRate;

	[CanBeNull]
	private BuildInfo? _sdkBuildInfo;

	[ItemCanBeNull]
	[CanBeNull]
	private string[]? _sdkServerProfileArray;

	/// <summary>
	/// OnConnected treats a change in this value, or its absence, as the signal to re-read the
	/// fields above.
	/// </summary>
	private DateTime? _startTime;

	#endregion
}
