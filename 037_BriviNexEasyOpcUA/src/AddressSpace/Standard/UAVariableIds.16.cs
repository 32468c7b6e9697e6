/*
 * Exposes read-only static UANodeId properties on UAVariableIds, each of which returns the Value
 * of a backing static member whose name is the property name with Lazy in front. The names form
 * two runs under one shared prefix: a CertificateExpired run followed by a TrustListOutOfDate run.
 * No property keeps state of its own or reads another property, so callers may use them in any
 * order and from anywhere. Any construction, caching or sharing behind a value belongs to the
 * backing member, not to these getters.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    using JetBrains.Annotations;


    /// <summary>
    /// UAVariableIds.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static partial class UAVariableIds
    {
        /// <summary>
        /// The CertificateExpired run starts here with ConditionClassName and continues down to
        /// Certificate. NotNull is a JetBrains annotation read by static analysis. It lets
        /// analyzers treat the result as non-null, but this getter performs no run-time check on
        /// the value it returns.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName
        {
            // The getter does no work and stores nothing. Each read goes straight to the backing
            // member's Value and returns it unchanged, so any cost or laziness is decided by that
            // member.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName.Value; }
        }

        /// <summary>
        /// ConditionSubClassId and ConditionSubClassName below both return UANodeId. The compiler
        /// therefore will not notice if a caller picks the wrong one of the pair; only the name
        /// tells them apart.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassId
        {
            // Each backing member is named as its property with Lazy in front, and that pairing
            // must be kept exact. A getter that pointed at a neighbouring backing member would
            // still compile and would quietly hand out another node's identifier.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassId.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassName.Value; }
        }

        /// <summary>
        /// The Placeholder segment is a fixed part of this name. The getter takes no argument, so
        /// it cannot be used to choose among different instances.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName.Value; }
        }

        /// <summary>
        /// BranchId and Retain, like every member here, are static and have no setter. Callers read
        /// them without an instance and cannot replace the identifier through the property.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain.Value; }
        }

        /// <summary>
        /// EnabledState and EnabledState_Id, just below, read different backing members. The name
        /// with the _Id suffix is a separate entry, not a view of this one, so a caller must pick
        /// whichever identifier it actually needs.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState.Value; }
        }

        /// <summary>
        /// Same getter shape as its parent above. Only the _Id suffix in the backing member's name
        /// separates the two reads.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id.Value; }
        }

        /// <summary>
        /// Quality is followed by Quality_SourceTimestamp, repeating the parent-then-child pattern
        /// with a _SourceTimestamp suffix. Each name again has its own backing member.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality.Value; }
        }

        /// <summary>
        /// Reading this property does not trigger a read of Quality, and reading Quality does not
        /// trigger this one. The two are independent getters.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp.Value; }
        }

        /// <summary>
        /// LastSeverity and LastSeverity_SourceTimestamp form another parent and child pair. The
        /// same rule holds: different names lead to different backing members.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value; }
        }

        /// <summary>
        /// Comment and Comment_SourceTimestamp follow the same two-level pattern as Quality and
        /// LastSeverity above.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp.Value; }
        }

        /// <summary>
        /// ClientUserId has no suffixed child in this run. Its getter reads a single backing member
        /// like the rest.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId.Value; }
        }

        /// <summary>
        /// Names ending in _InputArguments still return only a UANodeId. The getter calls no method
        /// and builds no argument list; it hands back the identifier produced by the backing
        /// member.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments.Value; }
        }

        /// <summary>
        /// AckedState and AckedState_Id are another parent and child pair. The next entry,
        /// ConfirmedState_Id, has the _Id suffix but no parent property listed beside it.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id.Value; }
        }

        /// <summary>
        /// Acknowledge_InputArguments and Confirm_InputArguments differ only in the middle segment
        /// of a long shared name. When editing, check that segment in both the property and its
        /// backing member.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments.Value; }
        }

        /// <summary>
        /// ActiveState and ActiveState_Id follow the same pair rule as EnabledState and AckedState
        /// above.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id.Value; }
        }

        /// <summary>
        /// InputNode is a plain entry with no suffix. Its getter reads one backing member.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode.Value; }
        }

        /// <summary>
        /// SuppressedState_Id and OutOfServiceState_Id both end in _Id. Each has its own backing
        /// member, and neither relies on the other.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id.Value; }
        }

        /// <summary>
        /// This sub-run adds a ShelvingState segment to the name and runs through
        /// OneShotShelve2_InputArguments. Within it, CurrentState and CurrentState_Id form a pair.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
        }

        /// <summary>
        /// LastTransition_Id sits under the ShelvingState segment. It has a different backing
        /// member from any LastTransition-style name elsewhere.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime.Value; }
        }

        /// <summary>
        /// TimedShelve_InputArguments and TimedShelve2_InputArguments differ only by the digit 2.
        /// They are separate properties with separate backing members, so an edit that drops or
        /// adds the digit points to a different node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
        }

        /// <summary>
        /// Unshelve2 and OneShotShelve2 end the ShelvingState sub-run. Each again returns only a
        /// UANodeId.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
        }

        /// <summary>
        /// SuppressedOrShelved drops back to the level directly under CertificateExpired, outside
        /// the ShelvingState segment.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved.Value; }
        }

        /// <summary>
        /// SilenceState_Id and LatchedState_Id are single _Id entries with the same getter shape.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id.Value; }
        }

        /// <summary>
        /// Suppress2 through Reset2 are five _InputArguments properties in a row. All share the
        /// digit-2 form, and all return an identifier without invoking anything.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments.Value; }
        }

        /// <summary>
        /// This is the only property in the listing whose name ends in _OutputArguments. Its getter
        /// is otherwise the same as every other one here.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
        }

        /// <summary>
        /// NormalState, ExpirationDate, CertificateType and Certificate close the
        /// CertificateExpired run. None has a suffixed child in this listing.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType.Value; }
        }

        /// <summary>
        /// Certificate is the last CertificateExpired entry. The next property starts the
        /// TrustListOutOfDate run.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate.Value; }
        }

        /// <summary>
        /// The TrustListOutOfDate run starts with EventId and repeats many of the trailing names
        /// used above, such as ConditionClassName, Retain and AckedState. A trailing name alone
        /// does not identify a property: the same ending under CertificateExpired is a different
        /// property with a different backing member.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId.Value; }
        }

        /// <summary>
        /// EventType, SourceNode, SourceName, Time, ReceiveTime, Message and Severity follow in
        /// order. Each is a single getter over its own backing member.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity.Value; }
        }

        /// <summary>
        /// ConditionClassId appears in this run; the ConditionClassName, ConditionSubClassId and
        /// ConditionSubClassName entries after it mirror the CertificateExpired ones by name only.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassId.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassName.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName.Value; }
        }

        /// <summary>
        /// BranchId and Retain here are the TrustListOutOfDate counterparts of the names above.
        /// Choosing between the two depends on the CertificateExpired or TrustListOutOfDate
        /// segment, which both properties spell out in full.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain.Value; }
        }

        /// <summary>
        /// EnabledState and EnabledState_Id repeat the parent and child pattern within this run.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id.Value; }
        }

        /// <summary>
        /// Quality, LastSeverity and Comment are each paired with a _SourceTimestamp child here as
        /// well. Each of the six names reads its own backing member.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
        }

        /// <summary>
        /// ClientUserId and AddComment_InputArguments match the CertificateExpired entries in
        /// suffix but not in path, so they must not be swapped for them.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId.Value; }
        }

        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }
        }

        /// <summary>
        /// AckedState is the final property in the listing. Like the rest, it returns the backing
        /// member's Value with no check and no stored copy.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState.Value; }
        }
    }
}
