/*
 * Exposes OPC UA standard variable node identifiers as read-only static UANodeId properties of the
 * partial UAVariableIds class. Each getter returns the Value of the member whose name is "Lazy"
 * followed by the property's own name. The identifiers here cover ServerConfigurationType
 * certificate groups: the TrustListOutOfDate members of DefaultHttpsGroup, then the TrustList,
 * CertificateTypes, GetRejectedList and CertificateExpired members of DefaultUserTokenGroup. The
 * #nullable enable directive turns on nullable analysis, which is why every getter ends in the
 * null-forgiving operator to satisfy its [NotNull] annotation.
 */
#nullable enable


using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// List of OPC UA standard node IDs for variables.
/// </summary>
public static partial class UAVariableIds
{
	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id
	{
		// Reads the Value of the Lazy-prefixed member with the same name. The trailing ! only
		// silences the nullable warning and has no effect at run time, so the [NotNull] promise
		// rests on that member's Value. The _Id suffix selects the Id child of AckedState, not the
		// AckedState variable itself.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id
	{
		// Same getter shape as the one above, but it reads the ConfirmedState_Id member, so it
		// returns the Id child of ConfirmedState. Renaming this property means renaming the
		// Lazy-prefixed member too, because the two names are paired only by text.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments
	{
		// Returns the identifier of the InputArguments property of the Acknowledge method under
		// TrustListOutOfDate. In OPC UA, that property lists the method's parameters, so a client
		// reads this node to learn what Acknowledge expects.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments
	{
		// Follows the Acknowledge entry above with the same pattern for the Confirm method's
		// InputArguments node. The two ids sit side by side but come from separate Lazy members,
		// so they are distinct values.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState
	{
		// Returns the ActiveState variable itself. The next property shares this exact summary
		// text but adds _Id to its name and reads a different Lazy member, so the two must not be
		// treated as interchangeable.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id
	{
		// Returns the Id child of ActiveState, which pairs with the bare ActiveState property
		// above. Only the _Id suffix on the property and on the Lazy member tells the two apart,
		// because their doc summaries are identical.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode
	{
		// Returns the InputNode variable of TrustListOutOfDate through its same-named Lazy member.
		// The ! changes nothing at run time and only satisfies the nullable analysis for the
		// [NotNull] return.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id
	{
		// Exposes SuppressedState in its _Id form, so the value is the Id child of that state. The
		// summary names only SuppressedState, so the property name, not the summary, says which
		// node is meant.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id
	{
		// Returns the Id child of OutOfServiceState. As with the other _Id entries, the summary
		// string leaves out the suffix that the property and its Lazy member carry.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState
	{
		// Returns the CurrentState variable of the ShelvingState state machine under
		// TrustListOutOfDate. The next property has the same summary and gives the Id child of
		// this same CurrentState.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
	{
		// Returns the Id child of ShelvingState's CurrentState, read from the _Id-suffixed Lazy
		// member. Callers that need the state value node rather than the state variable should use
		// this property, not the one above.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
	{
		// Returns the Id child of ShelvingState's LastTransition. The summary again leaves out the
		// _Id part of the property and member names.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
	{
		// Returns the UnshelveTime variable of ShelvingState through the matching Lazy member. No
		// argument or state is involved, so every read is just a member access and a Value fetch.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
	{
		// Returns the InputArguments node of the TimedShelve method of ShelvingState. The summary
		// and the property name agree here; in the entries that follow, they stop matching.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_2_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
	{
		// The summary spells the method segment as TimedShelve_2, but the property and its Lazy
		// member use TimedShelve2 with no underscore. Code that looks up identifiers by the
		// summary text therefore cannot use it as the member name unchanged.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve_2_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
	{
		// The summary text reads Unshelve_2_InputArguments, while the identifier is
		// Unshelve2_InputArguments. The getter reads the Lazy member spelled the same way as the
		// property, the form without the underscore.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve_2_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
	{
		// Same naming shift as above: the summary says OneShotShelve_2, and the property and Lazy
		// member say OneShotShelve2. The value is the InputArguments node of that method under
		// ShelvingState.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved
	{
		// Returns the SuppressedOrShelved variable of TrustListOutOfDate. It has no _Id form in
		// its name, so it reads the plain Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id
	{
		// Returns the Id child of SilenceState. The summary names SilenceState without the suffix
		// that both the property and the Lazy member carry.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id
	{
		// Returns the Id child of LatchedState, read from the _Id-suffixed Lazy member. The !
		// still only affects compile-time analysis.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress_2_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments
	{
		// The summary writes Suppress_2, and the identifier writes Suppress2. The value is the
		// InputArguments node of that method under TrustListOutOfDate.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress_2_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments
	{
		// Returns the InputArguments node of Unsuppress2. The summary spells it Unsuppress_2, so
		// search by the property name rather than by the summary text.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService_2_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
	{
		// Returns the InputArguments node of RemoveFromService2, which the summary spells
		// RemoveFromService_2. The Lazy member uses the same spelling as the property.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService_2_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments
	{
		// Returns the InputArguments node of PlaceInService2, with the same underscore difference
		// between the summary and the identifier as in the entries above.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset_2_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments
	{
		// Returns the InputArguments node of Reset2. This is the last of the numbered method
		// entries here whose summary uses an underscore before the 2.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
	{
		// Unlike the InputArguments entries before it, this one returns an OutputArguments node,
		// the one for GetGroupMemberships. In OPC UA, that property describes what the method
		// returns, not what it accepts.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState
	{
		// Returns the NormalState variable of TrustListOutOfDate through its same-named Lazy
		// member, with no _Id form involved.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId
	{
		// Returns the TrustListId variable of TrustListOutOfDate. Its name ends in Id with no
		// underscore, so it is a variable called TrustListId, not the Id child of a two-state
		// variable.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime
	{
		// Returns LastUpdateTime under DefaultHttpsGroup's TrustListOutOfDate. A property with the
		// same final segment under DefaultUserTokenGroup's TrustList appears further down and is a
		// different node.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency
	{
		// Returns UpdateFrequency, the last DefaultHttpsGroup entry here. From the next property
		// on, the path switches to DefaultUserTokenGroup.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Size" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Size
	{
		// Starts the DefaultUserTokenGroup TrustList entries with its Size variable. The getter
		// follows the same Lazy member pattern as the DefaultHttpsGroup entries above.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Size.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable
	{
		// Returns the Writable variable of the user-token TrustList. It is a separate node from
		// UserWritable below even though both share the TrustList path.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable
	{
		// Returns UserWritable through the matching Lazy member. Confusing it with Writable above
		// would give a client the wrong node.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount
	{
		// Returns the OpenCount variable of the user-token TrustList. The ! has no effect at run
		// time; the Value read is what decides the result.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments
	{
		// Returns the InputArguments node of the TrustList's Open method. The Open entries come in
		// pairs, inputs here and outputs next.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments
	{
		// Returns the OutputArguments node of Open, which is separate from the InputArguments node
		// above. Each comes from its own Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments
	{
		// Returns the InputArguments node of Close. No OutputArguments property for Close follows
		// in this class part.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments
	{
		// Returns the InputArguments node of Read on the user-token TrustList. The matching
		// OutputArguments entry comes next.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments
	{
		// Returns the OutputArguments node of Read, read from the Lazy member whose name ends in
		// Read_OutputArguments.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments
	{
		// Returns the InputArguments node of Write. Only an input-arguments identifier appears for
		// Write in this class part.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments
	{
		// Returns the InputArguments node of GetPosition. Its output-arguments counterpart follows
		// immediately.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments
	{
		// Returns the OutputArguments node of GetPosition, a separate node from the InputArguments
		// entry above.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments
	{
		// Returns the InputArguments node of SetPosition through the same-named Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime
	{
		// Returns LastUpdateTime for the DefaultUserTokenGroup TrustList. It is a different
		// property from the DefaultHttpsGroup LastUpdateTime above, so the group segment in the
		// name matters.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments
	{
		// Returns the InputArguments node of OpenWithMasks. The matching OutputArguments entry
		// comes next.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments
	{
		// Returns the OutputArguments node of OpenWithMasks, paired with the input entry above by
		// name only.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments
	{
		// Returns the InputArguments node of CloseAndUpdate on the user-token TrustList.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments
	{
		// Returns the OutputArguments node of CloseAndUpdate, read from its own Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments
	{
		// Returns the InputArguments node of AddCertificate. No output-arguments identifier for it
		// appears in this class part.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments
	{
		// Returns the InputArguments node of RemoveCertificate. This is the last TrustList method
		// entry before the group-level variables.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateTypes" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateTypes
	{
		// Returns the CertificateTypes variable of DefaultUserTokenGroup itself, one level up from
		// the TrustList entries above.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateTypes.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_GetRejectedList_OutputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_GetRejectedList_OutputArguments
	{
		// Returns the OutputArguments node of the group's GetRejectedList method. Only its output
		// side appears here.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_GetRejectedList_OutputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId
	{
		// Starts the CertificateExpired entries with EventId. The getter has the same
		// single-statement form as all the others.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType
	{
		// Returns the EventType variable of CertificateExpired through its matching Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode
	{
		// Returns the SourceNode variable of CertificateExpired. The next entry, SourceName, is a
		// separate node.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName
	{
		// Returns SourceName, read from the Lazy member whose name ends in
		// CertificateExpired_SourceName.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time
	{
		// Returns the Time variable of CertificateExpired. ReceiveTime below is a different node.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime
	{
		// Returns ReceiveTime. Keeping it apart from Time above depends entirely on the property
		// name.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message
	{
		// Returns the Message variable of CertificateExpired through the same-named Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity
	{
		// Returns Severity. LastSeverity further down is a different variable with its own
		// SourceTimestamp child.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId
	{
		// Returns ConditionClassId. Its name ends in Id with no underscore, so it is a variable
		// name, not the Id child of a two-state variable.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName
	{
		// Returns ConditionClassName, the counterpart of ConditionClassId above.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassId" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassId
	{
		// Returns ConditionSubClassId. As with ConditionClassId, the Id here is part of the
		// variable's own name.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassId.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassName" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassName
	{
		// Returns ConditionSubClassName through its matching Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassName.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName
	{
		// Returns the ConditionName variable of CertificateExpired.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId
	{
		// Returns BranchId. It is a variable name, not an _Id form, since there is no underscore
		// before Id.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain
	{
		// Returns the Retain variable of CertificateExpired through its same-named Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState
	{
		// Returns the EnabledState variable itself. The next property has the identical summary
		// but reads the _Id-suffixed member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id
	{
		// Returns the Id child of EnabledState, which pairs with the bare EnabledState property
		// above.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality
	{
		// Returns the Quality variable. Its SourceTimestamp child is exposed by the next property.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp
	{
		// Returns the SourceTimestamp child of Quality. The suffix here names a child variable,
		// unlike the _Id suffix used for two-state ids.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity
	{
		// Returns LastSeverity, which is distinct from Severity above. Its SourceTimestamp child
		// follows.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp
	{
		// Returns the SourceTimestamp child of LastSeverity, read from its own Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment
	{
		// Returns the Comment variable of CertificateExpired. Its SourceTimestamp child comes
		// next.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp
	{
		// Returns the SourceTimestamp child of Comment. This is the third SourceTimestamp entry in
		// this class part, each under a different parent.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId
	{
		// Returns the ClientUserId variable of CertificateExpired through the same-named Lazy
		// member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments
	{
		// Returns the InputArguments node of AddComment on CertificateExpired, the first method
		// entry in this group.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState
	{
		// Returns the AckedState variable itself. The next property, with the same summary,
		// returns its Id child.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id
	{
		// Returns the Id child of AckedState under CertificateExpired. It is distinct from the
		// DefaultHttpsGroup AckedState_Id near the top of the class.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id
	{
		// Returns the Id child of ConfirmedState under CertificateExpired. The summary again
		// leaves out the _Id suffix.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments
	{
		// Returns the InputArguments node of Acknowledge for CertificateExpired. It matches the
		// TrustListOutOfDate entry in shape but is a different node.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments
	{
		// Returns the InputArguments node of Confirm for CertificateExpired.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState
	{
		// Returns the ActiveState variable itself. The next entry has the same summary and returns
		// its Id child.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id
	{
		// Returns the Id child of ActiveState under CertificateExpired, read from the _Id-suffixed
		// Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode
	{
		// Returns the InputNode variable of CertificateExpired through its matching Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id
	{
		// Returns the Id child of SuppressedState under CertificateExpired. The summary gives only
		// the state name.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id
	{
		// Returns the Id child of OutOfServiceState under CertificateExpired.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState
	{
		// Returns the CurrentState variable of CertificateExpired's ShelvingState. The final
		// property returns its Id child.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState.Value!; }
	}

	/// <summary>
	/// "ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState" variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id
	{
		// Returns the Id child of ShelvingState's CurrentState under CertificateExpired. It shares
		// its summary with the entry above and differs from it only by the _Id suffix on the
		// property and on its Lazy member.
		get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value!; }
	}
}
