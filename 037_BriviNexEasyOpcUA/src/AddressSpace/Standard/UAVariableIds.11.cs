/*
 * Exposes a fixed catalogue of OPC UA variable node identifiers as read-only static UANodeId
 * properties, so callers can refer to standard nodes without building identifiers by hand. Each
 * getter has no logic of its own. It reads the Value of the member whose name is the property name
 * with "Lazy" in front, and returns that result unchanged. The entries fall into two runs, one
 * ending in CertificateExpired nodes and one ending in TrustListOutOfDate nodes. From ClientUserId
 * to NormalState the second run repeats the first run's suffixes in the same order. The properties
 * share no state beyond that name pairing, and they need no call order.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

using JetBrains.Annotations;

#pragma warning disable 1591

/// <summary>
/// A collection of OPC UA node identifiers of the Variables.
/// </summary>
public static partial class UAVariableIds
{
    /// <summary>
    /// The JetBrains [NotNull] attribute only tells static analysis that callers need not
    /// null-check the result. It adds no runtime check, so the non-null promise rests entirely on
    /// what the paired Lazy member's Value produces.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId
    {
        // Resolution is a single member access: reading this property evaluates the Value of the
        // Lazy-prefixed member with the same name. Whatever producing that identifier costs or
        // throws therefore surfaces to the caller of this getter.
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId.Value; }
    }

    /// <summary>
    /// A name ending in InputArguments identifies the argument-description variable attached to a
    /// method node, here AddComment. It does not identify the method node itself, so it cannot
    /// stand in for the method's identifier.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments.Value; }
    }

    /// <summary>
    /// AckedState and AckedState_Id are two distinct nodes with different identifiers. The _Id
    /// entry names a child variable of the state, so pick the one that matches the node you mean to
    /// read.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id.Value; }
    }

    /// <summary>
    /// This run lists ConfirmedState only in its _Id form, unlike AckedState and ActiveState, which
    /// appear both bare and with _Id.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id.Value; }
    }

    /// <summary>
    /// Acknowledge and Confirm follow the same InputArguments pattern as AddComment. The getter
    /// shape is identical across the three, and only the backing Lazy member differs.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments.Value; }
    }

    /// <summary>
    /// ActiveState is paired with ActiveState_Id, just as AckedState is. Reading the wrong one of
    /// the pair yields a valid but different node identifier, with no error.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id.Value; }
    }

    /// <summary>
    /// The ShelvingState entries form a nested group. CurrentState, CurrentState_Id,
    /// LastTransition_Id and UnshelveTime are variables under ShelvingState, and the entries ending
    /// in InputArguments belong to its methods.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime.Value; }
    }

    /// <summary>
    /// TimedShelve and TimedShelve2 each have their own InputArguments entry with a distinct
    /// identifier. Swapping one for the other compiles fine and silently targets a different node.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
    }

    /// <summary>
    /// SuppressedOrShelved sits directly under CertificateExpired, not under ShelvingState, even
    /// though it follows the shelving entries in the listing.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id.Value; }
    }

    /// <summary>
    /// Suppress2, Unsuppress2, RemoveFromService2, PlaceInService2 and Reset2 each appear here only
    /// through their InputArguments variable.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments.Value; }
    }

    /// <summary>
    /// GetGroupMemberships is the only method in this run exposed through OutputArguments rather
    /// than InputArguments. Code that reads that method's result description must use this
    /// identifier, not an InputArguments one.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
    }

    /// <summary>
    /// NormalState is the last suffix shared with the TrustListOutOfDate run. The three entries
    /// after it have no counterpart in that run.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState.Value; }
    }

    /// <summary>
    /// ExpirationDate, CertificateType and Certificate are specific to CertificateExpired. The
    /// TrustListOutOfDate run instead ends with TrustListId and LastUpdateTime.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType.Value; }
    }

    /// <summary>
    /// This is the last CertificateExpired entry. Adding another one takes both a property and a
    /// Lazy-prefixed member with exactly the matching name; if the names differ, the getter does
    /// not compile.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate.Value; }
    }

    /// <summary>
    /// The TrustListOutOfDate run opens with event fields that the CertificateExpired run here does
    /// not list: EventId, EventType, SourceNode, SourceName, Time, ReceiveTime, Message and
    /// Severity. Condition fields follow them, and from ClientUserId onward the run tracks the
    /// CertificateExpired suffixes one for one.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId
    {
        // As with each getter in the class, the returned identifier is whatever the paired Lazy
        // member's Value yields, with no caching or checking added here.
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode.Value; }
    }

    /// <summary>
    /// SourceNode and SourceName are separate nodes. Code that needs the node reference uses the
    /// former, and the latter is a distinct variable with its own identifier.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName.Value; }
    }

    /// <summary>
    /// Time and ReceiveTime are two separate variables, each with its own identifier, so code
    /// reading one timestamp does not get the other.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity.Value; }
    }

    /// <summary>
    /// ConditionClassId, ConditionClassName, ConditionSubClassId and ConditionSubClassName come as
    /// Id and Name pairs. Each member of a pair is its own node identifier.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassId
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassId.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassName
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassName.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName.Value; }
    }

    /// <summary>
    /// BranchId and Retain, like the other condition fields, resolve through their own Lazy member.
    /// Renaming either property without renaming its backing member breaks the build.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain.Value; }
    }

    /// <summary>
    /// EnabledState is paired with EnabledState_Id, following the same bare plus _Id pattern used
    /// for AckedState and ActiveState.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id.Value; }
    }

    /// <summary>
    /// Quality, LastSeverity and Comment each have a SourceTimestamp child entry, listed directly
    /// after its parent. The child is a separate node from its parent.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity.Value; }
    }

    /// <summary>
    /// LastSeverity_SourceTimestamp identifies the timestamp child of LastSeverity, not of
    /// Severity. Severity appears earlier among the event fields and has no SourceTimestamp entry
    /// here.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
    }

    /// <summary>
    /// ClientUserId begins the stretch that mirrors the CertificateExpired entries suffix for
    /// suffix up to NormalState. Edits to one stretch often need the matching edit in the other to
    /// keep the two runs aligned.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }
    }

    /// <summary>
    /// AckedState and AckedState_Id appear here as a pair again, just as they do in the
    /// CertificateExpired run.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments.Value; }
    }

    /// <summary>
    /// ActiveState and ActiveState_Id follow Acknowledge and Confirm in the same order as in the
    /// CertificateExpired run.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id.Value; }
    }

    /// <summary>
    /// The ShelvingState group repeats here with CurrentState, CurrentState_Id, LastTransition_Id,
    /// UnshelveTime and four method-argument entries.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value; }
    }

    /// <summary>
    /// TimedShelve_InputArguments and TimedShelve2_InputArguments are distinct identifiers here
    /// too, so choose the one whose method you actually call.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value; }
    }

    /// <summary>
    /// SuppressedOrShelved again belongs to TrustListOutOfDate itself rather than to its
    /// ShelvingState group.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id.Value; }
    }

    /// <summary>
    /// The numbered methods Suppress2 through Reset2 are each listed only through InputArguments,
    /// the same as in the CertificateExpired run.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value; }
    }

    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments.Value; }
    }

    /// <summary>
    /// GetGroupMemberships is again the one method given an OutputArguments entry in this run.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value; }
    }

    /// <summary>
    /// NormalState closes the shared stretch. After it come only the entries specific to
    /// TrustListOutOfDate.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState.Value; }
    }

    /// <summary>
    /// TrustListId and LastUpdateTime exist only in this run. Their places in the
    /// CertificateExpired run are taken by ExpirationDate, CertificateType and Certificate.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId.Value; }
    }

    /// <summary>
    /// LastUpdateTime is the final property. Like the rest, it is a read-only pass-through with no
    /// setter, so callers cannot replace the identifier through this class.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime.Value; }
    }
}
