/*
 * Exposes OPC UA variable node identifiers as read-only static properties of UAVariableIds. Each
 * property is an expression-bodied getter that returns the Value of a static member with the same
 * name prefixed by Lazy. The getters hold no state of their own, so every read goes straight to
 * that member, and any one-time construction or caching happens there rather than in these
 * properties. Each name spells a browse path from ProvisionableDeviceType down through the
 * application placeholder's certificate groups, joined with underscores. The paths cover the
 * TrustListOutOfDate members and GetRejectedList of DefaultHttpsGroup, then the trust list,
 * certificate types and CertificateExpired members of DefaultUserTokenGroup.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.EasyOpc.UA.AddressSpace;

    [ComVisible(false)]
    public static partial class UAVariableIds
    {
        /// <summary>
        /// Every property below has this shape: read the matching Lazy member's Value and return it
        /// without further checks. The JetBrains NotNull attribute only tells static analysis that
        /// callers may skip null checks. It adds no runtime test, so the non-null promise depends
        /// entirely on what the backing member produces.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState.Value;

        /// <summary>
        /// The _Id suffix names the Id child of the state variable before it, so AckedState and
        /// AckedState_Id are two distinct nodes. In the OPC UA two-state model, Id carries the
        /// boolean value and the parent carries the display text. Reading the wrong one returns
        /// text where a boolean was expected, or the reverse.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id.Value;

        /// <summary>
        /// Like the AckedState pair above, this names the boolean Id child and not the
        /// ConfirmedState variable itself.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id.Value;

        /// <summary>
        /// This names the InputArguments property of the Acknowledge method node, not the method
        /// node itself. A client reads it to get the argument definitions, but calling the method
        /// needs a method id instead.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;

        /// <summary>
        /// This is the argument list for Confirm. It is a separate node from Acknowledge's, even
        /// though both sit under the same TrustListOutOfDate path.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments.Value;

        /// <summary>
        /// This is the parent state variable. Its boolean child follows as ActiveState_Id, and the
        /// two must not be swapped when reading values.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id.Value;

        /// <summary>
        /// InputNode hangs directly off TrustListOutOfDate, beside the state variables and not
        /// beneath any of them.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode.Value;

        /// <summary>
        /// This holds the boolean Id of SuppressedState. It is used on its own, with no companion
        /// property for the text-valued parent in this class.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id.Value;

        /// <summary>
        /// This names the boolean Id of OutOfServiceState, on the same pattern as
        /// SuppressedState_Id above.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;

        /// <summary>
        /// ShelvingState is a state machine, so CurrentState sits one level deeper than the simple
        /// state variables. That is why the path carries ShelvingState_CurrentState rather than
        /// just ShelvingState.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;

        /// <summary>
        /// This is the Id child of the shelving machine's CurrentState. It is distinct from the
        /// CurrentState node returned by the property above.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;

        /// <summary>
        /// This names the Id under LastTransition, which is a sibling of CurrentState inside
        /// ShelvingState. It is not a child of CurrentState.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;

        /// <summary>
        /// UnshelveTime is a direct variable of ShelvingState, with no Id child used here.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;

        /// <summary>
        /// These are the argument definitions for TimedShelve under ShelvingState. The following
        /// properties cover the variants whose names end in 2.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;

        /// <summary>
        /// TimedShelve2 is a different method from TimedShelve, so its InputArguments node is a
        /// separate identifier. The two cannot be used in place of each other.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;

        /// <summary>
        /// This gives the arguments of Unshelve2. Only the variant ending in 2 has an
        /// InputArguments property in this class.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;

        /// <summary>
        /// This is the last shelving method argument list in this class. It belongs to
        /// OneShotShelve2, not to a OneShotShelve without the suffix.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;

        /// <summary>
        /// SuppressedOrShelved is a direct variable of TrustListOutOfDate, unlike the shelving
        /// members above, which sit under ShelvingState.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved.Value;

        /// <summary>
        /// This is the boolean Id child of SilenceState, following the same _Id convention as the
        /// other states.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id.Value;

        /// <summary>
        /// This is the boolean Id child of LatchedState.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id.Value;

        /// <summary>
        /// This begins a run of argument nodes for methods ending in 2 that sit directly under
        /// TrustListOutOfDate, not under ShelvingState. Each one yields its own node id.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;

        /// <summary>
        /// RemoveFromService2 and PlaceInService2, below, have separate argument nodes, even though
        /// they act on the same out-of-service state.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;

        /// <summary>
        /// Reset2's argument list is the last method input under TrustListOutOfDate in this class.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments.Value;

        /// <summary>
        /// This is OutputArguments, not InputArguments. It describes what GetGroupMemberships
        /// returns, so it is the node to read when decoding that method's results.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;

        /// <summary>
        /// NormalState is a direct variable of TrustListOutOfDate, with no _Id child used here.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState.Value;

        /// <summary>
        /// TrustListId, LastUpdateTime and UpdateFrequency are children of TrustListOutOfDate. They
        /// are distinct from the LastUpdateTime found later under DefaultUserTokenGroup's
        /// TrustList.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime.Value;

        /// <summary>
        /// This is the last TrustListOutOfDate member in this class. The next property moves up one
        /// level to the DefaultHttpsGroup itself.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency.Value;

        /// <summary>
        /// GetRejectedList belongs to DefaultHttpsGroup directly, not to TrustListOutOfDate. Only
        /// its OutputArguments node appears here.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments.Value;

        /// <summary>
        /// From here the paths switch from DefaultHttpsGroup to DefaultUserTokenGroup. Size,
        /// Writable, UserWritable and OpenCount are variables of that group's TrustList file
        /// object.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Size
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Size.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable.Value;

        /// <summary>
        /// UserWritable is a separate node from Writable on the line above. The two identifiers
        /// differ only by the User prefix, so they are easy to mix up.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount.Value;

        /// <summary>
        /// This opens a run of method argument pairs on the TrustList. Where a method has both
        /// inputs and outputs, as Open does, each direction gets its own property and node id.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments.Value;

        /// <summary>
        /// Close has only an InputArguments property here, unlike Open above it and Read below it.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments.Value;

        /// <summary>
        /// Write likewise has only input arguments in this class.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments.Value;

        /// <summary>
        /// GetPosition and SetPosition form a pair. GetPosition has both directions, while
        /// SetPosition, next, has inputs only.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments.Value;

        /// <summary>
        /// This LastUpdateTime belongs to the DefaultUserTokenGroup TrustList. It is a different
        /// node from the TrustListOutOfDate LastUpdateTime under DefaultHttpsGroup above.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime.Value;

        /// <summary>
        /// OpenWithMasks has its own input and output argument nodes, separate from those of plain
        /// Open.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments.Value;

        /// <summary>
        /// CloseAndUpdate exposes both input and output argument nodes, the same way OpenWithMasks
        /// does.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments.Value;

        /// <summary>
        /// AddCertificate and RemoveCertificate, next, each appear only with InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments.Value;

        /// <summary>
        /// CertificateTypes is a direct variable of DefaultUserTokenGroup, outside the TrustList
        /// path.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateTypes
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateTypes.Value;

        /// <summary>
        /// This opens the CertificateExpired members of DefaultUserTokenGroup. They are event
        /// fields such as EventId, EventType, SourceNode and Time, each with its own node id.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity.Value;

        /// <summary>
        /// ConditionClassId and ConditionClassName, next, are separate nodes. The first holds an
        /// identifier and the second a name.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId.Value;

        /// <summary>
        /// Retain is a direct child of CertificateExpired, beside the event fields above.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain.Value;

        /// <summary>
        /// As with the other state pairs in this class, EnabledState and EnabledState_Id, next, are
        /// distinct nodes. The _Id child carries the boolean value.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id.Value;

        /// <summary>
        /// Quality has a SourceTimestamp child, returned by the next property, as a separate node
        /// id.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp.Value;

        /// <summary>
        /// LastSeverity and its SourceTimestamp child are two separate identifiers, on the same
        /// pattern as Quality.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;

        /// <summary>
        /// Comment and Comment_SourceTimestamp close the class, again as a variable followed by its
        /// timestamp child.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp.Value;
    }
}
