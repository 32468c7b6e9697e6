using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

// The members of the standard catalog that the callers use. Each numeric identifier is the one that the OPC UA
// specification (the standard NodeIds table) gives to the node of that browse path in the standard namespace.

/// <summary>
/// Namespace-qualified variable IDs from OPC UA standard namespace.
/// </summary>
[ComVisible(false)]
public static partial class UAVariableIds
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_NamespaceArray = new(() => UANodeId.CreateStandard(2255));

	/// <summary>
	/// Gets variable 'Server_NamespaceArray' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_NamespaceArray => LazyServer_NamespaceArray.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerStatus_StartTime = new(() => UANodeId.CreateStandard(2257));

	/// <summary>
	/// Gets variable 'Server_ServerStatus_StartTime' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerStatus_StartTime => LazyServer_ServerStatus_StartTime.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerStatus_State = new(() => UANodeId.CreateStandard(2259));

	/// <summary>
	/// Gets variable 'Server_ServerStatus_State' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerStatus_State => LazyServer_ServerStatus_State.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServiceLevel = new(() => UANodeId.CreateStandard(2267));

	/// <summary>
	/// Gets variable 'Server_ServiceLevel' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServiceLevel => LazyServer_ServiceLevel.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerStatus_BuildInfo_ProductUri = new(() => UANodeId.CreateStandard(2262));

	/// <summary>
	/// Gets variable 'Server_ServerStatus_BuildInfo_ProductUri' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerStatus_BuildInfo_ProductUri => LazyServer_ServerStatus_BuildInfo_ProductUri.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_ServerProfileArray = new(() => UANodeId.CreateStandard(2269));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_ServerProfileArray' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_ServerProfileArray => LazyServer_ServerCapabilities_ServerProfileArray.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_MinSupportedSampleRate = new(() => UANodeId.CreateStandard(2272));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_MinSupportedSampleRate' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_MinSupportedSampleRate => LazyServer_ServerCapabilities_MinSupportedSampleRate.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_MaxBrowseContinuationPoints = new(() => UANodeId.CreateStandard(2735));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_MaxBrowseContinuationPoints' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_MaxBrowseContinuationPoints => LazyServer_ServerCapabilities_MaxBrowseContinuationPoints.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_MaxArrayLength = new(() => UANodeId.CreateStandard(11702));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_MaxArrayLength' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_MaxArrayLength => LazyServer_ServerCapabilities_MaxArrayLength.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_MaxStringLength = new(() => UANodeId.CreateStandard(11703));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_MaxStringLength' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_MaxStringLength => LazyServer_ServerCapabilities_MaxStringLength.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerRead = new(() => UANodeId.CreateStandard(11705));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_OperationLimits_MaxNodesPerRead' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_OperationLimits_MaxNodesPerRead => LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerRead.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerWrite = new(() => UANodeId.CreateStandard(11707));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_OperationLimits_MaxNodesPerWrite' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_OperationLimits_MaxNodesPerWrite => LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerWrite.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerMethodCall = new(() => UANodeId.CreateStandard(11709));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_OperationLimits_MaxNodesPerMethodCall' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_OperationLimits_MaxNodesPerMethodCall => LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerMethodCall.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerBrowse = new(() => UANodeId.CreateStandard(11710));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_OperationLimits_MaxNodesPerBrowse' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_OperationLimits_MaxNodesPerBrowse => LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerBrowse.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerTranslateBrowsePathsToNodeIds = new(() => UANodeId.CreateStandard(11712));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_OperationLimits_MaxNodesPerTranslateBrowsePathsToNodeIds' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_OperationLimits_MaxNodesPerTranslateBrowsePathsToNodeIds => LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerTranslateBrowsePathsToNodeIds.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_OperationLimits_MaxMonitoredItemsPerCall = new(() => UANodeId.CreateStandard(11714));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_OperationLimits_MaxMonitoredItemsPerCall' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_OperationLimits_MaxMonitoredItemsPerCall => LazyServer_ServerCapabilities_OperationLimits_MaxMonitoredItemsPerCall.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_MaxByteStringLength = new(() => UANodeId.CreateStandard(12911));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_MaxByteStringLength' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_MaxByteStringLength => LazyServer_ServerCapabilities_MaxByteStringLength.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_MaxMonitoredItemsPerSubscription = new(() => UANodeId.CreateStandard(24104));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_MaxMonitoredItemsPerSubscription' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_MaxMonitoredItemsPerSubscription => LazyServer_ServerCapabilities_MaxMonitoredItemsPerSubscription.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerRegisterNodes = new(() => UANodeId.CreateStandard(11711));

	/// <summary>
	/// Gets variable 'Server_ServerCapabilities_OperationLimits_MaxNodesPerRegisterNodes' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerCapabilities_OperationLimits_MaxNodesPerRegisterNodes => LazyServer_ServerCapabilities_OperationLimits_MaxNodesPerRegisterNodes.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer_ServerStatus_BuildInfo = new(() => UANodeId.CreateStandard(2260));

	/// <summary>
	/// Gets variable 'Server_ServerStatus_BuildInfo' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server_ServerStatus_BuildInfo => LazyServer_ServerStatus_BuildInfo.Value;
}
