/*
 * Exposes a long run of read-only static UANodeId properties, each of whose getters only returns
 * the Value of a static member named like the property with a Lazy prefix. No property has a
 * setter or keeps state of its own, so what a caller receives depends entirely on those
 * Lazy-prefixed members. The entries fall into three runs by name prefix: CertificateExpired, then
 * TrustListOutOfDate, then TrustList under AdditionalGroup_Placeholder. No getter calls another
 * getter, so callers may read the properties in any order. Because the class carries
 * ComVisible(false), COM interop does not expose it.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Core;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Contains constants for well-known VariableIds.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static partial class UAVariableIds
{
    /// <summary>
    /// The JetBrains NotNull attribute only tells static analyzers that callers may use the result
    /// without a null check. Nothing enforces it at runtime, so the matching Lazy-prefixed member's
    /// Value must never be null. Otherwise code that trusts the annotation would throw a
    /// NullReferenceException at the point of use, far from this getter.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id
    {
        // The getter forwards to the Lazy-prefixed member and adds no logic of its own. Any work
        // that produces the identifier belongs to that member, so changing how an id is built
        // means changing that member and leaves this property untouched.
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id.Value; }
    }

    /// <summary>
    /// This entry and the next differ only by a trailing _Id segment, and each reads its own
    /// Lazy-prefixed member. They are two distinct identifiers, so choosing the wrong one of the
    /// pair still compiles and only shows up when the id is used.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState.Value; }
    }

    /// <summary>
    /// The State/State_Id pairing recurs throughout: ShelvingState_CurrentState, EnabledState and
    /// AckedState each appear both with and without _Id. OutOfServiceState, SilenceState,
    /// LatchedState and ConfirmedState appear here only in their _Id form.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime.Value; }
    }

    /// <summary>
    /// Entries ending in InputArguments or OutputArguments name an argument list rather than a
    /// plain value. Under CertificateExpired every such entry ends in InputArguments, except
    /// GetGroupMemberships, which ends in OutputArguments.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
    }

    /// <summary>
    /// TimedShelve2 sits beside the unnumbered TimedShelve above. Each reads its own Lazy-prefixed
    /// member, so the numbered and unnumbered names are separate identifiers rather than aliases of
    /// one another.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
    }

    /// <summary>
    /// SuppressedOrShelved stands alone, with no _Id companion and no State segment, unlike the
    /// SilenceState_Id and LatchedState_Id entries that follow.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments.Value; }
    }

    /// <summary>
    /// This is the only CertificateExpired entry that ends in OutputArguments, and no matching
    /// InputArguments entry for GetGroupMemberships exists in this class part.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_NormalState
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_NormalState.Value; }
    }

    /// <summary>
    /// ExpirationDate, CertificateType and Certificate close the CertificateExpired run and have no
    /// counterpart under TrustListOutOfDate. That run ends instead with TrustListId, LastUpdateTime
    /// and UpdateFrequency.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ExpirationDate
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ExpirationDate.Value; }
    }
    /// <summary>
    /// A text search for the name ending in _Certificate also matches this _CertificateType entry.
    /// The two read different Lazy-prefixed members, so renaming one must not touch the other.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_CertificateType
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_CertificateType.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Certificate
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Certificate.Value; }
    }

    /// <summary>
    /// The prefix switches to TrustListOutOfDate here. The entries from EventId through Severity
    /// have no counterpart among the CertificateExpired entries in this class part, which begin at
    /// OutOfServiceState_Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EventId
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EventId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EventType
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EventType.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SourceName
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SourceName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Time
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Time.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Message
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Message.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Severity
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Severity.Value; }
    }

    /// <summary>
    /// In ConditionClassId and ConditionSubClassId, the Id is part of the final name segment rather
    /// than a separate trailing _Id segment. These entries therefore pair with the ...Name entries
    /// next to them, not with a State-style companion.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassId
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassName
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_BranchId
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_BranchId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Retain
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Retain.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState.Value; }
    }

    /// <summary>
    /// EnabledState and EnabledState_Id are the first State/State_Id pair in the TrustListOutOfDate
    /// run. Each has its own backing member, as in the ShelvingState pair of the first run.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Quality
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Quality.Value; }
    }

    /// <summary>
    /// Quality, LastSeverity and Comment each have a companion ending in _SourceTimestamp. Every
    /// companion reads its own Lazy-prefixed member, so a value's id and its timestamp's id are
    /// never the same object reached by two names.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Comment
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Comment.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId.Value; }
    }

    /// <summary>
    /// AddComment appears only with InputArguments. Like the other argument-list entries, it is
    /// addressed through the full underscore path rather than through the Comment entry above.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AckedState
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AckedState.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id.Value; }
    }

    /// <summary>
    /// Acknowledge and Confirm each have only an InputArguments entry. AckedState appears with and
    /// without _Id, while ConfirmedState appears only as ConfirmedState_Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id.Value; }
    }

    /// <summary>
    /// InputNode has no _Id or argument suffix and is a single entry in this run.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_InputNode
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_InputNode.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id.Value; }
    }

    /// <summary>
    /// From OutOfServiceState_Id through NormalState, the suffixes of the TrustListOutOfDate run
    /// repeat those of the CertificateExpired run one for one and in the same order. Only the
    /// middle segment differs, so copying an entry between the runs means renaming both the
    /// property and the Lazy-prefixed member it reads.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value; }
    }

    /// <summary>
    /// TimedShelve and TimedShelve2 again coexist here, mirroring the first run. The remaining
    /// shelving entries all carry the 2 suffix.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value; }
    }

    /// <summary>
    /// SuppressedOrShelved again lacks an _Id companion, exactly as in the CertificateExpired run.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedOrShelved
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedOrShelved.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SilenceState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SilenceState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LatchedState_Id
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LatchedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Reset2_InputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Reset2_InputArguments.Value; }
    }

    /// <summary>
    /// GetGroupMemberships again has only an OutputArguments entry, keeping this run's argument
    /// entries identical in shape to the first run's.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_NormalState
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_NormalState.Value; }
    }

    /// <summary>
    /// TrustListId, LastUpdateTime and UpdateFrequency exist only under TrustListOutOfDate and end
    /// its run.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_TrustListId
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_TrustListId.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastUpdateTime
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastUpdateTime.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_UpdateFrequency
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_UpdateFrequency.Value; }
    }

    /// <summary>
    /// The third run uses the prefix AdditionalGroup_Placeholder_TrustList and holds plain values
    /// such as Size, Writable, UserWritable, OpenCount and LastUpdateTime. It also holds argument
    /// lists for Open, Close, Read, Write, GetPosition, SetPosition and OpenWithMasks.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Size
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Size.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Writable
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Writable.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_UserWritable
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_UserWritable.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenCount
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenCount.Value; }
    }

    /// <summary>
    /// Open is one of three segments in this run with both InputArguments and OutputArguments
    /// entries; the others are Read and GetPosition.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open_InputArguments
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open_OutputArguments.Value; }
    }

    /// <summary>
    /// Close has only an InputArguments entry here, as do Write, SetPosition and OpenWithMasks.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Close_InputArguments
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Close_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read_InputArguments
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read_InputArguments.Value; }
    }

    /// <summary>
    /// Read's OutputArguments entry pairs with the Read_InputArguments entry just above. The two
    /// read separate Lazy-prefixed members.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Write_InputArguments
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Write_InputArguments.Value; }
    }

    /// <summary>
    /// GetPosition takes both an input and an output argument-list entry, while SetPosition below
    /// has only the input one.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition_InputArguments
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition_OutputArguments
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition_OutputArguments.Value; }
    }

    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_SetPosition_InputArguments
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_SetPosition_InputArguments.Value; }
    }

    /// <summary>
    /// This entry shares its last segments, LastUpdateTime, with the TrustListOutOfDate entry of
    /// the same ending, but it reads a different Lazy-prefixed member. Callers must pick it by its
    /// full prefix.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_LastUpdateTime
    {
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_LastUpdateTime.Value; }
    }

    /// <summary>
    /// OpenWithMasks is a separate segment from Open, with its own backing member, and has only an
    /// InputArguments entry in this class part.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks_InputArguments
    {
        // Like every other getter, this one returns the Lazy-prefixed member's Value unchanged.
        // Adding an entry therefore needs both a property and a matching Lazy-prefixed member
        // whose Value is never null.
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks_InputArguments.Value; }
    }
}
