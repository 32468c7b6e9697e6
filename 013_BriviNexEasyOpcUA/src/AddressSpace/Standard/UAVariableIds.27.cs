// ReSharper disable All
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Identifiers of descendant objects and properties common to all variables modeled using the UA Specification.
    /// </summary>
    public static partial class UAVariableIds
    {
        /// <summary>
        /// SourceNode property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode
        {
            // The identifier is built the first time this getter runs and not before. Later reads
            // return that same cached instance from the Lazy value instead of building a new one.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode.Value; }
        }

        /// <summary>
        /// SourceName property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName
        {
            // The NotNull attribute is only a hint for static analysis and is not checked at run
            // time. The guarantee that this is non-null rests on what the Lazy value produces.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName.Value; }
        }

        /// <summary>
        /// Time property.
        /// </summary>
        /// <remarks>The time the Event occurred as set by the Event originator.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time
        {
            // This id names the Time property of the CertificateExpired condition. The sibling
            // getter for TrustListOutOfDate returns a different node, even though both carry the
            // same summary text.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time.Value; }
        }

        /// <summary>
        /// ReceiveTime property.
        /// </summary>
        /// <remarks>The time the Event Server received the Event from the underlying system or device.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime
        {
            // ReceiveTime is set by the server, while Time is set by the event originator.
            // Comparing the two values read through these ids shows how long delivery took.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime.Value; }
        }

        /// <summary>
        /// Message property.
        /// </summary>
        /// <remarks>A localized description of the Event.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message
        {
            // This getter only hands out a node identifier; reading it never contacts a server.
            // The Message text itself still has to be read through this id.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message.Value; }
        }

        /// <summary>
        /// Severity property.
        /// </summary>
        /// <remarks>An indication of the urgency of the Event. Values are 1 (lowest) to 1000 (highest).</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity
        {
            // The 1 to 1000 range in the remarks applies to the Severity value stored at this
            // node. It does not apply to the identifier that this getter returns.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity.Value; }
        }

        /// <summary>
        /// ConditionClassId property.
        /// </summary>
        /// <remarks>The NodeId of the ConditionClassType ObjectType to which this ConditionInstance belongs.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId
        {
            // Every getter in this class follows the same pattern, forwarding to a Lazy field
            // whose name is this property name prefixed with Lazy. When adding an entry, keep both
            // names in step so that each getter reads its own field.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId.Value; }
        }

        /// <summary>
        /// ConditionClassName property.
        /// </summary>
        /// <remarks>The text description of the ConditionClassType.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName.Value; }
        }

        /// <summary>
        /// ConditionName property.
        /// </summary>
        /// <remarks>
        /// Identifies the Condition that this ConditionInstance represents. It is the BrowseName of its NodeId.
        /// ConditionNames are defined in the AlarmConditionType or other more specialized ConditionTypes.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName
        {
            // ConditionName is the BrowseName of the condition node. For this entry that node is
            // the CertificateExpired node under DefaultHttpsGroup.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName.Value; }
        }

        /// <summary>
        /// BranchId property.
        /// </summary>
        /// <remarks>Specifies whether the event data contains information about a Condition Branch.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId
        {
            // Reading BranchId tells whether the event data describes a condition branch. For a
            // condition with no branch, the value at this node is separate from the identifier
            // returned here.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId.Value; }
        }

        /// <summary>
        /// Retain property.
        /// </summary>
        /// <remarks>
        /// Whether the Condition should be retained in the Server's address space.
        /// The Server may delete a Condition from the address space when the Condition has
        /// transitioned to an inactive state and the retain property is false.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain
        {
            // Retain being false on an inactive condition allows the server to delete the
            // condition from the address space. After that, ids under this condition may refer to
            // nodes that no longer exist.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain.Value; }
        }

        /// <summary>
        /// EnabledState property.
        /// </summary>
        /// <remarks>The current state of the Condition.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState
        {
            // EnabledState is the state variable itself, and EnabledState_Id below is its Id
            // property. These are two different nodes, so pick the one that matches the value you
            // need.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState.Value; }
        }

        /// <summary>
        /// EnabledState.Id property.
        /// </summary>
        /// <remarks>Specifies whether the Condition is enabled or disabled.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id
        {
            // Use this Id property when a boolean enabled or disabled value is needed.
            // EnabledState above returns the state as its own node.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id.Value; }
        }

        /// <summary>
        /// Quality property.
        /// </summary>
        /// <remarks>The current quality of the Condition.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality.Value; }
        }

        /// <summary>
        /// Quality.SourceTimestamp property.
        /// </summary>
        /// <remarks>The date and time of the quality value.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp
        {
            // Each SourceTimestamp entry is a child of the property named before it. This one
            // belongs to Quality, so it must be read together with Quality to interpret it
            // correctly.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp.Value; }
        }

        /// <summary>
        /// LastSeverity property.
        /// </summary>
        /// <remarks>
        /// The Severity of the Condition for the current Condition branch.
        /// For a Condition with multiple retained branches, this allows the Severity from the
        /// current Condition branch to be read without reading all branches.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity
        {
            // LastSeverity gives the severity of the current branch without reading every retained
            // branch. This is cheaper than reading Severity across all branches.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity.Value; }
        }

        /// <summary>
        /// LastSeverity.SourceTimestamp property.
        /// </summary>
        /// <remarks>The date and time of the Severity value.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value; }
        }

        /// <summary>
        /// Comment property.
        /// </summary>
        /// <remarks>A comment associated with the current state of the Condition.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment.Value; }
        }

        /// <summary>
        /// Comment.SourceTimestamp property.
        /// </summary>
        /// <remarks>The date and time of the comment value.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp
        {
            // This timestamp belongs to Comment, not to the event as a whole. The event time is
            // held in the separate Time property.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp.Value; }
        }

        /// <summary>
        /// ClientUserId property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId.Value; }
        }

        /// <summary>
        /// AddComment.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments
        {
            // This entry and the other InputArguments entries identify the argument descriptions
            // of a method. They do not identify the method node itself.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments.Value; }
        }

        /// <summary>
        /// AckedState property.
        /// </summary>
        /// <remarks>Specifies whether the Condition has been acknowledged or not.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState.Value; }
        }

        /// <summary>
        /// AckedState.Id property.
        /// </summary>
        /// <remarks>Whether the Condition has been acknowledged or not.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id
        {
            // AckedState_Id holds the boolean acknowledged flag. The AckedState node above is the
            // state variable that owns it.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id.Value; }
        }

        /// <summary>
        /// ConfirmedState.Id property.
        /// </summary>
        /// <remarks>Whether the Condition has been confirmed or not.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id
        {
            // This class shows only the Id child of ConfirmedState, with no entry for the state
            // variable itself, unlike AckedState and ActiveState.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id.Value; }
        }

        /// <summary>
        /// Acknowledge.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments.Value; }
        }

        /// <summary>
        /// Confirm.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments.Value; }
        }

        /// <summary>
        /// ActiveState property.
        /// </summary>
        /// <remarks>Specifies whether the Condition is in an active state.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState
        {
            // ActiveState is the state variable, and ActiveState_Id below carries its boolean
            // value.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState.Value; }
        }

        /// <summary>
        /// ActiveState.Id property.
        /// </summary>
        /// <remarks>Whether the Condition is active or not.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id.Value; }
        }

        /// <summary>
        /// InputNode property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode.Value; }
        }

        /// <summary>
        /// SuppressedState.Id property.
        /// </summary>
        /// <remarks>Specifies whether the Condition is suppressed or not.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id.Value; }
        }

        /// <summary>
        /// OutOfServiceState.Id property.
        /// </summary>
        /// <remarks>Specifies whether the Condition is out of service or not.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id.Value; }
        }

        /// <summary>
        /// ShelvingState.CurrentState property.
        /// </summary>
        /// <remarks>The current state of the shelving state machine.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState
        {
            // CurrentState is a child of the ShelvingState state machine, and CurrentState_Id
            // beneath it identifies that state.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState.Value; }
        }

        /// <summary>
        /// ShelvingState.CurrentState.Id property.
        /// </summary>
        /// <remarks>The identifier of the current state of the shelving state machine.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
        }

        /// <summary>
        /// ShelvingState.LastTransition.Id property.
        /// </summary>
        /// <remarks>The last transition that the sub state machine went through.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
        }

        /// <summary>
        /// ShelvingState.UnshelveTime property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime
        {
            // The UnshelveTime property belongs to the shelving state machine, not directly to the
            // condition.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime.Value; }
        }

        /// <summary>
        /// ShelvingState.TimedShelve.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
        {
            // TimedShelve and TimedShelve2 are separate methods, each with its own InputArguments
            // node. Do not swap them for one another.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
        }

        /// <summary>
        /// ShelvingState.TimedShelve2.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
        }

        /// <summary>
        /// ShelvingState.Unshelve2.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
        }

        /// <summary>
        /// ShelvingState.OneShotShelve2.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
        }

        /// <summary>
        /// SuppressedOrShelved property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved
        {
            // SuppressedOrShelved is a single property that covers both suppression and shelving.
            // The individual states are reached through SuppressedState_Id and ShelvingState.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved.Value; }
        }

        /// <summary>
        /// SilenceState.Id property.
        /// </summary>
        /// <remarks>Specifies whether the Condition is silenced or not.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id.Value; }
        }

        /// <summary>
        /// LatchedState.Id property.
        /// </summary>
        /// <remarks>Specifies whether the Condition should stay in an active state after the Condition is inactive.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id.Value; }
        }

        /// <summary>
        /// Suppress2.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments.Value; }
        }

        /// <summary>
        /// Unsuppress2.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments.Value; }
        }

        /// <summary>
        /// RemoveFromService2.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments.Value; }
        }

        /// <summary>
        /// PlaceInService2.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments.Value; }
        }

        /// <summary>
        /// Reset2.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments.Value; }
        }

        /// <summary>
        /// GetGroupMemberships.OutputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments
        {
            // Unlike the other method entries, this one identifies OutputArguments, not
            // InputArguments.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
        }

        /// <summary>
        /// NormalState property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState.Value; }
        }

        /// <summary>
        /// ExpirationDate property.
        /// </summary>
        /// <remarks>The date on which the certificate expires or has expired.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate
        {
            // The ExpirationDate property appears only among the CertificateExpired entries. The
            // TrustListOutOfDate entries have no matching property.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate.Value; }
        }

        /// <summary>
        /// CertificateType property.
        /// </summary>
        /// <remarks>The type of certificate.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType.Value; }
        }

        /// <summary>
        /// Certificate property.
        /// </summary>
        /// <remarks>
        /// The certificate associated with the Condition instance represented as DER encoded ByteString.
        /// If the certificate cannot be provided then an empty ByteString is returned.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate
        {
            // A certificate that cannot be provided reads as an empty ByteString, not as a missing
            // value. Callers should test for zero length.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate.Value; }
        }

        /// <summary>
        /// EventId property.
        /// </summary>
        /// <remarks>A globally unique identifier for the specific Event instance.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId
        {
            // The TrustListOutOfDate entries start here. They mirror the CertificateExpired names,
            // but every getter reads its own Lazy field.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId.Value; }
        }

        /// <summary>
        /// EventType property.
        /// </summary>
        /// <remarks>The identifier for the EventType for this Event.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType.Value; }
        }

        /// <summary>
        /// SourceNode property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode.Value; }
        }

        /// <summary>
        /// SourceName property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName.Value; }
        }

        /// <summary>
        /// Time property.
        /// </summary>
        /// <remarks>The time the Event occurred as set by the Event originator.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time.Value; }
        }

        /// <summary>
        /// ReceiveTime property.
        /// </summary>
        /// <remarks>The time the Event Server received the Event from the underlying system or device.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime.Value; }
        }

        /// <summary>
        /// Message property.
        /// </summary>
        /// <remarks>A localized description of the Event.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message.Value; }
        }

        /// <summary>
        /// Severity property.
        /// </summary>
        /// <remarks>An indication of the urgency of the Event. Values are 1 (lowest) to 1000 (highest).</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity.Value; }
        }

        /// <summary>
        /// ConditionClassId property.
        /// </summary>
        /// <remarks>The NodeId of the ConditionClassType ObjectType to which this ConditionInstance belongs.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId.Value; }
        }

        /// <summary>
        /// ConditionClassName property.
        /// </summary>
        /// <remarks>The text description of the ConditionClassType.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName.Value; }
        }

        /// <summary>
        /// ConditionName property.
        /// </summary>
        /// <remarks>
        /// Identifies the Condition that this ConditionInstance represents. It is the BrowseName of its NodeId.
        /// ConditionNames are defined in the AlarmConditionType or other more specialized ConditionTypes.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName.Value; }
        }

        /// <summary>
        /// BranchId property.
        /// </summary>
        /// <remarks>Specifies whether the event data contains information about a Condition Branch.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId.Value; }
        }

        /// <summary>
        /// Retain property.
        /// </summary>
        /// <remarks>
        /// Whether the Condition should be retained in the Server's address space.
        /// The Server may delete a Condition from the address space when the Condition has
        /// transitioned to an inactive state and the retain property is false.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain
        {
            // Retain false on an inactive TrustListOutOfDate condition allows the server to remove
            // that condition. Once it is removed, this identifier refers to a node that is absent.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain.Value; }
        }

        /// <summary>
        /// EnabledState property.
        /// </summary>
        /// <remarks>The current state of the Condition.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState.Value; }
        }

        /// <summary>
        /// EnabledState.Id property.
        /// </summary>
        /// <remarks>Specifies whether the Condition is enabled or disabled.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id.Value; }
        }

        /// <summary>
        /// Quality property.
        /// </summary>
        /// <remarks>The current quality of the Condition.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality.Value; }
        }

        /// <summary>
        /// Quality.SourceTimestamp property.
        /// </summary>
        /// <remarks>The date and time of the quality value.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
        }

        /// <summary>
        /// LastSeverity property.
        /// </summary>
        /// <remarks>
        /// The Severity of the Condition for the current Condition branch.
        /// For a Condition with multiple retained branches, this allows the Severity from the
        /// current Condition branch to be read without reading all branches.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity
        {
            // This LastSeverity entry is the TrustListOutOfDate counterpart of the
            // CertificateExpired one. The two return different nodes.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity.Value; }
        }

        /// <summary>
        /// LastSeverity.SourceTimestamp property.
        /// </summary>
        /// <remarks>The date and time of the Severity value.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
        }

        /// <summary>
        /// Comment property.
        /// </summary>
        /// <remarks>A comment associated with the current state of the Condition.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment.Value; }
        }

        /// <summary>
        /// Comment.SourceTimestamp property.
        /// </summary>
        /// <remarks>The date and time of the comment value.</remarks>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
        }

        /// <summary>
        /// ClientUserId property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId
        {
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId.Value; }
        }

        /// <summary>
        /// AddComment.InputArguments property.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments
        {
            // The returned id is created once and then shared by every caller. Callers must not
            // rely on receiving a fresh instance.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }
        }
    }
}
