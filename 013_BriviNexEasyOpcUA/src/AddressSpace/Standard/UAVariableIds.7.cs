/*
 * Exposes a fixed set of static, read-only UANodeId values, each through an expression-bodied
 * property that returns the Value of a static member whose name is the property name with a "Lazy"
 * prefix. The class is static and partial, so callers reach every id as UAVariableIds.Name without
 * creating an instance, and all callers share the same members. No property has a setter or any
 * logic besides that single read, so a caller gets whatever the matching Lazy-prefixed member
 * yields when it is read. The names fall into four runs under
 * ServerConfigurationType_CertificateGroups_DefaultApplicationGroup: the trust list, the
 * certificate types, CertificateExpired and TrustListOutOfDate.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
	public static partial class UAVariableIds
    {
        /// <summary>
        /// [NotNull] from JetBrains.Annotations only tells code-analysis tools that this getter is
        /// expected never to return null. Nothing checks it at run time, so a null coming from the
        /// backing member would still reach the caller. The same holds for every [NotNull] in this
        /// class.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_UserWritable => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_UserWritable.Value;

        /// <summary>
        /// Because the getter is expression-bodied, each read of
        /// ServerConfigurationType_..._TrustList_OpenCount runs
        /// LazyServerConfigurationType_..._TrustList_OpenCount.Value again. The property keeps no
        /// copy of its own, so two reads return what that member yields each time.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_OpenCount => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_OpenCount.Value;

        /// <summary>
        /// The Open_InputArguments and Open_OutputArguments ids differ only in their last name
        /// segment and share the type UANodeId. The compiler therefore cannot catch one being
        /// passed where the other is meant, so a caller must pick by name.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Open_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Open_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Open_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Open_OutputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Close_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Close_InputArguments.Value;

        /// <summary>
        /// For Read, both an input and an output arguments id are exposed, following the same
        /// pairing as Open. Each id is still fetched on its own through its Lazy-prefixed member.
        /// Reading one of the pair does not touch the other.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Read_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Read_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Read_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Read_OutputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Write_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_Write_InputArguments.Value;

        /// <summary>
        /// GetPosition and SetPosition ids follow the same shape as the others. Only the path
        /// segments before the final _InputArguments or _OutputArguments say which one a caller
        /// gets, so adding a new pair means copying both the property line and its Lazy-prefixed
        /// backing name exactly.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition_OutputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_SetPosition_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_SetPosition_InputArguments.Value;

        /// <summary>
        /// LastUpdateTime ends directly under TrustList with no method segment. It sits beside
        /// OpenCount and UserWritable as a trust-list variable, not as a method's argument list.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_LastUpdateTime => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_LastUpdateTime.Value;

        /// <summary>
        /// OpenWithMasks and CloseAndUpdate each expose an input and an output arguments id. For
        /// example, reading ..._OpenWithMasks_OutputArguments evaluates only
        /// LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks_OutputArguments.Value.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks_OutputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments.Value;

        /// <summary>
        /// AddCertificate and RemoveCertificate close the trust-list run, and only their
        /// InputArguments ids appear among these declarations. A caller looking for another
        /// argument id of these methods will not find one here.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments.Value;

        /// <summary>
        /// CertificateTypes hangs directly off DefaultApplicationGroup rather than off TrustList or
        /// an event name. It is the only property between the trust-list run and the
        /// CertificateExpired run.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateTypes => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateTypes.Value;

        /// <summary>
        /// The CertificateExpired run starts here and continues through Certificate. Its names
        /// repeat the same tail segments that the TrustListOutOfDate run uses further down, such as
        /// EventId, EventType, SourceNode, Time and Severity. Editing one run therefore does not
        /// change the other, because each property has its own backing member.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventId => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventId.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventType => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventType.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceNode => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceNode.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceName => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceName.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Time => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Time.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ReceiveTime => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ReceiveTime.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Message => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Message.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Severity => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Severity.Value;

        /// <summary>
        /// ConditionClassId, ConditionClassName and ConditionName are three separate ids with
        /// separate backing members. Returning the same UANodeId from two of them would compile
        /// without complaint, so the correct pairing rests entirely on the backing names.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassId => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassId.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassName => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassName.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionName => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionName.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_BranchId => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_BranchId.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Retain => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Retain.Value;

        /// <summary>
        /// A name ending in _State and the same name ending in _State_Id are distinct properties;
        /// here they are EnabledState and EnabledState_Id. Reading EnabledState returns the id of
        /// the state node itself, and EnabledState_Id returns the id of its Id child, each through
        /// its own Lazy-prefixed member.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState_Id.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality.Value;

        /// <summary>
        /// Quality_SourceTimestamp, LastSeverity_SourceTimestamp and Comment_SourceTimestamp all
        /// end in SourceTimestamp but differ in the segment before it. A search on the last segment
        /// alone returns three ids, so callers must match the full name.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality_SourceTimestamp => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality_SourceTimestamp.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity_SourceTimestamp => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment_SourceTimestamp => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment_SourceTimestamp.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ClientUserId => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ClientUserId.Value;

        /// <summary>
        /// AddComment_InputArguments is the first method-argument id in the CertificateExpired run.
        /// Acknowledge, Confirm and the shelving and suppression methods below follow the same
        /// _InputArguments ending.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState_Id.Value;

        /// <summary>
        /// ConfirmedState appears only as ConfirmedState_Id, whereas AckedState and ActiveState
        /// also have a bare state property. Code that builds a name from a state prefix plus "_Id"
        /// finds a match for all three, but a bare ConfirmedState property is not declared among
        /// these members.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConfirmedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConfirmedState_Id.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Confirm_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Confirm_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState_Id.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_InputNode => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_InputNode.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedState_Id.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_OutOfServiceState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_OutOfServiceState_Id.Value;

        /// <summary>
        /// The ShelvingState ids nest one level deeper than the others, with CurrentState,
        /// LastTransition, UnshelveTime and the shelve methods all under ShelvingState. For
        /// example, ..._ShelvingState_CurrentState_Id reads the member with the same five trailing
        /// segments plus the Lazy prefix.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_LastTransition_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;

        /// <summary>
        /// TimedShelve and TimedShelve2 are separate properties with separate backing members, even
        /// though their names differ only by the trailing digit. The same holds for the other names
        /// ending in 2 in this run, such as Unshelve2, OneShotShelve2, Suppress2 and Reset2.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;

        /// <summary>
        /// SuppressedOrShelved ends directly under CertificateExpired with no _Id segment. Unlike
        /// SilenceState_Id and LatchedState_Id just below it, it returns the id of that variable
        /// itself.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SilenceState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SilenceState_Id.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LatchedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LatchedState_Id.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments.Value;

        /// <summary>
        /// GetGroupMemberships has only an OutputArguments id among these members. It is the one
        /// method name in the CertificateExpired run that ends in _OutputArguments rather than
        /// _InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_NormalState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_NormalState.Value;

        /// <summary>
        /// ExpirationDate, CertificateType and Certificate end the CertificateExpired run. They
        /// have no counterpart under TrustListOutOfDate among these declarations, so code that maps
        /// one event's ids onto the other cannot assume every tail segment exists for both.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ExpirationDate => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ExpirationDate.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate.Value;

        /// <summary>
        /// The TrustListOutOfDate run starts here and repeats the CertificateExpired tail names in
        /// the same order, from EventId through LastSeverity. Each one is still backed by its own
        /// Lazy-prefixed member carrying the TrustListOutOfDate segment.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain.Value;

        /// <summary>
        /// As in the CertificateExpired run, EnabledState and EnabledState_Id are two properties.
        /// Under TrustListOutOfDate they read
        /// LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState
        /// and its _Id variant respectively.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality.Value;

        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;

        /// <summary>
        /// LastSeverity is the last member of this class declaration. Its SourceTimestamp child,
        /// which the CertificateExpired run includes, is not declared among these members.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity.Value;

	} // class UAVariableIds
} // namespace
