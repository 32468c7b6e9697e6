/*
 * Publishes read-only static UANodeId properties for variable nodes under ServerConfiguration.
 * They cover the TrustListOutOfDate members of the default application certificate group, and the
 * trust list, certificate types, rejected list and CertificateExpired members of the default HTTPS
 * group. Each property has only a getter, and every getter returns the Value of a member whose
 * name is the property name with a Lazy prefix, so the property computes nothing and holds no
 * state of its own. Because the class is static and partial, these members join any other
 * declarations of UAVariableIds in this namespace into one type, and callers read them as
 * UAVariableIds.Name without an instance. No getter here depends on another property having been
 * read first.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

#region Using Directives

using JetBrains.Annotations;

#endregion

public static partial class UAVariableIds
{
    #region Restricted

    /// <summary>
    /// The JetBrains NotNull attribute only tells analyzers that read these annotations that the
    /// getter returns non-null, so callers may skip a null check. Neither the compiler nor the
    /// runtime enforces it, so a null coming from the backing member would pass through this getter
    /// unchanged.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassId
    {
        // The getter reads the backing member's Value on every call and keeps no copy in the
        // property, so it returns whatever that member yields. Any exception thrown while that
        // value is produced surfaces here, at the caller's property read.
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassId.Value;
    }

    /// <summary>
    /// ConditionSubClassName and ConditionSubClassId are separate properties with separate backing
    /// members. Neither value is derived from the other in this code, so a caller that needs both
    /// ids must read both properties.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassName
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassName.Value;
    }

    /// <summary>
    /// The property is static, so there is one value for the whole type rather than one per object.
    /// The getter itself takes no lock and does no work beyond the single member access.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName.Value;
    }

    /// <summary>
    /// If you rename this property, rename its backing member in the same change. The getter refers
    /// to that member by its exact Lazy-prefixed name, and the build fails as soon as the two names
    /// drift apart.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId.Value;
    }

    /// <summary>
    /// The accessor is expression-bodied and there is no set accessor, so assigning to this
    /// property does not compile. The only way to change the id it returns is through the backing
    /// member.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain.Value;
    }

    /// <summary>
    /// EnabledState and EnabledState_Id below are both UANodeId. The type system therefore cannot
    /// catch passing one where the other was meant; only the property name tells them apart.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState.Value;
    }

    /// <summary>
    /// The _Id suffix is part of the identifier and selects a different backing member. It is not
    /// an accessor on EnabledState, so this property and the one above can hold unrelated values.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id.Value;
    }

    /// <summary>
    /// Quality, LastSeverity and Comment each have a _SourceTimestamp companion in this block. A
    /// new member of this kind should follow the same pattern: one property and one Lazy-prefixed
    /// backing member per name.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality.Value;
    }

    /// <summary>
    /// The underscore-separated name follows a nesting path. For example, Quality_SourceTimestamp
    /// reads as SourceTimestamp under Quality under TrustListOutOfDate under
    /// DefaultApplicationGroup under CertificateGroups under ServerConfiguration.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity.Value;
    }

    /// <summary>
    /// This pairs with LastSeverity just above in the same way Quality_SourceTimestamp pairs with
    /// Quality. Each reads its own backing member, so they never return the same object through
    /// this code.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;
    }

    /// <summary>
    /// ClientUserId appears once in this block and has no _SourceTimestamp companion, unlike
    /// Quality, LastSeverity and Comment.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId.Value;
    }

    /// <summary>
    /// The _InputArguments suffix names a variable that belongs to AddComment, not AddComment
    /// itself. This class exposes only variable ids, so this property does not identify the method
    /// to call.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments.Value;
    }

    /// <summary>
    /// AckedState has both a plain property and an _Id property in this block. ConfirmedState
    /// appears only through its _Id property below.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id.Value;
    }

    /// <summary>
    /// Acknowledge_InputArguments and Confirm_InputArguments below follow the same InputArguments
    /// pattern as AddComment above. Each one returns its own backing member's value.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments.Value;
    }

    /// <summary>
    /// ActiveState, like AckedState and EnabledState, has both a plain property and an _Id
    /// property. SuppressedState, OutOfServiceState, SilenceState and LatchedState have only the
    /// _Id property in this block.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id.Value;
    }

    /// <summary>
    /// InputNode has no suffix, so it names a variable directly under TrustListOutOfDate rather
    /// than one nested inside another member.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;
    }

    /// <summary>
    /// The ShelvingState_ properties add one more path segment than the members above. For example,
    /// ShelvingState_TimedShelve_InputArguments reads as InputArguments under TimedShelve under
    /// ShelvingState under TrustListOutOfDate.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;
    }

    /// <summary>
    /// CurrentState has both a plain property and an _Id property here, while LastTransition below
    /// has only its _Id property.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;
    }

    /// <summary>
    /// TimedShelve and TimedShelve2 below are separate properties with separate backing members.
    /// The trailing digit is part of the identifier and is not an index, so neither getter is
    /// derived from the other.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;
    }

    /// <summary>
    /// OneShotShelve2 and Unshelve2 appear here only with the 2 suffix. Only TimedShelve has both a
    /// plain and a numbered form in this block.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;
    }

    /// <summary>
    /// SuppressedOrShelved has no suffix and sits directly under TrustListOutOfDate, outside the
    /// ShelvingState path above it.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id.Value;
    }

    /// <summary>
    /// Suppress2, Unsuppress2, RemoveFromService2, PlaceInService2 and Reset2 below all expose only
    /// InputArguments. Their numbered names are distinct identifiers, each with its own backing
    /// member.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments.Value;
    }

    /// <summary>
    /// This is the only OutputArguments property in the TrustListOutOfDate block; every other
    /// method-argument property in it ends in InputArguments.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState.Value;
    }

    /// <summary>
    /// TrustListId, LastUpdateTime and UpdateFrequency close the TrustListOutOfDate block. After
    /// them the prefix changes to the HTTPS group.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency.Value;
    }

    /// <summary>
    /// From here the prefix switches to DefaultHttpsGroup, but the getter pattern is unchanged. Ids
    /// for the two certificate groups differ only in which backing member each property reads.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Size
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Size.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Writable
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Writable.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount.Value;
    }

    /// <summary>
    /// Open has both an InputArguments and an OutputArguments property, as do Read, GetPosition,
    /// OpenWithMasks and CloseAndUpdate. Close, Write, SetPosition, AddCertificate and
    /// RemoveCertificate have only InputArguments here.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments.Value;
    }

    /// <summary>
    /// Close_InputArguments and CloseAndUpdate_InputArguments further down are different
    /// properties. The longer name is not a variant of this one, so do not swap them by dropping
    /// the suffix.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments.Value;
    }

    /// <summary>
    /// This is not the same property as TrustListOutOfDate_LastUpdateTime in the application group
    /// above. The names differ in their group and path segments, and each reads its own backing
    /// member.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime.Value;
    }

    /// <summary>
    /// OpenWithMasks and Open above are separate entries with separate input and output properties.
    /// Neither getter reads the other's backing member.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments.Value;
    }

    /// <summary>
    /// CertificateTypes and GetRejectedList_OutputArguments below sit directly under
    /// DefaultHttpsGroup, one level above the TrustList members.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateTypes
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateTypes.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments.Value;
    }

    /// <summary>
    /// The CertificateExpired block starts here. From ConditionSubClassId through
    /// Comment_SourceTimestamp, its members repeat the TrustListOutOfDate suffixes in the same
    /// order, so a change to one block's pattern usually needs the same change in the other.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName.Value;
    }

    /// <summary>
    /// Time and ReceiveTime below are separate properties, so reading one gives no information
    /// about the other's id.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message.Value;
    }

    /// <summary>
    /// Severity and LastSeverity further down are distinct properties. LastSeverity also has a
    /// _SourceTimestamp companion, while Severity has none in this block.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity.Value;
    }

    /// <summary>
    /// ConditionClassId and ConditionClassName appear only in the CertificateExpired block here;
    /// the TrustListOutOfDate block above starts at ConditionSubClassId.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassId
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassId.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassName
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassName.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain.Value;
    }

    /// <summary>
    /// EnabledState here and EnabledState in the application group above share a suffix but read
    /// different backing members. Pick the property by its group prefix, not by its last segment.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment
    {
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment.Value;
    }

    /// <summary>
    /// Last member of the region. A new node id added after it needs three matching pieces: the
    /// NotNull attribute, a getter-only static UANodeId property, and a backing member named with
    /// the Lazy prefix.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp
    {
        // The pattern holds to the end: the getter only reads the backing member's Value, so any
        // change in how the id is produced belongs in that member, not here.
        get => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp.Value;
    }

    #endregion
}
