/*
 * Provides read-only static UANodeId properties that resolve identifiers for variables in the OPC
 * UA address space. Each property forwards to the Value of its own field, named as the property
 * with a "Lazy" prefix, and returns that result unchanged. The properties keep no state of their
 * own and need no call order, so callers may read any of them at any time and in any order. The
 * class is marked not visible to COM, so these members are meant for .NET callers rather than COM
 * clients.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{

/// <summary>
/// Commonly known variables with their standardized numeric identifiers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static partial class UAVariableIds
{
    /// <summary>
    /// NotNull is a JetBrains.Annotations contract for code-analysis tools: it tells callers they
    /// may use the returned UANodeId without checking for null. It adds no check at run time, so
    /// that promise depends entirely on what the backing field's Value yields.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
    {
        // The getter only reads the Value of its matching "Lazy" field, so any work needed to
        // build the identifier happens there. The getter names that field directly, so renaming
        // the property or the field alone breaks compilation until both match again.
        get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value; }
    }

    /// <summary>
    /// There is no setter, so callers can read this identifier but cannot replace it. Every
    /// property in this class has the same get-only shape.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_NormalState
    {
        get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_NormalState.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_TrustListId
    {
        get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_TrustListId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime
    {
        get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency
    {
        get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency.Value; }
    }

    /// <summary>
    /// The same forwarding pattern continues here for the DefaultHttpsGroup members. Each property
    /// reads its own distinct backing field, so no two properties share a field, and changing how
    /// one identifier is produced leaves the others untouched.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Size
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Size.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Writable
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Writable.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_UserWritable
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_UserWritable.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenCount
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenCount.Value; }
    }

    /// <summary>
    /// The input arguments and output arguments of the same method are separate identifiers, each
    /// with its own backing field. A caller that needs both must read both properties; neither can
    /// be derived from the other here.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Open_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Open_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Open_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Open_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Close_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Close_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Read_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Read_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Read_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Read_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Write_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Write_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_GetPosition_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_GetPosition_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_SetPosition_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_SetPosition_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_LastUpdateTime
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_LastUpdateTime.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateTypes
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateTypes.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_GetRejectedList_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_GetRejectedList_OutputArguments.Value; }
    }

    /// <summary>
    /// The CertificateExpired members start here and run to the ExpirationDate, CertificateType and
    /// Certificate entries. Each one is still a plain forward to its own backing field, with no
    /// shared lookup or computation.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EventId
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EventId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EventType
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EventType.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SourceNode
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SourceNode.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SourceName
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SourceName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Time
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Time.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ReceiveTime
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ReceiveTime.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Message
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Message.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Severity
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Severity.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionClassId
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionClassId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionClassName
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionClassName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionSubClassId
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionSubClassId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionSubClassName
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionSubClassName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionName
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_BranchId
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_BranchId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Retain
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Retain.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EnabledState
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EnabledState.Value; }
    }

    /// <summary>
    /// A state variable and its Id sub-variable, such as EnabledState and EnabledState_Id, are
    /// exposed as two independent properties. Reading one does not resolve the other, since each
    /// getter touches only its own field.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EnabledState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EnabledState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Quality
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Quality.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LastSeverity
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LastSeverity.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Comment
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Comment.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ClientUserId
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ClientUserId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AckedState
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AckedState.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AckedState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AckedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ActiveState
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ActiveState.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ActiveState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ActiveState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_InputNode
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_InputNode.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id.Value; }
    }

    /// <summary>
    /// The ShelvingState members form a nested group under CertificateExpired. Like every other
    /// entry, each one reads a single backing field, so a deeper name path does not add any lookup
    /// steps.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SilenceState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SilenceState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LatchedState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LatchedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_NormalState
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_NormalState.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ExpirationDate
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ExpirationDate.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_CertificateType
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_CertificateType.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Certificate
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Certificate.Value; }
    }

    /// <summary>
    /// The TrustListOutOfDate members for the HTTPS group start here and end with EnabledState, the
    /// last property in the class. They follow the same pattern as the application-group
    /// TrustListOutOfDate entries at the top, but each reads its own field, so the two groups never
    /// return each other's identifiers.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EventId
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EventId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EventType
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EventType.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SourceNode
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SourceNode.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SourceName
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SourceName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Time
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Time.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Message
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Message.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Severity
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Severity.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassId
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassName
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionName
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_BranchId
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_BranchId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Retain
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Retain.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EnabledState
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EnabledState.Value; }
    }
}

}
