using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

// The members of the standard catalog that the callers use. Each numeric identifier is the one that the OPC UA
// specification (the standard NodeIds table) gives to the node of that browse path in the standard namespace.

/// <summary>
/// Namespace-qualified object IDs from OPC UA standard namespace.
/// </summary>
[ComVisible(false)]
public static partial class UAObjectIds
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyRootFolder = new(() => UANodeId.CreateStandard(84));

	/// <summary>
	/// Gets object 'RootFolder' id.
	/// </summary>
	[NotNull]
	public static UANodeId RootFolder => LazyRootFolder.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyObjectsFolder = new(() => UANodeId.CreateStandard(85));

	/// <summary>
	/// Gets object 'ObjectsFolder' id.
	/// </summary>
	[NotNull]
	public static UANodeId ObjectsFolder => LazyObjectsFolder.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyObjectTypesFolder = new(() => UANodeId.CreateStandard(88));

	/// <summary>
	/// Gets object 'ObjectTypesFolder' id.
	/// </summary>
	[NotNull]
	public static UANodeId ObjectTypesFolder => LazyObjectTypesFolder.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyServer = new(() => UANodeId.CreateStandard(2253));

	/// <summary>
	/// Gets object 'Server' id.
	/// </summary>
	[NotNull]
	public static UANodeId Server => LazyServer.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPublishSubscribe = new(() => UANodeId.CreateStandard(14443));

	/// <summary>
	/// Gets object 'PublishSubscribe' id.
	/// </summary>
	[NotNull]
	public static UANodeId PublishSubscribe => LazyPublishSubscribe.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPublishSubscribe_SecurityGroups = new(() => UANodeId.CreateStandard(15443));

	/// <summary>
	/// Gets object 'PublishSubscribe_SecurityGroups' id.
	/// </summary>
	[NotNull]
	public static UANodeId PublishSubscribe_SecurityGroups => LazyPublishSubscribe_SecurityGroups.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyPublishSubscribe_PublishedDataSets = new(() => UANodeId.CreateStandard(17371));

	/// <summary>
	/// Gets object 'PublishSubscribe_PublishedDataSets' id.
	/// </summary>
	[NotNull]
	public static UANodeId PublishSubscribe_PublishedDataSets => LazyPublishSubscribe_PublishedDataSets.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_Anonymous = new(() => UANodeId.CreateStandard(15644));

	/// <summary>
	/// Gets object 'WellKnownRole_Anonymous' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_Anonymous => LazyWellKnownRole_Anonymous.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_AuthenticatedUser = new(() => UANodeId.CreateStandard(15656));

	/// <summary>
	/// Gets object 'WellKnownRole_AuthenticatedUser' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_AuthenticatedUser => LazyWellKnownRole_AuthenticatedUser.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_Observer = new(() => UANodeId.CreateStandard(15668));

	/// <summary>
	/// Gets object 'WellKnownRole_Observer' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_Observer => LazyWellKnownRole_Observer.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_Operator = new(() => UANodeId.CreateStandard(15680));

	/// <summary>
	/// Gets object 'WellKnownRole_Operator' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_Operator => LazyWellKnownRole_Operator.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_Supervisor = new(() => UANodeId.CreateStandard(15692));

	/// <summary>
	/// Gets object 'WellKnownRole_Supervisor' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_Supervisor => LazyWellKnownRole_Supervisor.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_SecurityAdmin = new(() => UANodeId.CreateStandard(15704));

	/// <summary>
	/// Gets object 'WellKnownRole_SecurityAdmin' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_SecurityAdmin => LazyWellKnownRole_SecurityAdmin.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_ConfigureAdmin = new(() => UANodeId.CreateStandard(15716));

	/// <summary>
	/// Gets object 'WellKnownRole_ConfigureAdmin' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_ConfigureAdmin => LazyWellKnownRole_ConfigureAdmin.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_Engineer = new(() => UANodeId.CreateStandard(16036));

	/// <summary>
	/// Gets object 'WellKnownRole_Engineer' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_Engineer => LazyWellKnownRole_Engineer.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_TrustedApplication = new(() => UANodeId.CreateStandard(24301));

	/// <summary>
	/// Gets object 'WellKnownRole_TrustedApplication' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_TrustedApplication => LazyWellKnownRole_TrustedApplication.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_SecurityKeyServerAdmin = new(() => UANodeId.CreateStandard(25565));

	/// <summary>
	/// Gets object 'WellKnownRole_SecurityKeyServerAdmin' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_SecurityKeyServerAdmin => LazyWellKnownRole_SecurityKeyServerAdmin.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_SecurityKeyServerPush = new(() => UANodeId.CreateStandard(25584));

	/// <summary>
	/// Gets object 'WellKnownRole_SecurityKeyServerPush' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_SecurityKeyServerPush => LazyWellKnownRole_SecurityKeyServerPush.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UANodeId> LazyWellKnownRole_SecurityKeyServerAccess = new(() => UANodeId.CreateStandard(25603));

	/// <summary>
	/// Gets object 'WellKnownRole_SecurityKeyServerAccess' id.
	/// </summary>
	[NotNull]
	public static UANodeId WellKnownRole_SecurityKeyServerAccess => LazyWellKnownRole_SecurityKeyServerAccess.Value;
}
