using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

// The members of the standard catalog that the callers use. Each numeric identifier is the one that the OPC UA
// specification (the standard NodeIds table) gives to the node of that browse path in the standard namespace.

/// <summary>
/// Namespace-qualified method IDs from OPC UA standard namespace.
/// </summary>
[ComVisible(false)]
public static partial class UAMethodIds
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyConditionType_ConditionRefresh = new(() => UANodeId.CreateStandard(3875));

	/// <summary>
	/// Gets method 'ConditionType_ConditionRefresh' id.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_ConditionRefresh => LazyConditionType_ConditionRefresh.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyConditionType_Enable = new(() => UANodeId.CreateStandard(9027));

	/// <summary>
	/// Gets method 'ConditionType_Enable' id.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_Enable => LazyConditionType_Enable.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyConditionType_Disable = new(() => UANodeId.CreateStandard(9028));

	/// <summary>
	/// Gets method 'ConditionType_Disable' id.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_Disable => LazyConditionType_Disable.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyConditionType_AddComment = new(() => UANodeId.CreateStandard(9029));

	/// <summary>
	/// Gets method 'ConditionType_AddComment' id.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_AddComment => LazyConditionType_AddComment.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyDialogConditionType_Respond = new(() => UANodeId.CreateStandard(9069));

	/// <summary>
	/// Gets method 'DialogConditionType_Respond' id.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_Respond => LazyDialogConditionType_Respond.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyAcknowledgeableConditionType_Acknowledge = new(() => UANodeId.CreateStandard(9111));

	/// <summary>
	/// Gets method 'AcknowledgeableConditionType_Acknowledge' id.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_Acknowledge => LazyAcknowledgeableConditionType_Acknowledge.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyAcknowledgeableConditionType_Confirm = new(() => UANodeId.CreateStandard(9113));

	/// <summary>
	/// Gets method 'AcknowledgeableConditionType_Confirm' id.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_Confirm => LazyAcknowledgeableConditionType_Confirm.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyAlarmConditionType_ShelvingState_Unshelve = new(() => UANodeId.CreateStandard(9211));

	/// <summary>
	/// Gets method 'AlarmConditionType_ShelvingState_Unshelve' id.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_Unshelve => LazyAlarmConditionType_ShelvingState_Unshelve.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyAlarmConditionType_ShelvingState_OneShotShelve = new(() => UANodeId.CreateStandard(9212));

	/// <summary>
	/// Gets method 'AlarmConditionType_ShelvingState_OneShotShelve' id.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_OneShotShelve => LazyAlarmConditionType_ShelvingState_OneShotShelve.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyAlarmConditionType_ShelvingState_TimedShelve = new(() => UANodeId.CreateStandard(9213));

	/// <summary>
	/// Gets method 'AlarmConditionType_ShelvingState_TimedShelve' id.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_TimedShelve => LazyAlarmConditionType_ShelvingState_TimedShelve.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileType_Open = new(() => UANodeId.CreateStandard(11580));

	/// <summary>
	/// Gets method 'FileType_Open' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileType_Open => LazyFileType_Open.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileType_Close = new(() => UANodeId.CreateStandard(11583));

	/// <summary>
	/// Gets method 'FileType_Close' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileType_Close => LazyFileType_Close.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileType_Read = new(() => UANodeId.CreateStandard(11585));

	/// <summary>
	/// Gets method 'FileType_Read' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileType_Read => LazyFileType_Read.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileType_Write = new(() => UANodeId.CreateStandard(11588));

	/// <summary>
	/// Gets method 'FileType_Write' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileType_Write => LazyFileType_Write.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileType_GetPosition = new(() => UANodeId.CreateStandard(11590));

	/// <summary>
	/// Gets method 'FileType_GetPosition' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileType_GetPosition => LazyFileType_GetPosition.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileType_SetPosition = new(() => UANodeId.CreateStandard(11593));

	/// <summary>
	/// Gets method 'FileType_SetPosition' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileType_SetPosition => LazyFileType_SetPosition.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileDirectoryType_CreateDirectory = new(() => UANodeId.CreateStandard(13355));

	/// <summary>
	/// Gets method 'FileDirectoryType_CreateDirectory' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileDirectoryType_CreateDirectory => LazyFileDirectoryType_CreateDirectory.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileDirectoryType_CreateFile = new(() => UANodeId.CreateStandard(13358));

	/// <summary>
	/// Gets method 'FileDirectoryType_CreateFile' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileDirectoryType_CreateFile => LazyFileDirectoryType_CreateFile.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileDirectoryType_DeleteFileSystemObject = new(() => UANodeId.CreateStandard(13361));

	/// <summary>
	/// Gets method 'FileDirectoryType_DeleteFileSystemObject' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileDirectoryType_DeleteFileSystemObject => LazyFileDirectoryType_DeleteFileSystemObject.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyFileDirectoryType_MoveOrCopy = new(() => UANodeId.CreateStandard(13363));

	/// <summary>
	/// Gets method 'FileDirectoryType_MoveOrCopy' id.
	/// </summary>
	[NotNull]
	public static UANodeId FileDirectoryType_MoveOrCopy => LazyFileDirectoryType_MoveOrCopy.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPublishSubscribe_GetSecurityKeys = new(() => UANodeId.CreateStandard(15215));

	/// <summary>
	/// Gets method 'PublishSubscribe_GetSecurityKeys' id.
	/// </summary>
	[NotNull]
	public static UANodeId PublishSubscribe_GetSecurityKeys => LazyPublishSubscribe_GetSecurityKeys.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPubSubKeyServiceType_GetSecurityKeys = new(() => UANodeId.CreateStandard(15907));

	/// <summary>
	/// Gets method 'PubSubKeyServiceType_GetSecurityKeys' id.
	/// </summary>
	[NotNull]
	public static UANodeId PubSubKeyServiceType_GetSecurityKeys => LazyPubSubKeyServiceType_GetSecurityKeys.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPubSubKeyServiceType_GetSecurityGroup = new(() => UANodeId.CreateStandard(15910));

	/// <summary>
	/// Gets method 'PubSubKeyServiceType_GetSecurityGroup' id.
	/// </summary>
	[NotNull]
	public static UANodeId PubSubKeyServiceType_GetSecurityGroup => LazyPubSubKeyServiceType_GetSecurityGroup.Value;
}
