using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

// Standard object references pre-defined in the OPC UA specification.

/// <summary>
/// OPC UA standard object references as specified in the OPC UA specification.
/// </summary>
public static partial class UAObjectIds
{
    /// <summary>
    /// The condition that indicates that the trust list of a certificate group is out of date.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate
    {
        // Every getter here adds no work or checks of its own and hands back whatever its backing
        // member's Value yields. [NotNull] promises callers a non-null result, so they need not
        // test for null.
        get { return LazyCertificateGroupType_TrustListOutOfDate.Value; }
    }

    /// <summary>
    /// The default certificate group for application certificates.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup
    {
        // This is the component declared inside CertificateGroupFolderType. Any concrete folder of
        // that type has its own node for this group, so this identifier alone does not address a
        // live group.
        get { return LazyCertificateGroupFolderType_DefaultApplicationGroup.Value; }
    }

    /// <summary>
    /// The trust list associated with the default certificate group for application certificates.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList
    {
        get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList.Value; }
    }

    /// <summary>
    /// The default certificate group for HTTPS endpoint certificates.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup.Value; }
    }

    /// <summary>
    /// The trust list associated with the default certificate group for HTTPS endpoint certificates.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList
    {
        get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList.Value; }
    }

    /// <summary>
    /// The default certificate group for UserToken certificates.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup.Value; }
    }

    /// <summary>
    /// The trust list associated with the default certificate group for UserToken certificates.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList
    {
        get { return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList.Value; }
    }

    /// <summary>
    /// An optional additional certificate group.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder
    {
        // This names the placeholder in the folder type's declaration. Concrete additional groups
        // get names and identifiers chosen by the server, so find them by browsing the instance
        // folder, not by this value.
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder.Value; }
    }

    /// <summary>
    /// The trust list associated with the additional certificate group.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList
    {
        // This hangs under the placeholder declaration, so it has the same limit: it identifies
        // the declared trust list, not the trust list of any particular additional group.
        get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList.Value; }
    }

    /// <summary>
    /// The container for any certificate groups.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups
    {
        // This is the declaration of the folder inside ServerConfigurationType, not the server's
        // live folder. Reading it on a server returns the type's declaration; use
        // ServerConfiguration_CertificateGroups to reach the groups actually configured.
        get { return LazyServerConfigurationType_CertificateGroups.Value; }
    }

    /// <summary>
    /// The default certificate group for application certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup
    {
        // Its summary matches CertificateGroupFolderType_DefaultApplicationGroup and
        // ServerConfiguration_CertificateGroups_DefaultApplicationGroup, but each getter reads its
        // own backing member. Choose by the node being browsed from, not by the summary text.
        get { return LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup.Value; }
    }

    /// <summary>
    /// The trust list associated with the default certificate group for application certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustList.Value; }
    }

    /// <summary>
    /// The trust list associated with the default certificate group for HTTPS endpoint certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList.Value; }
    }

    /// <summary>
    /// The trust list associated with the default certificate group for UserToken certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList
    {
        get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList.Value; }
    }

    /// <summary>
    /// The point where diagnostics information is provided.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_TransactionDiagnostics
    {
        get { return LazyServerConfigurationType_TransactionDiagnostics.Value; }
    }

    /// <summary>
    /// The object that has the ServerConfigurationType.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration
    {
        // This is the server's own configuration object, the node a client browses on a running
        // server. The ServerConfigurationType_ members name declarations inside the type
        // definition, which are different nodes with different identifiers.
        get { return LazyServerConfiguration.Value; }
    }

    /// <summary>
    /// The required folder that contains all certificate groups.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups
    {
        // Per its summary this folder is required, so unlike the _Placeholder members it names a
        // node a client can expect to find and read directly on the server.
        get { return LazyServerConfiguration_CertificateGroups.Value; }
    }

    /// <summary>
    /// The certificate group folder for application certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup
    {
        // This is the instance-side group under the server's configuration object, the one whose
        // trust list a client reads or updates at runtime. The two type-side members with the same
        // summary are declarations.
        get { return LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup.Value; }
    }

    /// <summary>
    /// The trust list associated with the default certificate group for application certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList.Value; }
    }

    /// <summary>
    /// The certificate group folder for HTTPS endpoint certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup.Value; }
    }

    /// <summary>
    /// The trust list associated with the default certificate group for HTTPS endpoint certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList.Value; }
    }

    /// <summary>
    /// The certificate group folder for UserToken certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup.Value; }
    }

    /// <summary>
    /// The trust list associated with the default certificate group for UserToken certificates.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList
    {
        get { return LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList.Value; }
    }

    /// <summary>
    /// A placeholder for key credential services.
    /// </summary>
    [NotNull]
    public static UANodeId KeyCredentialConfigurationFolderType_ServiceName_Placeholder
    {
        // This is a placeholder declaration. Each configured key credential service appears under
        // KeyCredentialConfiguration with a name of the server's choosing, so locate services by
        // browsing that folder.
        get { return LazyKeyCredentialConfigurationFolderType_ServiceName_Placeholder.Value; }
    }

    /// <summary>
    /// The folder where key credential services are defined.
    /// </summary>
    [NotNull]
    public static UANodeId KeyCredentialConfiguration
    {
        // This is the folder on the server where concrete key credential services live. Browse its
        // children to enumerate them, because their identifiers are not fixed in advance.
        get { return LazyKeyCredentialConfiguration.Value; }
    }

    /// <summary>
    /// A placeholder for authorization services.
    /// </summary>
    [NotNull]
    public static UANodeId AuthorizationServicesConfigurationFolderType_ServiceName_Placeholder
    {
        // Like the key credential placeholder, this names only the declaration. Actual
        // authorization services are reached by browsing AuthorizationServices.
        get { return LazyAuthorizationServicesConfigurationFolderType_ServiceName_Placeholder.Value; }
    }

    /// <summary>
    /// The folder where authorization services are defined.
    /// </summary>
    [NotNull]
    public static UANodeId AuthorizationServices
    {
        // This is the concrete folder to browse for configured authorization services. Its
        // children are what the placeholder above declares.
        get { return LazyAuthorizationServices.Value; }
    }

    /// <summary>
    /// A type that represents Interpolative.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Interpolative
    {
        // The AggregateFunction_ identifiers are what a processed history read names to pick a
        // calculation. A server lists the aggregates it supports under its server capabilities, so
        // any one of these may be rejected.
        get { return LazyAggregateFunction_Interpolative.Value; }
    }

    /// <summary>
    /// A type that represents Average.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Average
    {
        get { return LazyAggregateFunction_Average.Value; }
    }

    /// <summary>
    /// A type that represents TimeAverage.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_TimeAverage
    {
        get { return LazyAggregateFunction_TimeAverage.Value; }
    }

    /// <summary>
    /// A type that represents TimeAverage2.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_TimeAverage2
    {
        // This getter reads its own backing member, separate from TimeAverage's. Passing one where
        // the other was meant selects a different aggregate definition.
        get { return LazyAggregateFunction_TimeAverage2.Value; }
    }

    /// <summary>
    /// A type that represents Total.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Total
    {
        get { return LazyAggregateFunction_Total.Value; }
    }

    /// <summary>
    /// A type that represents Total2.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Total2
    {
        // This is separate from AggregateFunction_Total and has its own backing member, so the two
        // are not interchangeable in a history read.
        get { return LazyAggregateFunction_Total2.Value; }
    }

    /// <summary>
    /// A type that represents Minimum.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Minimum
    {
        get { return LazyAggregateFunction_Minimum.Value; }
    }

    /// <summary>
    /// A type that represents Maximum.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Maximum
    {
        get { return LazyAggregateFunction_Maximum.Value; }
    }

    /// <summary>
    /// A type that represents MinimumActualTime.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_MinimumActualTime
    {
        get { return LazyAggregateFunction_MinimumActualTime.Value; }
    }

    /// <summary>
    /// A type that represents MaximumActualTime.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_MaximumActualTime
    {
        get { return LazyAggregateFunction_MaximumActualTime.Value; }
    }

    /// <summary>
    /// A type that represents Range.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Range
    {
        get { return LazyAggregateFunction_Range.Value; }
    }

    /// <summary>
    /// A type that represents Minimum2.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Minimum2
    {
        // This has its own backing member apart from AggregateFunction_Minimum. The same holds for
        // each other name ending in 2, which is not an alias of its unnumbered counterpart.
        get { return LazyAggregateFunction_Minimum2.Value; }
    }

    /// <summary>
    /// A type that represents Maximum2.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Maximum2
    {
        get { return LazyAggregateFunction_Maximum2.Value; }
    }

    /// <summary>
    /// A type that represents MinimumActualTime2.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_MinimumActualTime2
    {
        get { return LazyAggregateFunction_MinimumActualTime2.Value; }
    }

    /// <summary>
    /// A type that represents MaximumActualTime2.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_MaximumActualTime2
    {
        get { return LazyAggregateFunction_MaximumActualTime2.Value; }
    }

    /// <summary>
    /// A type that represents Range2.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Range2
    {
        get { return LazyAggregateFunction_Range2.Value; }
    }

    /// <summary>
    /// A type that represents AnnotationCount.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_AnnotationCount
    {
        get { return LazyAggregateFunction_AnnotationCount.Value; }
    }

    /// <summary>
    /// A type that represents Count.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Count
    {
        get { return LazyAggregateFunction_Count.Value; }
    }

    /// <summary>
    /// A type that represents DurationInStateZero
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_DurationInStateZero
    {
        get { return LazyAggregateFunction_DurationInStateZero.Value; }
    }

    /// <summary>
    /// A type that represents DurationInStateNonZero.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_DurationInStateNonZero
    {
        get { return LazyAggregateFunction_DurationInStateNonZero.Value; }
    }

    /// <summary>
    /// A type that represents NumberOfTransitions.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_NumberOfTransitions
    {
        get { return LazyAggregateFunction_NumberOfTransitions.Value; }
    }

    /// <summary>
    /// A type that represents Start.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Start
    {
        get { return LazyAggregateFunction_Start.Value; }
    }

    /// <summary>
    /// A type that represents End.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_End
    {
        get { return LazyAggregateFunction_End.Value; }
    }

    /// <summary>
    /// A type that represents Delta.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_Delta
    {
        get { return LazyAggregateFunction_Delta.Value; }
    }

    /// <summary>
    /// A type that represents StartBound.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_StartBound
    {
        get { return LazyAggregateFunction_StartBound.Value; }
    }

    /// <summary>
    /// A type that represents EndBound.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_EndBound
    {
        get { return LazyAggregateFunction_EndBound.Value; }
    }

    /// <summary>
    /// A type that represents DeltaBounds.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_DeltaBounds
    {
        get { return LazyAggregateFunction_DeltaBounds.Value; }
    }

    /// <summary>
    /// A type that represents DurationGood.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_DurationGood
    {
        get { return LazyAggregateFunction_DurationGood.Value; }
    }

    /// <summary>
    /// A type that represents DurationBad.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_DurationBad
    {
        get { return LazyAggregateFunction_DurationBad.Value; }
    }

    /// <summary>
    /// A type that represents PercentGood.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_PercentGood
    {
        get { return LazyAggregateFunction_PercentGood.Value; }
    }

    /// <summary>
    /// A type that represents PercentBad.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_PercentBad
    {
        get { return LazyAggregateFunction_PercentBad.Value; }
    }

    /// <summary>
    /// A type that represents WorstQuality.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_WorstQuality
    {
        get { return LazyAggregateFunction_WorstQuality.Value; }
    }

    /// <summary>
    /// A type that represents WorstQuality2.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_WorstQuality2
    {
        // This is separate from AggregateFunction_WorstQuality and reads its own backing member.
        get { return LazyAggregateFunction_WorstQuality2.Value; }
    }

    /// <summary>
    /// A type that represents Sample Standard Deviation.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_StandardDeviationSample
    {
        // This is the square root of the sample variance. For 2, 4, 6 it is √4 = 2.
        get { return LazyAggregateFunction_StandardDeviationSample.Value; }
    }

    /// <summary>
    /// A type that represents Population Standard Deviation.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_StandardDeviationPopulation
    {
        // This is the square root of the population variance. For 2, 4, 6 it is √2.67 ≈ 1.63.
        get { return LazyAggregateFunction_StandardDeviationPopulation.Value; }
    }

    /// <summary>
    /// A type that represents Sample Variance.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_VarianceSample
    {
        // The sample form divides by the count minus one. For values 2, 4, 6 the mean is 4 and the
        // squared deviations sum to 8, giving a sample variance of 8 / 2 = 4.
        get { return LazyAggregateFunction_VarianceSample.Value; }
    }

    /// <summary>
    /// A type that represents Population Variance.
    /// </summary>
    [NotNull]
    public static UANodeId AggregateFunction_VariancePopulation
    {
        // The population form divides by the full count. The same values 2, 4, 6 give a population
        // variance of 8 / 3 ≈ 2.67.
        get { return LazyAggregateFunction_VariancePopulation.Value; }
    }

    /// <summary>
    /// The container for the pre-defined SecurityGroups.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubKeyServiceType_SecurityGroups
    {
        // This is the folder declared in the key service type. On a server, the configured groups
        // are reached through PublishSubscribe_SecurityGroups, which is a separate identifier.
        get { return LazyPubSubKeyServiceType_SecurityGroups.Value; }
    }

    /// <summary>
    /// The container for the pre-defined PushTargets.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubKeyServiceType_KeyPushTargets
    {
        get { return LazyPubSubKeyServiceType_KeyPushTargets.Value; }
    }

    /// <summary>
    /// The default SecurityGroup folder name.
    /// </summary>
    [NotNull]
    public static UANodeId SecurityGroupFolderType_SecurityGroupFolderName_Placeholder
    {
        // This is a placeholder declaration. Real subfolders carry server-chosen names and must be
        // found by browsing.
        get { return LazySecurityGroupFolderType_SecurityGroupFolderName_Placeholder.Value; }
    }

    /// <summary>
    /// The default name for a SecurityGroup.
    /// </summary>
    [NotNull]
    public static UANodeId SecurityGroupFolderType_SecurityGroupName_Placeholder
    {
        // This is a placeholder declaration as well. Concrete security groups are discovered by
        // browsing, not addressed by this identifier.
        get { return LazySecurityGroupFolderType_SecurityGroupName_Placeholder.Value; }
    }

    /// <summary>
    /// The default name for a SecurityGroup encrypting keys for one or more PushTargets.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubKeyPushTargetType_SecurityGroupName_Placeholder
    {
        // This placeholder sits under the push target type and is a separate identifier from
        // SecurityGroupFolderType_SecurityGroupName_Placeholder, despite the similar name.
        get { return LazyPubSubKeyPushTargetType_SecurityGroupName_Placeholder.Value; }
    }

    /// <summary>
    /// The default PushTarget folder name.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder
    {
        get { return LazyPubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder.Value; }
    }

    /// <summary>
    /// The default for a PushTarget.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder
    {
        get { return LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder.Value; }
    }

    /// <summary>
    /// The default name for a PubSubConnection.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_ConnectionName_Placeholder
    {
        // Each concrete connection has its own node under PublishSubscribe. This identifier and
        // the _Address, _Status and _Diagnostics members below it belong to the declaration only.
        get { return LazyPublishSubscribeType_ConnectionName_Placeholder.Value; }
    }

    /// <summary>
    /// The ExtensionField for the introspection of descriptive information about an address a PubSubConnection is bound to.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Address
    {
        // This is declared beneath the connection placeholder, so it does not reach the address of
        // any running connection. Browse the concrete connection for that.
        get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Address.Value; }
    }

    /// <summary>
    /// The ExtensionField for the introspection of status information of a PubSubConnection.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Status
    {
        get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Status.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of a PubSubConnection.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters
    {
        // This is part of the placeholder declaration, unlike
        // PubSubConnectionType_Diagnostics_Counters, which is declared on the connection type
        // itself.
        get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of a PubSubConnection.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues
    {
        get { return LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The ExtensionField containing references to PublishedDataSets.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_PublishedDataSets
    {
        get { return LazyPublishSubscribeType_PublishedDataSets.Value; }
    }

    /// <summary>
    /// The ExtensionField containing references to SubscribedDataSets.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_SubscribedDataSets
    {
        get { return LazyPublishSubscribeType_SubscribedDataSets.Value; }
    }

    /// <summary>
    /// The implicit collection of all configured PubSub entities.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_PubSubConfiguration
    {
        // Its summary matches PublishSubscribe_PubSubConfiguration, but this is the type-side
        // declaration and reads a different backing member.
        get { return LazyPublishSubscribeType_PubSubConfiguration.Value; }
    }

    /// <summary>
    /// The ExtensionField for the introspection of operational status information of the PublishSubscribeType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_Status
    {
        get { return LazyPublishSubscribeType_Status.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters and live values of the PublishSubscribeType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_Diagnostics
    {
        get { return LazyPublishSubscribeType_Diagnostics.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of the PublishSubscribeType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_Diagnostics_Counters
    {
        get { return LazyPublishSubscribeType_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of the PublishSubscribeType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_Diagnostics_LiveValues
    {
        get { return LazyPublishSubscribeType_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The ExtensionField for introspection of transport level and security level capabilities.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_PubSubCapablities
    {
        get { return LazyPublishSubscribeType_PubSubCapablities.Value; }
    }

    /// <summary>
    /// The ExtensionField for introduction of abstract DataSetClasses.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribeType_DataSetClasses
    {
        get { return LazyPublishSubscribeType_DataSetClasses.Value; }
    }

    /// <summary>
    /// Indicates the PublishSubscribe.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe
    {
        // This is the server's publish/subscribe object. The PublishSubscribe_ members below are
        // its instance-side components, each distinct from the PublishSubscribeType_ member of the
        // same suffix.
        get { return LazyPublishSubscribe.Value; }
    }

    /// <summary>
    /// The ExtensionField of the PublishSubscribe that contains the configured SecurityGroups.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_SecurityGroups
    {
        // This is the instance-side counterpart of PubSubKeyServiceType_SecurityGroups. Use this
        // one to enumerate the security groups a server actually has.
        get { return LazyPublishSubscribe_SecurityGroups.Value; }
    }

    /// <summary>
    /// The ExtensionField of the PublishSubscribe that contains references to configured PubSubKeyPushTargetFolderType objects.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_KeyPushTargets
    {
        get { return LazyPublishSubscribe_KeyPushTargets.Value; }
    }

    /// <summary>
    /// The ExtensionField that contains references to PublishedDataSets.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_PublishedDataSets
    {
        get { return LazyPublishSubscribe_PublishedDataSets.Value; }
    }

    /// <summary>
    /// The ExtensionField that contains references to SubscribedDataSets.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_SubscribedDataSets
    {
        get { return LazyPublishSubscribe_SubscribedDataSets.Value; }
    }

    /// <summary>
    /// The implicit collection of all configured PubSub entities.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_PubSubConfiguration
    {
        // This is the instance-side configuration node to open when reading a server's live PubSub
        // setup.
        get { return LazyPublishSubscribe_PubSubConfiguration.Value; }
    }

    /// <summary>
    /// The ExtensionField for the introspection of operational status information.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_Status
    {
        get { return LazyPublishSubscribe_Status.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters and live values of the PublishSubscribeType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_Diagnostics
    {
        // This reads its own backing member, separate from PublishSubscribeType_Diagnostics, even
        // though its summary mentions the type.
        get { return LazyPublishSubscribe_Diagnostics.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of the PublishSubscribeType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_Counters
    {
        get { return LazyPublishSubscribe_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of the PublishSubscribeType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_Diagnostics_LiveValues
    {
        get { return LazyPublishSubscribe_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The ExtensionField for introspection of transport level and security level capabilities.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_PubSubCapablities
    {
        get { return LazyPublishSubscribe_PubSubCapablities.Value; }
    }

    /// <summary>
    /// The ExtensionField for introduction of abstract DataSetClasses.
    /// </summary>
    [NotNull]
    public static UANodeId PublishSubscribe_DataSetClasses
    {
        get { return LazyPublishSubscribe_DataSetClasses.Value; }
    }

    /// <summary>
    /// The default name for a PubSubDataSetWriterType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder
    {
        // The placeholder name also appears under WriterGroupType as
        // WriterGroupType_DataSetWriterName_Placeholder. The two are separate identifiers for
        // declarations under different types.
        get { return LazyPublishedDataSetType_DataSetWriterName_Placeholder.Value; }
    }

    /// <summary>
    /// The ExtensionField containing status information for a PubSubDataSetWriterType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Status
    {
        get { return LazyPublishedDataSetType_DataSetWriterName_Placeholder_Status.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of a PubSubDataSetWriterType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters
    {
        get { return LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of a PubSubDataSetWriterType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues
    {
        get { return LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The ExtensionField containing additional ExtensionFields for a PublishedDataSetType.
    /// </summary>
    [NotNull]
    public static UANodeId PublishedDataSetType_ExtensionFields
    {
        get { return LazyPublishedDataSetType_ExtensionFields.Value; }
    }

    /// <summary>
    /// The default DataSet folder name.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetFolderType_DataSetFolderName_Placeholder
    {
        // This is a placeholder for nested dataset folders. Concrete folders are found by browsing
        // PublishSubscribe_PublishedDataSets.
        get { return LazyDataSetFolderType_DataSetFolderName_Placeholder.Value; }
    }

    /// <summary>
    /// The default for a PublishedDataSetType.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetFolderType_PublishedDataSetName_Placeholder
    {
        // This is a placeholder declaration. Each published dataset on a server has its own
        // server-assigned identifier.
        get { return LazyDataSetFolderType_PublishedDataSetName_Placeholder.Value; }
    }

    /// <summary>
    /// The ExtensionField for the introspection of descriptive information about the address(es) this PubSubConnection is bound to.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Address
    {
        // This is declared on the connection type.
        // PublishSubscribeType_ConnectionName_Placeholder_Address is the matching field under the
        // placeholder and is a different identifier.
        get { return LazyPubSubConnectionType_Address.Value; }
    }

    /// <summary>
    /// The optional ExtensionField for the introspection of transport-specific settings of a PubSubConnection.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_TransportSettings
    {
        // This is optional per its summary. Callers should handle a connection that has no such
        // component.
        get { return LazyPubSubConnectionType_TransportSettings.Value; }
    }

    /// <summary>
    /// The default name for a WriterGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder
    {
        // This is a placeholder declaration. Each writer group on a server has its own node.
        get { return LazyPubSubConnectionType_WriterGroupName_Placeholder.Value; }
    }

    /// <summary>
    /// The ExtensionField containing status information for a WriterGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Status
    {
        get { return LazyPubSubConnectionType_WriterGroupName_Placeholder_Status.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of a WriterGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters
    {
        get { return LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of a WriterGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues
    {
        get { return LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The default name for a ReaderGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder
    {
        // This is a placeholder declaration. Each reader group on a server has its own node.
        get { return LazyPubSubConnectionType_ReaderGroupName_Placeholder.Value; }
    }

    /// <summary>
    /// The ExtensionField containing status information for a ReaderGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Status
    {
        get { return LazyPubSubConnectionType_ReaderGroupName_Placeholder_Status.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of a ReaderGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters
    {
        get { return LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of a ReaderGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues
    {
        get { return LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The ExtensionField for the introspection of operational status information of the PubSubConnection.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Status
    {
        // This is the type-level status. It differs from
        // PublishSubscribeType_ConnectionName_Placeholder_Status even though both describe
        // connection status.
        get { return LazyPubSubConnectionType_Status.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters and live values of the PubSubConnection.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics
    {
        get { return LazyPubSubConnectionType_Diagnostics.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of a PubSubConnection.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters
    {
        get { return LazyPubSubConnectionType_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of a PubSubConnection.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_LiveValues
    {
        get { return LazyPubSubConnectionType_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The ExtensionField containing status information for a PubSubGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubGroupType_Status
    {
        // In OPC UA both writer and reader groups derive from PubSubGroupType, so this single
        // Status declaration applies to both kinds of group.
        get { return LazyPubSubGroupType_Status.Value; }
    }

    /// <summary>
    /// The optional ExtensionField for the introspection of transport-specific settings of a WriterGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_TransportSettings
    {
        // Per its summary this field is optional, so a concrete writer group may not expose it,
        // and a browse for it can come back empty.
        get { return LazyWriterGroupType_TransportSettings.Value; }
    }

    /// <summary>
    /// The optional ExtensionField for the introspection of the message settings of a WriterGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_MessageSettings
    {
        // This is optional as well. Absence on a given group is a valid server configuration.
        get { return LazyWriterGroupType_MessageSettings.Value; }
    }

    /// <summary>
    /// The name place holder for the  PubSubDataSetWriterType element.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder
    {
        // This is the writer placeholder as declared under the writer group type. It is not
        // interchangeable with PublishedDataSetType_DataSetWriterName_Placeholder.
        get { return LazyWriterGroupType_DataSetWriterName_Placeholder.Value; }
    }

    /// <summary>
    /// The ExtensionField containing status information for a PubSubDataSetWriterType.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Status
    {
        get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Status.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of a PubSubDataSetWriterType.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters
    {
        get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of a PubSubDataSetWriterType.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues
    {
        get { return LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters and live values of the WriterGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_Diagnostics
    {
        get { return LazyWriterGroupType_Diagnostics.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of the WriterGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_Diagnostics_Counters
    {
        get { return LazyWriterGroupType_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of the WriterGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_Diagnostics_LiveValues
    {
        get { return LazyWriterGroupType_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The default name for a DataSetReaderType.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder
    {
        // This is a placeholder declaration. Concrete readers under a reader group are found by
        // browsing.
        get { return LazyReaderGroupType_DataSetReaderName_Placeholder.Value; }
    }

    /// <summary>
    /// The ExtensionField containing status information for a DataSetReaderType.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Status
    {
        get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Status.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of a DataSetReaderType.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters
    {
        get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of a DataSetReaderType.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_LiveValues
    {
        get { return LazyReaderGroupType_DataSetReaderName_Placeholder_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// The ExtensionField containing reference to a subscribed dataset.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_DataSetReaderName_Placeholder_SubscribedDataSet
    {
        // This is declared under the reader placeholder. Each concrete reader's subscribed dataset
        // is a separate node reached by browsing that reader.
        get { return LazyReaderGroupType_DataSetReaderName_Placeholder_SubscribedDataSet.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters and live values of the ReaderGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_Diagnostics
    {
        get { return LazyReaderGroupType_Diagnostics.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic counters of the ReaderGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_Diagnostics_Counters
    {
        get { return LazyReaderGroupType_Diagnostics_Counters.Value; }
    }

    /// <summary>
    /// The ExtensionField containing diagnostic live values of the ReaderGroupType.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_Diagnostics_LiveValues
    {
        get { return LazyReaderGroupType_Diagnostics_LiveValues.Value; }
    }

    /// <summary>
    /// An ExtensionField for the introspection of TransportSettings.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_TransportSettings
    {
        // This is the reader group's counterpart to WriterGroupType_TransportSettings and reads a
        // separate backing member.
        get { return LazyReaderGroupType_TransportSettings.Value; }
    }

    /// <summary>
    /// An ExtensionField for the introspection of MessageSettings.
    /// </summary>
    [NotNull]
    public static UANodeId ReaderGroupType_MessageSettings
    {
        get { return LazyReaderGroupType_MessageSettings.Value; }
    }

    /// <summary>
    /// An ExtensionField containing a TransportSettings.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetWriterType_TransportSettings
    {
        // This is the per-writer transport setting. WriterGroupType_TransportSettings declares the
        // group-level one, and the two are different nodes.
        get { return LazyDataSetWriterType_TransportSettings.Value; }
    }

    /// <summary>
    /// An ExtensionField for the introspection of the message settings of a DataSetWriterType.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetWriterType_MessageSettings
    {
        get { return LazyDataSetWriterType_MessageSettings.Value; }
    }

    /// <summary>
    /// The ExtensionField containing status information for a DataSetWriterType.
    /// </summary>
    [NotNull]
    public static UANodeId DataSetWriterType_Status
    {
        // This is declared on the writer type itself. The _Status members under the
        // DataSetWriterName placeholders are separate declarations beneath the owning types.
        get { return LazyDataSetWriterType_Status.Value; }
    }

}
