#pragma warning disable 1591

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
public static partial class UAVariableIds
{

/// <summary>
/// NotNull is a JetBrains annotation that static analysers read, so callers are told they need no
/// null check on this result. Nothing enforces it at run time, and the getter below adds no guard.
/// The promise holds only as long as the Value it forwards is non-null.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments
    {
        // The property keeps no field and no cache of its own, so each read asks the Lazy-prefixed
        // member's Value again. That member alone decides when the UANodeId is built and whether
        // repeated reads get the same instance. Naming rule: remove Lazy from the member's name
        // and you get the property's name.
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments.Value; }
    }

/// <summary>
/// The suffix is part of the identifier. SetPosition is reached through its InputArguments entry
/// and GetPosition above through its OutputArguments entry. Changing Input to Output in a name
/// picks a different backing member, not another view of the same node.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments.Value; }
    }

/// <summary>
/// LastUpdateTime follows TrustList directly, with no method segment between them. The getters
/// never split or join name segments, so path depth shows only in how long the identifier is, and
/// the backing member must match it character for character.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime.Value; }
    }

/// <summary>
/// OpenWithMasks has an InputArguments property here and an OutputArguments property next, and each
/// reads its own backing member. Code that handles both sides of the method call must read both,
/// because one never stands in for the other.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments.Value; }
    }

/// <summary>
/// CloseAndUpdate has the same pair of Input and Output properties as OpenWithMasks, each reading
/// its own member. Keep the two in step if either is renamed.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments.Value; }
    }

/// <summary>
/// Adding another TrustList method argument takes two matching pieces: a property like this one and
/// a member with the Lazy-prefixed name that has a Value. If the member is missing, this getter
/// does not compile.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments.Value; }
    }

/// <summary>
/// RemoveCertificate mirrors AddCertificate above, and the two names differ only in the verb
/// segment. Copying the AddCertificate getter and changing only the property name leaves it
/// returning the AddCertificate member's Value, and the code still compiles.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments.Value; }
    }

/// <summary>
/// CertificateTypes hangs directly off DefaultUserTokenGroup, one level above the TrustList
/// entries, which is why it has no TrustList segment. It is the plural form; the singular
/// CertificateType under CertificateExpired further down is a separate property.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateTypes
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateTypes.Value; }
    }

/// <summary>
/// This starts the CertificateExpired block. Every name down to the one ending in _Certificate
/// shares the prefix
/// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_, and what
/// follows names the field: here EventId.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName.Value; }
    }

/// <summary>
/// Time and ReceiveTime are separate properties, each forwarding to its own member. Reading Time
/// never returns the ReceiveTime identifier, even though one name is contained in the other.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain.Value; }
    }

/// <summary>
/// EnabledState and the EnabledState_Id just below it are two properties, the second one segment
/// deeper. A caller that wants the Id child must use the _Id property, because no getter here
/// builds a child identifier from a parent at run time.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality.Value; }
    }

/// <summary>
/// Quality_SourceTimestamp adds a child segment under Quality, in the same way as the Id children.
/// LastSeverity and Comment below have the same timestamp child, each backed by its own member.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp.Value; }
    }

/// <summary>
/// ClientUserId is a single segment under CertificateExpired with no child entries. Like every
/// getter in this class, it takes no arguments, so it returns the same member's Value whoever calls
/// it.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId.Value; }
    }

/// <summary>
/// AddComment_InputArguments uses the method-plus-InputArguments pattern seen under TrustList, but
/// one level deeper, under the CertificateExpired entry rather than under TrustList.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments.Value; }
    }

/// <summary>
/// AckedState and AckedState_Id form a parent and child pair like EnabledState. ConfirmedState
/// appears next only through its Id entry, so the shape of nearby names does not show which other
/// entries exist.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id.Value; }
    }

/// <summary>
/// Acknowledge and Confirm have separate InputArguments properties. The names differ only in the
/// method segment, so a copied getter must have both the property name and the member it reads
/// changed.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id.Value; }
    }

/// <summary>
/// This name breaks down as CertificateExpired, then ShelvingState, then CurrentState. The next
/// property adds Id, making it three segments below CertificateExpired, which is the deepest
/// nesting in this block.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
    }

/// <summary>
/// UnshelveTime is a variable directly under ShelvingState and sits beside its method-argument
/// entries. It ends in no Arguments suffix because it names a value, not a method's parameter list.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
    }

/// <summary>
/// TimedShelve and TimedShelve2 are distinct segments, each with its own backing member. The
/// trailing 2 belongs to the name, so dropping it switches to the property just above rather than
/// failing to compile.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
    }

/// <summary>
/// OneShotShelve2 and Unshelve2 above use the same 2-suffixed, InputArguments-only form. Each is a
/// standalone getter whose result depends only on its matching member.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
    }

/// <summary>
/// SuppressedOrShelved is one combined segment, not a SuppressedState or ShelvingState child. It
/// reads its own member, which matches the full combined name.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id.Value; }
    }

/// <summary>
/// Suppress2, Unsuppress2, RemoveFromService2, PlaceInService2 and Reset2 follow in a run, each
/// ending in InputArguments. A new method in this family needs both a getter and a Lazy-prefixed
/// member with the full name, including the 2.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments.Value; }
    }

/// <summary>
/// GetGroupMemberships is exposed through OutputArguments, unlike the Input-only methods around it.
/// A caller looking for its results uses this property.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate.Value; }
    }

/// <summary>
/// CertificateType, singular, under CertificateExpired, differs from CertificateTypes under
/// DefaultUserTokenGroup by one letter and by path. Using the wrong one compiles without complaint
/// and returns the other identifier.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType.Value; }
    }

/// <summary>
/// Certificate ends the CertificateExpired block, after ExpirationDate and CertificateType. The
/// next property switches the segment after DefaultUserTokenGroup to TrustListOutOfDate.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate.Value; }
    }

/// <summary>
/// The TrustListOutOfDate block repeats the CertificateExpired suffixes in the same order, from
/// EventId through AckedState_Id. Names in the two blocks differ only in the segment after
/// DefaultUserTokenGroup. A line copied from CertificateExpired with only the property name changed
/// still compiles and returns the CertificateExpired identifier.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity.Value; }
    }

/// <summary>
/// ConditionClassId, ConditionClassName and ConditionName are three separate properties with a
/// shared stem. Each forwards to the member whose name matches it in full, so a partial name match
/// never resolves to a sibling.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState.Value; }
    }

/// <summary>
/// As in the CertificateExpired block, the _Id child has its own property and backing member,
/// distinct from EnabledState just above. The getters never derive one identifier from another.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity.Value; }
    }

/// <summary>
/// The SourceTimestamp children of LastSeverity and Comment, here and just below, sit under
/// TrustListOutOfDate. They share their suffix with the CertificateExpired entries but read
/// different members because the path segment differs.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId.Value; }
    }

/// <summary>
/// AddComment_InputArguments under TrustListOutOfDate differs from the same method's entry under
/// CertificateExpired only in the middle segment. A caller choosing between them must pick the
/// property whose path matches the entry it is working on.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }
    }

[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState.Value; }
    }

/// <summary>
/// AckedState_Id ends the TrustListOutOfDate entries in this class body. Like every getter above,
/// it only forwards to the Value of its Lazy-prefixed member.
/// </summary>
[NotNull]
public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id.Value; }
    }

}
}
