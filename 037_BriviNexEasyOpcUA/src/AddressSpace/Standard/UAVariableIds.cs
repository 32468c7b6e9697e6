/*
 * Exposes UANodeId values for variables under CertificateGroupType and under the
 * DefaultApplicationGroup of CertificateGroupFolderType, as read-only static properties of the
 * partial static class UAVariableIds. Each getter does nothing but return the Value of a static
 * member whose name is the property name prefixed with Lazy, so every id is produced by that
 * member and nothing is computed in these getters. No getter reads another property, so this code
 * imposes no call order and any id can be read first. The JetBrains.Annotations import supplies
 * the NotNull attribute that marks every getter for static analysis.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    #region Declaration

    /// <summary>
    /// Provides the identifier (NodeId) objects of standard OPC UA variables defined by the OPC Foundation.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The identifiers are initialized only when first accessed.
    /// </para>
    /// </remarks>
    public static partial class UAVariableIds
    {
        #region CertificateGroupType

        /// <summary>
        /// NotNull from JetBrains.Annotations is only a hint to code analyzers that this getter
        /// does not yield null. It adds no runtime check, so a null held by the backing member
        /// would still reach the caller unchanged.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_SuppressedState_Id
        {
            // The backing member is found by prefixing Lazy to the property name. For example,
            // CertificateGroupType_CertificateExpired_SuppressedState_Id reads
            // LazyCertificateGroupType_CertificateExpired_SuppressedState_Id and returns its
            // Value. Any exception raised while that Value is produced propagates out of this
            // getter to the caller.
            get { return LazyCertificateGroupType_CertificateExpired_SuppressedState_Id.Value; }
        }

        /// <summary>
        /// A new property here needs a backing member named Lazy plus the exact property name. The
        /// compiler rejects a getter whose member is missing, so a misspelled pair fails the build
        /// instead of returning some other id. Renaming a property changes the public API that
        /// callers compile against.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_OutOfServiceState_Id
        {
            get { return LazyCertificateGroupType_CertificateExpired_OutOfServiceState_Id.Value; }
        }

        /// <summary>
        /// ShelvingState_CurrentState and ShelvingState_CurrentState_Id, declared next, are
        /// separate properties with separate backing members. The _Id ending is part of the name,
        /// and nothing here derives one value from the other, so choosing the wrong one returns a
        /// different id without any error.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_ShelvingState_CurrentState
        {
            get { return LazyCertificateGroupType_CertificateExpired_ShelvingState_CurrentState.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_ShelvingState_CurrentState_Id
        {
            get { return LazyCertificateGroupType_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_ShelvingState_LastTransition_Id
        {
            get { return LazyCertificateGroupType_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_ShelvingState_UnshelveTime
        {
            get { return LazyCertificateGroupType_CertificateExpired_ShelvingState_UnshelveTime.Value; }
        }

        /// <summary>
        /// TimedShelve_InputArguments and TimedShelve2_InputArguments on the next property each
        /// have their own backing member. The trailing 2 marks a distinct entry and is not an
        /// overload or alias of the unnumbered one.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_ShelvingState_TimedShelve_InputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_ShelvingState_Unshelve2_InputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_SuppressedOrShelved
        {
            get { return LazyCertificateGroupType_CertificateExpired_SuppressedOrShelved.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_SilenceState_Id
        {
            get { return LazyCertificateGroupType_CertificateExpired_SilenceState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_LatchedState_Id
        {
            get { return LazyCertificateGroupType_CertificateExpired_LatchedState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_Suppress2_InputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_Suppress2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_Unsuppress2_InputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_Unsuppress2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_RemoveFromService2_InputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_RemoveFromService2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_PlaceInService2_InputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_PlaceInService2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_Reset2_InputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_Reset2_InputArguments.Value; }
        }

        /// <summary>
        /// GetGroupMemberships is exposed only through OutputArguments, and no InputArguments
        /// counterpart is declared among these members.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_GetGroupMemberships_OutputArguments
        {
            get { return LazyCertificateGroupType_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
        }

        /// <summary>
        /// NormalState closes a run of twenty members, from SuppressedState_Id to here, that the
        /// TrustListOutOfDate group repeats in the same order. The members after it are specific to
        /// CertificateExpired.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_NormalState
        {
            get { return LazyCertificateGroupType_CertificateExpired_NormalState.Value; }
        }

        /// <summary>
        /// ExpirationDate, CertificateType and Certificate appear only under the CertificateExpired
        /// prefix in this region. In their place, the TrustListOutOfDate group ends with
        /// TrustListId, LastUpdateTime and UpdateFrequency.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_ExpirationDate
        {
            get { return LazyCertificateGroupType_CertificateExpired_ExpirationDate.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_CertificateType
        {
            get { return LazyCertificateGroupType_CertificateExpired_CertificateType.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_CertificateExpired_Certificate
        {
            get { return LazyCertificateGroupType_CertificateExpired_Certificate.Value; }
        }

        /// <summary>
        /// The TrustListOutOfDate group starts here and stays in the same region. Its first twelve
        /// members, EventId through ConditionSubClassName, follow the same order as the twelve
        /// CertificateExpired members at the end of the DefaultApplicationGroup region.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_EventId
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_EventId.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_EventType
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_EventType.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_SourceNode
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_SourceNode.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_SourceName
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_SourceName.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Time
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Time.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ReceiveTime
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ReceiveTime.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Message
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Message.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Severity
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Severity.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ConditionClassId
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ConditionClassId.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ConditionClassName
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ConditionClassName.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ConditionSubClassId
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ConditionSubClassId.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ConditionSubClassName
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ConditionSubClassName.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ConditionName
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ConditionName.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_BranchId
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_BranchId.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Retain
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Retain.Value; }
        }

        /// <summary>
        /// EnabledState and EnabledState_Id on the next property are two independent ids. Code that
        /// needs the member ending in _Id must name it explicitly, because this getter does not
        /// return it.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_EnabledState
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_EnabledState.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_EnabledState_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_EnabledState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Quality
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Quality.Value; }
        }

        /// <summary>
        /// Quality_SourceTimestamp is its own property and not a part of the Quality value.
        /// LastSeverity and Comment follow the same pairing, each base member being followed by a
        /// separate SourceTimestamp member.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Quality_SourceTimestamp
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_LastSeverity
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_LastSeverity.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_LastSeverity_SourceTimestamp
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Comment
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Comment.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Comment_SourceTimestamp
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ClientUserId
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ClientUserId.Value; }
        }

        /// <summary>
        /// AddComment is exposed only through InputArguments. Acknowledge and Confirm below follow
        /// the same form, with no OutputArguments members declared for them.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_AddComment_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_AddComment_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_AckedState
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_AckedState.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_AckedState_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_AckedState_Id.Value; }
        }

        /// <summary>
        /// AckedState and ActiveState each have both a plain member and an _Id member.
        /// ConfirmedState is declared only in its _Id form, so there is no plain
        /// CertificateGroupType_TrustListOutOfDate_ConfirmedState property to read.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ConfirmedState_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ConfirmedState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Acknowledge_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Acknowledge_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Confirm_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Confirm_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ActiveState
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ActiveState.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ActiveState_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ActiveState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_InputNode
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_InputNode.Value; }
        }

        /// <summary>
        /// From here to NormalState, this group repeats the twenty-member sequence of the
        /// CertificateExpired group, with the same names after the prefix. Only the prefix differs,
        /// and so do the backing members, so each group's ids are read independently.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_SuppressedState_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_SuppressedState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_OutOfServiceState_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_OutOfServiceState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_CurrentState
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_CurrentState.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_CurrentState_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_LastTransition_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_UnshelveTime
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_UnshelveTime.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_SuppressedOrShelved
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_SuppressedOrShelved.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_SilenceState_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_SilenceState_Id.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_LatchedState_Id
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_LatchedState_Id.Value; }
        }

        /// <summary>
        /// NotNullAttribute is the same attribute as NotNull. C# lets the Attribute suffix be
        /// dropped, so both spellings apply the identical annotation.
        /// </summary>
        [NotNullAttribute]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Suppress2_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Suppress2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Unsuppress2_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Unsuppress2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_RemoveFromService2_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_RemoveFromService2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_PlaceInService2_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_PlaceInService2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_Reset2_InputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_Reset2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_GetGroupMemberships_OutputArguments
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_NormalState
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_NormalState.Value; }
        }

        /// <summary>
        /// TrustListId, LastUpdateTime and UpdateFrequency are the members unique to this group.
        /// The region ends after UpdateFrequency.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_TrustListId
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_TrustListId.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_LastUpdateTime
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_LastUpdateTime.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupType_TrustListOutOfDate_UpdateFrequency
        {
            get { return LazyCertificateGroupType_TrustListOutOfDate_UpdateFrequency.Value; }
        }

        #endregion

        #region CertificateGroupFolderType_DefaultApplicationGroup

        /// <summary>
        /// Members in this region carry the CertificateGroupFolderType_DefaultApplicationGroup
        /// prefix. The TrustList entries list a Size, flags and an OpenCount, followed by argument
        /// ids for each TrustList method. InputArguments and OutputArguments are separate
        /// properties with separate backing members.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Size
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Size.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Writable
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Writable.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_UserWritable
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_UserWritable.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenCount
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenCount.Value; }
        }

        [NotNullAttribute]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Open_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Open_InputArguments.Value; }
        }

        /// <summary>
        /// Open has both an InputArguments and an OutputArguments property. Read, GetPosition,
        /// OpenWithMasks and CloseAndUpdate also expose both.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Open_OutputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Open_OutputArguments.Value; }
        }

        /// <summary>
        /// Close is exposed only through InputArguments, as are Write, SetPosition, AddCertificate
        /// and RemoveCertificate. Code looking for an OutputArguments id of these methods will find
        /// no property for it.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Close_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Close_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Read_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Read_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Read_OutputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Read_OutputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Write_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Write_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_GetPosition_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_GetPosition_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_GetPosition_OutputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_GetPosition_OutputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_SetPosition_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_SetPosition_InputArguments.Value; }
        }

        /// <summary>
        /// TrustList_LastUpdateTime ends like
        /// CertificateGroupType_TrustListOutOfDate_LastUpdateTime, but the full names and backing
        /// members differ, so the two return unrelated ids.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_LastUpdateTime
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_LastUpdateTime.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenWithMasks_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenWithMasks_InputArguments.Value; }
        }

        [NotNullAttribute]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenWithMasks_OutputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenWithMasks_OutputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments.Value; }
        }

        /// <summary>
        /// CertificateTypes and GetRejectedList_OutputArguments have no TrustList segment in their
        /// names. They sit directly under DefaultApplicationGroup, and GetRejectedList has only an
        /// OutputArguments member.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateTypes
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateTypes.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_GetRejectedList_OutputArguments
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_GetRejectedList_OutputArguments.Value; }
        }

        /// <summary>
        /// The CertificateExpired members under DefaultApplicationGroup run from EventId to
        /// ConditionSubClassName. That is twelve members, in the same order as the first twelve
        /// members of CertificateGroupType_TrustListOutOfDate.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EventId
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EventId.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EventType
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EventType.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SourceNode
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SourceNode.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SourceName
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SourceName.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Time
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Time.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ReceiveTime
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ReceiveTime.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Message
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Message.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Severity
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Severity.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionClassId
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionClassId.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionClassName
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionClassName.Value; }
        }

        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionSubClassId
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionSubClassId.Value; }
        }

        /// <summary>
        /// ConditionSubClassName is the last member declared in this region.
        /// </summary>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionSubClassName
        {
            get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionSubClassName.Value; }
        }

        #endregion
    }

    #endregion
}
