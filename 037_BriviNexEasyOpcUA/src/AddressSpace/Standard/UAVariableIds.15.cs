/*
 * Exposes predefined OPC UA variable node identifiers as static, read-only UANodeId properties on
 * the partial class UAVariableIds. Each property is a one-line getter that returns the Value of a
 * paired field whose name is the property name with "Lazy" in front, so the properties hold no
 * state of their own and all state sits in those paired fields. The entries here cover two groups
 * under the ApplicationName placeholder of ProvisionableDeviceType: the TrustListOutOfDate
 * condition of DefaultHttpsGroup, and the trust list, certificate types and CertificateExpired
 * event of DefaultUserTokenGroup. No call order is needed, and any property can be read first.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// The sets of known (predefined) UA Variable identifiable using <see cref="UANodeId"/>.
    /// </summary>
    /// <filterpriority>2</filterpriority>
    public static partial class UAVariableIds
    {
        /// <summary>
        /// The [NotNull] attribute from JetBrains.Annotations only tells static analysis that
        /// callers may skip null checks. Nothing here enforces it at run time, so the promise holds
        /// only while the paired Lazy field never yields null. A getter reaches its field purely by
        /// name, which means renaming the field alone stops the build. Renaming the property alone
        /// builds but breaks every caller still using the old name.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId.Value;

        /// <summary>
        /// Like every member in this class, this is an expression-bodied getter with no backing
        /// field. Each read evaluates the Value of the paired field again rather than keeping a
        /// copy in the property. The underscore-separated segments of the name follow the browse
        /// path in the address space, so this entry is the Retain child of TrustListOutOfDate under
        /// DefaultHttpsGroup.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain.Value;

        /// <summary>
        /// EnabledState here and EnabledState_Id on the next property are two separate identifiers
        /// backed by two separate fields.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState.Value;

        /// <summary>
        /// The _Id suffix names the Id child beneath EnabledState, not the state variable itself. A
        /// caller that wants that child must pick this suffixed property rather than the one above.
        /// The same state and _Id pairing recurs below for AckedState and ActiveState.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality.Value;

        /// <summary>
        /// This is the SourceTimestamp child of Quality, one level below it. The same two-level
        /// pattern repeats for LastSeverity and Comment below. Each base variable and its timestamp
        /// child therefore get their own property and their own field, and one cannot be derived
        /// from the other by string handling on the name.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;

        /// <summary>
        /// ClientUserId is a direct child of TrustListOutOfDate with no further segment, in the
        /// same position as Retain, Quality and Comment.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId.Value;

        /// <summary>
        /// Only the InputArguments variable of AddComment is listed here; no property of this class
        /// refers to a method node itself. The same holds for Acknowledge, Confirm and the
        /// shelving, suppression and service methods further down. Code that needs a method's
        /// argument definitions therefore reads the matching _InputArguments or _OutputArguments
        /// property.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments.Value;

        /// <summary>
        /// AckedState and AckedState_Id follow the same split as EnabledState: the plain name is
        /// the state variable and the suffixed one is its Id child.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id.Value;

        /// <summary>
        /// Acknowledge and Confirm each expose only an input argument variable here, so there is no
        /// output argument counterpart to look up for either of them.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments.Value;

        /// <summary>
        /// ActiveState is the state variable, and the next property is its Id child.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id.Value;

        /// <summary>
        /// InputNode is a direct child of the condition with no suffix segment, unlike the state
        /// entries around it.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;

        /// <summary>
        /// The extra ShelvingState segment places CurrentState one level deeper than the
        /// condition's own state variables above. Its _Id child on the next property sits two
        /// levels below ShelvingState. So ShelvingState_CurrentState_Id and a plain CurrentState_Id
        /// elsewhere would be different paths with different fields.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;

        /// <summary>
        /// LastTransition appears here only through its Id child; no property for LastTransition
        /// itself is declared in this run.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;

        /// <summary>
        /// UnshelveTime is a direct child of ShelvingState, at the same depth as CurrentState
        /// rather than below it.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;

        /// <summary>
        /// TimedShelve and TimedShelve2 are separate properties with separate fields. The trailing
        /// 2 is part of the browse-name segment, so the two must not be treated as aliases or
        /// merged when editing. The same applies to Unshelve2 and OneShotShelve2 below.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;

        /// <summary>
        /// SuppressedOrShelved is a direct child of the condition, back at the level of Retain and
        /// Quality after the ShelvingState entries.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved.Value;

        /// <summary>
        /// SilenceState and LatchedState appear here only through their Id children, each with its
        /// own property and field.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id.Value;

        /// <summary>
        /// Suppress2, Unsuppress2, RemoveFromService2, PlaceInService2 and Reset2 are method
        /// argument variables directly under the condition, not under ShelvingState. Each exposes
        /// only InputArguments, and the trailing 2 is again part of the name segment.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments.Value;

        /// <summary>
        /// Unlike the method entries just above, this one is an OutputArguments variable. A caller
        /// after the results of GetGroupMemberships must use this property, since no input
        /// counterpart is listed.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState.Value;

        /// <summary>
        /// TrustListId, LastUpdateTime and UpdateFrequency are direct children of
        /// TrustListOutOfDate. They are the last entries under DefaultHttpsGroup in this run.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId.Value;

        /// <summary>
        /// This LastUpdateTime sits under the condition of DefaultHttpsGroup. The property of the
        /// same final segment further down sits under the trust list of DefaultUserTokenGroup. The
        /// paths differ, so the two are separate identifiers even though their names end alike.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency.Value;

        /// <summary>
        /// From here the group segment changes from DefaultHttpsGroup to DefaultUserTokenGroup, and
        /// the next segment is TrustList instead of a condition. Size, Writable, UserWritable and
        /// OpenCount are direct children of that trust list.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Size 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Size.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount.Value;

        /// <summary>
        /// Open has two argument variables, this input one and the output one on the next property.
        /// A caller passing arguments and one reading results therefore need different properties.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments.Value;

        /// <summary>
        /// Close exposes only an input argument variable in this run, so there is no output
        /// property to pair with it.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments.Value;

        /// <summary>
        /// Read, like Open, has both an input and an output argument variable, each with its own
        /// property and field.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments.Value;

        /// <summary>
        /// Write exposes only its input argument variable.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments.Value;

        /// <summary>
        /// GetPosition has input and output argument variables. SetPosition, two properties below,
        /// has only input arguments listed.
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
        /// This LastUpdateTime is a child of TrustList under DefaultUserTokenGroup. It is the
        /// counterpart of the similarly named DefaultHttpsGroup entry above, not the same node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime.Value;

        /// <summary>
        /// OpenWithMasks mirrors Open with both an input and an output argument variable. The two
        /// methods are distinct, so their properties must not be swapped.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments.Value;

        /// <summary>
        /// CloseAndUpdate has both input and output argument variables, unlike the plain Close
        /// above, which lists only inputs.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments.Value;

        /// <summary>
        /// AddCertificate and RemoveCertificate each expose only an input argument variable under
        /// the trust list.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments.Value;

        /// <summary>
        /// CertificateTypes hangs directly off DefaultUserTokenGroup, not off its TrustList, which
        /// is why the TrustList segment is absent from this name.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateTypes 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateTypes.Value;

        /// <summary>
        /// GetRejectedList is also a direct child of the group, and only its output argument
        /// variable is listed.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_GetRejectedList_OutputArguments 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_GetRejectedList_OutputArguments.Value;

        /// <summary>
        /// The CertificateExpired entries from here to the end are direct children of the
        /// CertificateExpired node under DefaultUserTokenGroup. EventId is the first of them.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType.Value;

        /// <summary>
        /// SourceNode and SourceName on the next property are distinct children of
        /// CertificateExpired, each with its own field.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName.Value;

        /// <summary>
        /// Time and ReceiveTime on the next property are separate children of CertificateExpired,
        /// so a caller must pick the one it needs rather than treating them as interchangeable.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime.Value;

        /// <summary>
        /// Message and Severity on the next property are further direct children of
        /// CertificateExpired, at the same depth as EventId.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message.Value;

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity.Value;

        /// <summary>
        /// ConditionClassId is the last member in this run. Adding another identifier means
        /// declaring both a property here and a field with the same name prefixed by "Lazy", since
        /// each getter reaches its field only through that naming pairing.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId 
            => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId.Value;

    }
}
