/*
 * Provides read-only static UANodeId properties for standard variable nodes. Each getter returns
 * the Value of a companion field whose name is the property name with a Lazy prefix. The getters
 * keep no state of their own, do no checks and catch nothing, so whatever the companion field
 * yields, including any exception raised while producing it, reaches the caller unchanged.
 * Properties sharing a name prefix sit together: the trust-list members under a certificate group,
 * the application placeholder members, the provisionable device arguments, then the network
 * interface, Ethernet, TSN and enum-value nodes. The class is partial and marked
 * ComVisible(false), so COM callers cannot see these members.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Lazily accessible IDs (NodeIds) of UA standard namespace variable nodes.
    /// </summary>
    /// <remarks>
    /// These IDs and the respective nodes are defined in the standard UA namespace.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static partial class UAVariableIds
    {
        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id
        {
            // This property opens the run that shares the long TrustListOutOfDate prefix. Each
            // property in the run returns the Value of a field spelled exactly like it plus a
            // leading Lazy, so renaming one member means renaming its partner too.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id
        {
            // ConfirmedState_Id has its own companion field, separate from AckedState_Id above, so
            // the two ids are obtained independently. Reading this one never touches the other's
            // field.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments
        {
            // Acknowledge_InputArguments is a different node from the acknowledged-state id above.
            // Callers after method arguments must use the InputArguments property, not the state
            // one.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments
        {
            // There is no try/catch here. An exception thrown while the companion field produces
            // its Value surfaces directly at this property read, at the caller's site.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState
        {
            // ActiveState and ActiveState_Id, just below, are distinct members with distinct
            // companion fields. This one returns the id tied to ActiveState itself, not to its Id
            // child.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id
        {
            // This property differs from the one above only by the _Id suffix, both in its own
            // name and in its companion field. That suffix is easy to drop when copying a getter,
            // and dropping it would silently return the other node's id.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_InputNode
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_InputNode
        {
            // InputNode is returned as-is from its companion field, like its neighbours. The
            // getter adds no lookup, conversion or namespace handling of its own.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_InputNode.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id
        {
            // SuppressedState appears here only in its _Id form. A caller needing a differently
            // suffixed SuppressedState node will not find it among the properties listed here.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id
        {
            // OutOfServiceState_Id follows the same pattern as the other state ids. It is
            // read-only because there is no setter, so code cannot replace the id through this
            // property.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState
        {
            // ShelvingState_CurrentState is the parent-level entry. The next property adds _Id and
            // resolves to a different companion field, so the two must not be swapped.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
        {
            // This is the _Id counterpart of ShelvingState_CurrentState. Its companion field name
            // carries the same extra _Id segment, which keeps the pair aligned.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
        {
            // Among the properties listed here, LastTransition is exposed only in its _Id form
            // under ShelvingState.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
        {
            // UnshelveTime has no _Id suffix and refers to the variable named in the property
            // itself. The getter returns its companion field's Value with no transformation.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
        {
            // TimedShelve_InputArguments and the next property, TimedShelve2_InputArguments, are
            // separate members. The numeral is part of the name, and choosing the wrong one
            // returns a different id.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
        {
            // This is the numbered TimedShelve2 variant. It is backed by its own
            // LazyProvisionableDeviceType_..._TimedShelve2_InputArguments field, separate from the
            // unnumbered one above.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
        {
            // Only the numbered Unshelve2 input arguments appear among these shelving members.
            // Code that looks for an unnumbered Unshelve counterpart here will not find one.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
        {
            // OneShotShelve2_InputArguments also exists only in numbered form among these
            // properties, matching Unshelve2 and TimedShelve2 above.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedOrShelved
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedOrShelved
        {
            // SuppressedOrShelved sits directly under the TrustListOutOfDate prefix, not under
            // ShelvingState. Despite the shared vocabulary, it is not part of the shelving group.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedOrShelved.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SilenceState_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SilenceState_Id
        {
            // SilenceState_Id and LatchedState_Id, next, are each backed by their own companion
            // field. Reading one has no effect on the other.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SilenceState_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LatchedState_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LatchedState_Id
        {
            // LatchedState_Id follows the plain getter form. The [NotNull] annotation above it is
            // a static-analysis hint only, and the getter itself never checks Value for null.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LatchedState_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2_InputArguments
        {
            // Suppress2_InputArguments and Unsuppress2_InputArguments, next, form a pair of
            // numbered method-argument ids. They differ only by the Un prefix, so they are easy to
            // confuse at call sites.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2_InputArguments
        {
            // This is the Unsuppress2 counterpart of the property above. Its companion field
            // repeats the same Un prefix after Lazy.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
        {
            // RemoveFromService2_InputArguments pairs with PlaceInService2_InputArguments, next.
            // Both are numbered, input-only argument ids.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2_InputArguments
        {
            // PlaceInService2 is the opposite-direction partner of RemoveFromService2 above, with
            // its own separate companion field.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Reset2_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Reset2_InputArguments
        {
            // Reset2_InputArguments is the last input-argument id in the TrustListOutOfDate run.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Reset2_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
        {
            // GetGroupMemberships_OutputArguments is the only OutputArguments property in the
            // TrustListOutOfDate run. Every other argument id there is an input.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_NormalState
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_NormalState
        {
            // NormalState appears without an _Id suffix, unlike most state entries in this run, so
            // it names the state variable directly.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_NormalState.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_TrustListId
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_TrustListId
        {
            // TrustListId ends in Id as one word, not as a separate _Id segment. It is a different
            // kind of name from the state _Id properties above, and no TrustList parent entry
            // accompanies it here.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_TrustListId.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastUpdateTime
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastUpdateTime
        {
            // LastUpdateTime and UpdateFrequency, next, close the TrustListOutOfDate run.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastUpdateTime.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_UpdateFrequency
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_UpdateFrequency
        {
            // UpdateFrequency is the final property carrying the TrustListOutOfDate prefix. What
            // follows drops the certificate-group segments.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_UpdateFrequency.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_ApplicationUri
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_ApplicationUri
        {
            // From here the prefix shortens to
            // ProvisionableDeviceType_ApplicationName_Placeholder, with no CertificateGroups
            // segment. These ids sit directly beside the placeholder rather than under a
            // trust-list member.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_ApplicationUri.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_ProductUri
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_ProductUri
        {
            // ProductUri follows ApplicationUri under the same placeholder prefix. Each is a
            // separate member with its own companion field.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_ProductUri.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_ApplicationType
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_ApplicationType
        {
            // ApplicationType is exposed like its neighbours, as a get-only static property that
            // returns its companion field's Value.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_ApplicationType.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_ServerCapabilities
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_ServerCapabilities
        {
            // ServerCapabilities resolves through
            // LazyProvisionableDeviceType_ApplicationName_Placeholder_ServerCapabilities. Renaming
            // one without the other breaks the build.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_ServerCapabilities.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_SupportedPrivateKeyFormats
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_SupportedPrivateKeyFormats
        {
            // SupportedPrivateKeyFormats has no argument or _Id suffix and names the variable
            // itself.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_SupportedPrivateKeyFormats.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_MaxTrustListSize
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_MaxTrustListSize
        {
            // MaxTrustListSize is returned as a UANodeId, the id of the variable, not the size
            // value. The value has to be read from the node separately.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_MaxTrustListSize.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_MulticastDnsEnabled
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_MulticastDnsEnabled
        {
            // MulticastDnsEnabled is likewise only a node id. The getter does not say whether the
            // feature is on.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_MulticastDnsEnabled.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate_InputArguments
        {
            // UpdateCertificate has both argument sides here: this InputArguments id and the
            // OutputArguments id next.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate_OutputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate_OutputArguments
        {
            // This is the OutputArguments half of UpdateCertificate. Swapping it with the input id
            // above would point a caller at the wrong argument list node.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate_OutputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_GetCertificates_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_GetCertificates_InputArguments
        {
            // GetCertificates also exposes both argument sides, input here and output next.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_GetCertificates_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_GetCertificates_OutputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_GetCertificates_OutputArguments
        {
            // These are the output arguments of GetCertificates, with their own companion field
            // separate from the input one.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_GetCertificates_OutputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest_InputArguments
        {
            // CreateSigningRequest_InputArguments pairs with the OutputArguments property that
            // follows.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest_OutputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest_OutputArguments
        {
            // This is the output side of CreateSigningRequest. Its companion field name differs
            // from the input's only in Output versus Input.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest_OutputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList_OutputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList_OutputArguments
        {
            // GetRejectedList appears here only with OutputArguments. No input-argument property
            // for it is listed among these members.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList_OutputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_StartTime
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_StartTime
        {
            // StartTime begins a run of six TransactionDiagnostics entries under the placeholder.
            // Each is a separate id.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_StartTime.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_EndTime
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_EndTime
        {
            // EndTime pairs with StartTime above. Both are plain node ids, so the getters compute
            // no time values.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_EndTime.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_Result
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_Result
        {
            // TransactionDiagnostics_Result is an id only. Reading it does not evaluate any
            // transaction.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_Result.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_AffectedTrustLists
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_AffectedTrustLists
        {
            // AffectedTrustLists and AffectedCertificateGroups, next, are separate ids whose names
            // differ only in the final word.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_AffectedTrustLists.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_AffectedCertificateGroups
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_AffectedCertificateGroups
        {
            // AffectedCertificateGroups is the certificate-group counterpart of AffectedTrustLists
            // above.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_AffectedCertificateGroups.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_Errors
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_Errors
        {
            // Errors is the last TransactionDiagnostics entry.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_TransactionDiagnostics_Errors.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDeviceType_ApplicationName_Placeholder_Enabled
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_Enabled
        {
            // Enabled is the final property with the
            // ProvisionableDeviceType_ApplicationName_Placeholder prefix.
            get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_Enabled.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDevice_IsSingleton
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDevice_IsSingleton
        {
            // The prefix here is ProvisionableDevice, without Type. These are different names from
            // the ProvisionableDeviceType members above, and mixing them up returns a different
            // id.
            get { return LazyProvisionableDevice_IsSingleton.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDevice_RequestTickets_OutputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDevice_RequestTickets_OutputArguments
        {
            // RequestTickets is listed with OutputArguments only.
            get { return LazyProvisionableDevice_RequestTickets_OutputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ProvisionableDevice_SetRegistrarEndpoints_InputArguments
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ProvisionableDevice_SetRegistrarEndpoints_InputArguments
        {
            // SetRegistrarEndpoints is listed with InputArguments only. It is the last
            // ProvisionableDevice entry.
            get { return LazyProvisionableDevice_SetRegistrarEndpoints_InputArguments.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIetfBaseNetworkInterfaceType_AdminStatus
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIetfBaseNetworkInterfaceType_AdminStatus
        {
            // This name starts with a doubled I (IIetf). IetfBaseNetworkInterfaceType_AdminStatus,
            // at the end of the class, is a different property with its own companion field, and
            // the two are easy to mistake for each other.
            get { return LazyIIetfBaseNetworkInterfaceType_AdminStatus.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIetfBaseNetworkInterfaceType_OperStatus
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIetfBaseNetworkInterfaceType_OperStatus
        {
            // OperStatus sits beside AdminStatus under the same IIetf prefix. Each resolves
            // through its own companion field.
            get { return LazyIIetfBaseNetworkInterfaceType_OperStatus.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIetfBaseNetworkInterfaceType_PhysAddress
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIetfBaseNetworkInterfaceType_PhysAddress
        {
            // PhysAddress is returned as a node id, not as an address value.
            get { return LazyIIetfBaseNetworkInterfaceType_PhysAddress.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIetfBaseNetworkInterfaceType_Speed
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIetfBaseNetworkInterfaceType_Speed
        {
            // IIetfBaseNetworkInterfaceType_Speed and the _EngineeringUnits property next are
            // distinct. The units id is not derived from the speed id.
            get { return LazyIIetfBaseNetworkInterfaceType_Speed.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIetfBaseNetworkInterfaceType_Speed_EngineeringUnits
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIetfBaseNetworkInterfaceType_Speed_EngineeringUnits
        {
            // The EngineeringUnits entry for the IIetf speed has its own companion field, separate
            // from the IIeee one further down.
            get { return LazyIIetfBaseNetworkInterfaceType_Speed_EngineeringUnits.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseEthernetPortType_Speed
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseEthernetPortType_Speed
        {
            // IIeeeBaseEthernetPortType_Speed shares the trailing Speed with the IIetf property
            // above but is a separate member, so callers must choose the prefix that matches their
            // node.
            get { return LazyIIeeeBaseEthernetPortType_Speed.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseEthernetPortType_Speed_EngineeringUnits
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseEthernetPortType_Speed_EngineeringUnits
        {
            // These engineering units belong to the IIeee port speed, not the IIetf interface
            // speed.
            get { return LazyIIeeeBaseEthernetPortType_Speed_EngineeringUnits.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseEthernetPortType_Duplex
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseEthernetPortType_Duplex
        {
            // Duplex here is a variable id. Duplex_EnumValues, further down, is a separate
            // property for the enum values.
            get { return LazyIIeeeBaseEthernetPortType_Duplex.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseEthernetPortType_MaxFrameLength
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseEthernetPortType_MaxFrameLength
        {
            // MaxFrameLength under IIeeeBaseEthernetPortType differs in wording from MaxFrameSize
            // under the TSN traffic specification and is a separate id.
            get { return LazyIIeeeBaseEthernetPortType_MaxFrameLength.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeAutoNegotiationStatusType_NegotiationStatus
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeAutoNegotiationStatusType_NegotiationStatus
        {
            // NegotiationStatus here and NegotiationStatus_EnumValues, further down, are different
            // members.
            get { return LazyIIeeeAutoNegotiationStatusType_NegotiationStatus.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IBaseEthernetCapabilitiesType_VlanTagCapable
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IBaseEthernetCapabilitiesType_VlanTagCapable
        {
            // VlanTagCapable is the only IBaseEthernetCapabilitiesType entry here.
            get { return LazyIBaseEthernetCapabilitiesType_VlanTagCapable.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IVlanIdType_VlanId
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IVlanIdType_VlanId
        {
            // IVlanIdType_VlanId and IIeeeTsnVlanTagType_VlanId, further down, end in the same
            // word but use different prefixes and companion fields.
            get { return LazyIVlanIdType_VlanId.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ISrClassType_Id
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ISrClassType_Id
        {
            // ISrClassType_Id names an Id variable directly. IIeeeBaseTsnStreamType_SrClassId is a
            // separate property.
            get { return LazyISrClassType_Id.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ISrClassType_Priority
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ISrClassType_Priority
        {
            // Priority and Vid, next, complete the three ISrClassType entries.
            get { return LazyISrClassType_Priority.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: ISrClassType_Vid
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ISrClassType_Vid
        {
            // ISrClassType_Vid is independent of IVlanIdType_VlanId above, even though both relate
            // by name to VLAN ids.
            get { return LazyISrClassType_Vid.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnStreamType_StreamId
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnStreamType_StreamId
        {
            // StreamId opens the IIeeeBaseTsnStreamType run of five entries.
            get { return LazyIIeeeBaseTsnStreamType_StreamId.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnStreamType_StreamName
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnStreamType_StreamName
        {
            // StreamName is a separate id from StreamId above, with its own companion field.
            get { return LazyIIeeeBaseTsnStreamType_StreamName.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnStreamType_State
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnStreamType_State
        {
            // IIeeeBaseTsnStreamType_State pairs with TsnStreamState_EnumValues, further down,
            // only by naming. The getters do not link them.
            get { return LazyIIeeeBaseTsnStreamType_State.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnStreamType_AccumulatedLatency
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnStreamType_AccumulatedLatency
        {
            // AccumulatedLatency is returned as a node id, so no latency is computed here.
            get { return LazyIIeeeBaseTsnStreamType_AccumulatedLatency.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnStreamType_SrClassId
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnStreamType_SrClassId
        {
            // SrClassId closes the stream run. It is distinct from ISrClassType_Id above.
            get { return LazyIIeeeBaseTsnStreamType_SrClassId.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnTrafficSpecificationType_MaxIntervalFrames
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnTrafficSpecificationType_MaxIntervalFrames
        {
            // MaxIntervalFrames starts the three IIeeeBaseTsnTrafficSpecificationType entries.
            get { return LazyIIeeeBaseTsnTrafficSpecificationType_MaxIntervalFrames.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnTrafficSpecificationType_MaxFrameSize
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnTrafficSpecificationType_MaxFrameSize
        {
            // MaxFrameSize belongs to the traffic specification and is not the Ethernet port's
            // MaxFrameLength.
            get { return LazyIIeeeBaseTsnTrafficSpecificationType_MaxFrameSize.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnTrafficSpecificationType_Interval
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnTrafficSpecificationType_Interval
        {
            // Interval is the last traffic-specification entry.
            get { return LazyIIeeeBaseTsnTrafficSpecificationType_Interval.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnStatusStreamType_TalkerStatus
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnStatusStreamType_TalkerStatus
        {
            // TalkerStatus and ListenerStatus, next, are separate status ids under
            // IIeeeBaseTsnStatusStreamType.
            get { return LazyIIeeeBaseTsnStatusStreamType_TalkerStatus.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnStatusStreamType_ListenerStatus
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnStatusStreamType_ListenerStatus
        {
            // ListenerStatus is the listener counterpart of TalkerStatus above.
            get { return LazyIIeeeBaseTsnStatusStreamType_ListenerStatus.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnStatusStreamType_FailureCode
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnStatusStreamType_FailureCode
        {
            // FailureCode here is a variable id, and TsnFailureCode_EnumValues, further down, is
            // separate.
            get { return LazyIIeeeBaseTsnStatusStreamType_FailureCode.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeBaseTsnStatusStreamType_FailureSystemIdentifier
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeBaseTsnStatusStreamType_FailureSystemIdentifier
        {
            // FailureSystemIdentifier ends the status-stream entries.
            get { return LazyIIeeeBaseTsnStatusStreamType_FailureSystemIdentifier.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeTsnInterfaceConfigurationType_MacAddress
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeTsnInterfaceConfigurationType_MacAddress
        {
            // MacAddress and InterfaceName, next, are the two IIeeeTsnInterfaceConfigurationType
            // entries.
            get { return LazyIIeeeTsnInterfaceConfigurationType_MacAddress.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeTsnInterfaceConfigurationType_InterfaceName
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeTsnInterfaceConfigurationType_InterfaceName
        {
            // InterfaceName is returned as the node id, not as the name text.
            get { return LazyIIeeeTsnInterfaceConfigurationType_InterfaceName.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeTsnInterfaceConfigurationTalkerType_TimeAwareOffset
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeTsnInterfaceConfigurationTalkerType_TimeAwareOffset
        {
            // TimeAwareOffset is under the Talker type and ReceiveOffset, next, under the Listener
            // type. Their prefixes differ as well as their final names.
            get { return LazyIIeeeTsnInterfaceConfigurationTalkerType_TimeAwareOffset.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeTsnInterfaceConfigurationListenerType_ReceiveOffset
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeTsnInterfaceConfigurationListenerType_ReceiveOffset
        {
            // ReceiveOffset is the only Listener-configuration entry.
            get { return LazyIIeeeTsnInterfaceConfigurationListenerType_ReceiveOffset.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeTsnMacAddressType_DestinationAddress
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeTsnMacAddressType_DestinationAddress
        {
            // DestinationAddress and SourceAddress, next, share the IIeeeTsnMacAddressType prefix.
            get { return LazyIIeeeTsnMacAddressType_DestinationAddress.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeTsnMacAddressType_SourceAddress
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeTsnMacAddressType_SourceAddress
        {
            // SourceAddress is the source counterpart of DestinationAddress above.
            get { return LazyIIeeeTsnMacAddressType_SourceAddress.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeTsnVlanTagType_VlanId
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeTsnVlanTagType_VlanId
        {
            // This VlanId is under IIeeeTsnVlanTagType, which is separate from the
            // IVlanIdType_VlanId entry above.
            get { return LazyIIeeeTsnVlanTagType_VlanId.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IIeeeTsnVlanTagType_PriorityCodePoint
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IIeeeTsnVlanTagType_PriorityCodePoint
        {
            // PriorityCodePoint sits beside VlanId under the VLAN tag prefix.
            get { return LazyIIeeeTsnVlanTagType_PriorityCodePoint.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IPriorityMappingEntryType_MappingUri
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IPriorityMappingEntryType_MappingUri
        {
            // MappingUri starts the four IPriorityMappingEntryType entries.
            get { return LazyIPriorityMappingEntryType_MappingUri.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IPriorityMappingEntryType_PriorityLabel
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IPriorityMappingEntryType_PriorityLabel
        {
            // PriorityLabel is a separate id from MappingUri above.
            get { return LazyIPriorityMappingEntryType_PriorityLabel.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IPriorityMappingEntryType_PriorityValue_PCP
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IPriorityMappingEntryType_PriorityValue_PCP
        {
            // PriorityValue_PCP and PriorityValue_DSCP, next, differ only in the final segment.
            // Each has its own companion field.
            get { return LazyIPriorityMappingEntryType_PriorityValue_PCP.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IPriorityMappingEntryType_PriorityValue_DSCP
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IPriorityMappingEntryType_PriorityValue_DSCP
        {
            // PriorityValue_DSCP is the DSCP counterpart of the PCP entry above.
            get { return LazyIPriorityMappingEntryType_PriorityValue_DSCP.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: Duplex_EnumValues
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId Duplex_EnumValues
        {
            // Duplex_EnumValues opens a run of EnumValues ids. These are distinct from the Duplex
            // variable id above.
            get { return LazyDuplex_EnumValues.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: InterfaceAdminStatus_EnumValues
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId InterfaceAdminStatus_EnumValues
        {
            // InterfaceAdminStatus_EnumValues follows the same EnumValues naming as its
            // neighbours.
            get { return LazyInterfaceAdminStatus_EnumValues.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: InterfaceOperStatus_EnumValues
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId InterfaceOperStatus_EnumValues
        {
            // InterfaceOperStatus_EnumValues pairs by name with InterfaceAdminStatus_EnumValues
            // above.
            get { return LazyInterfaceOperStatus_EnumValues.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: NegotiationStatus_EnumValues
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId NegotiationStatus_EnumValues
        {
            // NegotiationStatus_EnumValues is separate from
            // IIeeeAutoNegotiationStatusType_NegotiationStatus above.
            get { return LazyNegotiationStatus_EnumValues.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: TsnFailureCode_EnumValues
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId TsnFailureCode_EnumValues
        {
            // TsnFailureCode_EnumValues is independent of the FailureCode variable id.
            get { return LazyTsnFailureCode_EnumValues.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: TsnStreamState_EnumValues
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId TsnStreamState_EnumValues
        {
            // TsnStreamState_EnumValues is returned through its own companion field, like the
            // others.
            get { return LazyTsnStreamState_EnumValues.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: TsnTalkerStatus_EnumValues
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId TsnTalkerStatus_EnumValues
        {
            // TsnTalkerStatus_EnumValues and TsnListenerStatus_EnumValues, next, form a pair.
            get { return LazyTsnTalkerStatus_EnumValues.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: TsnListenerStatus_EnumValues
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId TsnListenerStatus_EnumValues
        {
            // TsnListenerStatus_EnumValues is the last EnumValues entry.
            get { return LazyTsnListenerStatus_EnumValues.Value; }
        }

        /// <summary>
        /// VariableId associated with the SimpleNode: IetfBaseNetworkInterfaceType_AdminStatus
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId IetfBaseNetworkInterfaceType_AdminStatus
        {
            // This name begins with a single I (Ietf), unlike
            // IIetfBaseNetworkInterfaceType_AdminStatus above. It reads
            // LazyIetfBaseNetworkInterfaceType_AdminStatus, a different field, so the two
            // properties can resolve to different ids.
            get { return LazyIetfBaseNetworkInterfaceType_AdminStatus.Value; }
        }
    }
}
