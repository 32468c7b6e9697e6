/*
 * Exposes a fixed catalog of UANodeId values as static read-only properties, one per named object
 * or event type. Each property returns the Value of a private System.Lazy<UANodeId> field declared
 * further down. That field's factory passes an integer literal to UANodeId.CreateStandard, so an
 * id is built only when its property is first read, and the same instance is returned after that.
 * The Lazy objects use the default ExecutionAndPublication mode, so concurrent first readers of
 * one property share a single factory run. Apart from those fields the class holds no state, and
 * no call order is needed: any property can be read at any time.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
	/// <summary>
	/// ComVisible(false) keeps this class out of COM exposure even when the assembly as a whole is
	/// COM-visible. Being static, it has no instances, and all of its values are reached through
	/// the properties below.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class UAObjectTypeIds
	{
		/// <summary>
		/// BaseObjectType reads Lazy_BaseObjectType, whose factory calls
		/// UANodeId.CreateStandard(58). The first read builds that object, and every later read
		/// returns the same reference. The NotNull attribute is a JetBrains annotation for static
		/// analysis only and adds no runtime check. It holds here because Lazy.Value returns
		/// whatever the factory produced, so the guarantee rests on CreateStandard never returning
		/// null. Every property in this class follows this same two-part pattern: a property here
		/// and a matching Lazy field further down.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BaseObjectType
		{
			// With the default Lazy mode, if CreateStandard throws, the exception is cached and
			// rethrown on every later read of this property only. The other properties are
			// unaffected.
			get { return Lazy_BaseObjectType.Value; }
		}

		/// <summary>
		/// FolderType: the first read runs the factory with 61, and later reads reuse that
		/// instance.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId FolderType
		{
			get { return Lazy_FolderType.Value; }
		}

		/// <summary>
		/// DataTypeSystemType: the value is built from 75 on first access through
		/// Lazy_DataTypeSystemType.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataTypeSystemType
		{
			get { return Lazy_DataTypeSystemType.Value; }
		}

		/// <summary>
		/// DataTypeEncodingType resolves to CreateStandard(76) and is cached after the first call.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataTypeEncodingType
		{
			get { return Lazy_DataTypeEncodingType.Value; }
		}

		/// <summary>
		/// ModellingRuleType: the first access builds the id from 77, and subsequent calls share
		/// it.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ModellingRuleType
		{
			get { return Lazy_ModellingRuleType.Value; }
		}

		/// <summary>
		/// ServerType is backed by Lazy_ServerType, which builds from 2004 once on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ServerType
		{
			get { return Lazy_ServerType.Value; }
		}

		/// <summary>
		/// ServerCapabilitiesType: the factory with 2013 runs once, and the result is then reused.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ServerCapabilitiesType
		{
			get { return Lazy_ServerCapabilitiesType.Value; }
		}

		/// <summary>
		/// ServerDiagnosticsType returns the cached id built from 2020.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ServerDiagnosticsType
		{
			get { return Lazy_ServerDiagnosticsType.Value; }
		}

		/// <summary>
		/// SessionsDiagnosticsSummaryType, plural "Sessions", is a different member from
		/// SessionDiagnosticsObjectType. This one uses 2026.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SessionsDiagnosticsSummaryType
		{
			get { return Lazy_SessionsDiagnosticsSummaryType.Value; }
		}

		/// <summary>
		/// SessionDiagnosticsObjectType, singular "Session", builds from 2029 on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SessionDiagnosticsObjectType
		{
			get { return Lazy_SessionDiagnosticsObjectType.Value; }
		}

		/// <summary>
		/// VendorServerInfoType: the first read creates the id from 2033, and later reads reuse it.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId VendorServerInfoType
		{
			get { return Lazy_VendorServerInfoType.Value; }
		}

		/// <summary>
		/// ServerRedundancyType resolves through its Lazy field to CreateStandard(2034).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ServerRedundancyType
		{
			get { return Lazy_ServerRedundancyType.Value; }
		}

		/// <summary>
		/// TransparentRedundancyType: the value comes from 2036 and is built once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TransparentRedundancyType
		{
			get { return Lazy_TransparentRedundancyType.Value; }
		}

		/// <summary>
		/// NonTransparentRedundancyType uses 2039, cached after first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NonTransparentRedundancyType
		{
			get { return Lazy_NonTransparentRedundancyType.Value; }
		}

		/// <summary>
		/// NonTransparentNetworkRedundancyType uses 11945. The numbers do not follow declaration
		/// order, so neighbours in this list are not numeric neighbours.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NonTransparentNetworkRedundancyType
		{
			get { return Lazy_NonTransparentNetworkRedundancyType.Value; }
		}

		/// <summary>
		/// NonTransparentBackupRedundancyType builds from 32411 on first read, far from its
		/// neighbours' values.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NonTransparentBackupRedundancyType
		{
			get { return Lazy_NonTransparentBackupRedundancyType.Value; }
		}

		/// <summary>
		/// OperationLimitsType: the factory with 11564 runs on the first read only.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId OperationLimitsType
		{
			get { return Lazy_OperationLimitsType.Value; }
		}

		/// <summary>
		/// FileType returns the shared id built from 11575.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId FileType
		{
			get { return Lazy_FileType.Value; }
		}

		/// <summary>
		/// AddressSpaceFileType is built from 11595 when first requested.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AddressSpaceFileType
		{
			get { return Lazy_AddressSpaceFileType.Value; }
		}

		/// <summary>
		/// NamespaceMetadataType: the first access yields CreateStandard(11616), which is reused
		/// afterwards.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NamespaceMetadataType
		{
			get { return Lazy_NamespaceMetadataType.Value; }
		}

		/// <summary>
		/// NamespacesType resolves to the cached id from 11645.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NamespacesType
		{
			get { return Lazy_NamespacesType.Value; }
		}

		/// <summary>
		/// BaseEventType: the first read builds from 2041. Its value is lower than several earlier
		/// entries, so the list is not sorted by number.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BaseEventType
		{
			get { return Lazy_BaseEventType.Value; }
		}

		/// <summary>
		/// AuditEventType returns the instance built once from 2052.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditEventType
		{
			get { return Lazy_AuditEventType.Value; }
		}

		/// <summary>
		/// AuditSecurityEventType: the factory argument is 2058, evaluated on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditSecurityEventType
		{
			get { return Lazy_AuditSecurityEventType.Value; }
		}

		/// <summary>
		/// AuditChannelEventType uses 2059, and one object is kept after the first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditChannelEventType
		{
			get { return Lazy_AuditChannelEventType.Value; }
		}

		/// <summary>
		/// AuditOpenSecureChannelEventType builds from 2060 the first time it is read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditOpenSecureChannelEventType
		{
			get { return Lazy_AuditOpenSecureChannelEventType.Value; }
		}

		/// <summary>
		/// AuditSessionEventType returns the cached value created from 2069.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditSessionEventType
		{
			get { return Lazy_AuditSessionEventType.Value; }
		}

		/// <summary>
		/// AuditCreateSessionEventType: the first access runs CreateStandard(2071).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditCreateSessionEventType
		{
			get { return Lazy_AuditCreateSessionEventType.Value; }
		}

		/// <summary>
		/// AuditUrlMismatchEventType uses 2748, out of step with the 2071 and 2075 around it in
		/// this list.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditUrlMismatchEventType
		{
			get { return Lazy_AuditUrlMismatchEventType.Value; }
		}

		/// <summary>
		/// AuditActivateSessionEventType builds from 2075 once, then reuses the result.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditActivateSessionEventType
		{
			get { return Lazy_AuditActivateSessionEventType.Value; }
		}

		/// <summary>
		/// AuditCancelEventType: the value comes from 2078 on the first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditCancelEventType
		{
			get { return Lazy_AuditCancelEventType.Value; }
		}

		/// <summary>
		/// AuditCertificateEventType returns the cached id built from 2080.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditCertificateEventType
		{
			get { return Lazy_AuditCertificateEventType.Value; }
		}

		/// <summary>
		/// AuditCertificateDataMismatchEventType uses 2082 and is created lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditCertificateDataMismatchEventType
		{
			get { return Lazy_AuditCertificateDataMismatchEventType.Value; }
		}

		/// <summary>
		/// AuditCertificateExpiredEventType: the first read builds from 2085.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditCertificateExpiredEventType
		{
			get { return Lazy_AuditCertificateExpiredEventType.Value; }
		}

		/// <summary>
		/// AuditCertificateInvalidEventType resolves to CreateStandard(2086), shared afterwards.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditCertificateInvalidEventType
		{
			get { return Lazy_AuditCertificateInvalidEventType.Value; }
		}

		/// <summary>
		/// AuditCertificateUntrustedEventType builds once from 2087.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditCertificateUntrustedEventType
		{
			get { return Lazy_AuditCertificateUntrustedEventType.Value; }
		}

		/// <summary>
		/// AuditCertificateRevokedEventType: the factory with 2088 runs on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditCertificateRevokedEventType
		{
			get { return Lazy_AuditCertificateRevokedEventType.Value; }
		}

		/// <summary>
		/// AuditCertificateMismatchEventType uses 2089. It is a separate member from
		/// AuditCertificateDataMismatchEventType, which uses 2082.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditCertificateMismatchEventType
		{
			get { return Lazy_AuditCertificateMismatchEventType.Value; }
		}

		/// <summary>
		/// AuditNodeManagementEventType returns the id created from 2090.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditNodeManagementEventType
		{
			get { return Lazy_AuditNodeManagementEventType.Value; }
		}

		/// <summary>
		/// AuditAddNodesEventType: the first read builds from 2091, and later reads reuse it.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditAddNodesEventType
		{
			get { return Lazy_AuditAddNodesEventType.Value; }
		}

		/// <summary>
		/// AuditDeleteNodesEventType resolves to the cached value from 2093.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditDeleteNodesEventType
		{
			get { return Lazy_AuditDeleteNodesEventType.Value; }
		}

		/// <summary>
		/// AuditAddReferencesEventType uses 2095 and is constructed on first demand.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditAddReferencesEventType
		{
			get { return Lazy_AuditAddReferencesEventType.Value; }
		}

		/// <summary>
		/// AuditDeleteReferencesEventType: the factory argument is 2097.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditDeleteReferencesEventType
		{
			get { return Lazy_AuditDeleteReferencesEventType.Value; }
		}

		/// <summary>
		/// AuditUpdateEventType returns the shared id built from 2099.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditUpdateEventType
		{
			get { return Lazy_AuditUpdateEventType.Value; }
		}

		/// <summary>
		/// AuditWriteUpdateEventType builds from 2100 when first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditWriteUpdateEventType
		{
			get { return Lazy_AuditWriteUpdateEventType.Value; }
		}

		/// <summary>
		/// AuditHistoryUpdateEventType: the first access runs CreateStandard(2104).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryUpdateEventType
		{
			get { return Lazy_AuditHistoryUpdateEventType.Value; }
		}

		/// <summary>
		/// AuditUpdateMethodEventType uses 2127, built once and then cached.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditUpdateMethodEventType
		{
			get { return Lazy_AuditUpdateMethodEventType.Value; }
		}

		/// <summary>
		/// SystemEventType resolves through Lazy_SystemEventType to the value from 2130.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SystemEventType
		{
			get { return Lazy_SystemEventType.Value; }
		}

		/// <summary>
		/// DeviceFailureEventType: the first read builds from 2131.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DeviceFailureEventType
		{
			get { return Lazy_DeviceFailureEventType.Value; }
		}

		/// <summary>
		/// SystemStatusChangeEventType uses 11446, while its neighbours sit near 2130.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SystemStatusChangeEventType
		{
			get { return Lazy_SystemStatusChangeEventType.Value; }
		}

		/// <summary>
		/// BaseModelChangeEventType returns the cached id created from 2132.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BaseModelChangeEventType
		{
			get { return Lazy_BaseModelChangeEventType.Value; }
		}

		/// <summary>
		/// GeneralModelChangeEventType builds from 2133 on the first request.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId GeneralModelChangeEventType
		{
			get { return Lazy_GeneralModelChangeEventType.Value; }
		}

		/// <summary>
		/// SemanticChangeEventType: the factory with 2738 runs once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SemanticChangeEventType
		{
			get { return Lazy_SemanticChangeEventType.Value; }
		}

		/// <summary>
		/// EventQueueOverflowEventType resolves to CreateStandard(3035).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId EventQueueOverflowEventType
		{
			get { return Lazy_EventQueueOverflowEventType.Value; }
		}

		/// <summary>
		/// ProgressEventType uses 11436, created lazily and then shared.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ProgressEventType
		{
			get { return Lazy_ProgressEventType.Value; }
		}

		/// <summary>
		/// AuditClientEventType: the first read builds from 23606.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditClientEventType
		{
			get { return Lazy_AuditClientEventType.Value; }
		}

		/// <summary>
		/// AuditClientUpdateMethodResultEventType returns the instance built from 23926.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditClientUpdateMethodResultEventType
		{
			get { return Lazy_AuditClientUpdateMethodResultEventType.Value; }
		}

		/// <summary>
		/// AggregateFunctionType uses 2340, evaluated on first access only.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AggregateFunctionType
		{
			get { return Lazy_AggregateFunctionType.Value; }
		}

		/// <summary>
		/// DataTypeRefinementType: the value is built once from 19820.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataTypeRefinementType
		{
			get { return Lazy_DataTypeRefinementType.Value; }
		}

		/// <summary>
		/// SubtypeRestrictionType resolves to the cached id from 19822.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SubtypeRestrictionType
		{
			get { return Lazy_SubtypeRestrictionType.Value; }
		}

		/// <summary>
		/// StateMachineType builds from 2299 the first time it is read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId StateMachineType
		{
			get { return Lazy_StateMachineType.Value; }
		}

		/// <summary>
		/// FiniteStateMachineType: the factory argument is 2771, and the result is shared
		/// thereafter.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId FiniteStateMachineType
		{
			get { return Lazy_FiniteStateMachineType.Value; }
		}

		/// <summary>
		/// StateType returns the id created from 2307.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId StateType
		{
			get { return Lazy_StateType.Value; }
		}

		/// <summary>
		/// InitialStateType uses 2309 and is constructed on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId InitialStateType
		{
			get { return Lazy_InitialStateType.Value; }
		}

		/// <summary>
		/// TransitionType: the first access runs CreateStandard(2310).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TransitionType
		{
			get { return Lazy_TransitionType.Value; }
		}

		/// <summary>
		/// ChoiceStateType uses 15109, next to 15108 used by SubscribedDataSetType. These are
		/// distinct values, so the two members must not be swapped.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ChoiceStateType
		{
			get { return Lazy_ChoiceStateType.Value; }
		}

		/// <summary>
		/// TransitionEventType resolves to the value built from 2311. It is a separate member from
		/// TransitionType, which uses 2310.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TransitionEventType
		{
			get { return Lazy_TransitionEventType.Value; }
		}

		/// <summary>
		/// AuditUpdateStateEventType: the first read builds from 2315.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditUpdateStateEventType
		{
			get { return Lazy_AuditUpdateStateEventType.Value; }
		}

		/// <summary>
		/// FileDirectoryType returns the cached id from 13353.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId FileDirectoryType
		{
			get { return Lazy_FileDirectoryType.Value; }
		}

		/// <summary>
		/// TemporaryFileTransferType builds once from 15744.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TemporaryFileTransferType
		{
			get { return Lazy_TemporaryFileTransferType.Value; }
		}

		/// <summary>
		/// FileTransferStateMachineType: the factory with 15803 runs on first demand.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId FileTransferStateMachineType
		{
			get { return Lazy_FileTransferStateMachineType.Value; }
		}

		/// <summary>
		/// RoleSetType uses 15607, which is reused after creation.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId RoleSetType
		{
			get { return Lazy_RoleSetType.Value; }
		}

		/// <summary>
		/// RoleType resolves to CreateStandard(15620).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId RoleType
		{
			get { return Lazy_RoleType.Value; }
		}

		/// <summary>
		/// RoleMappingRuleChangedAuditEventType: the first access builds from 17641.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId RoleMappingRuleChangedAuditEventType
		{
			get { return Lazy_RoleMappingRuleChangedAuditEventType.Value; }
		}

		/// <summary>
		/// DictionaryEntryType returns the shared id built from 17589.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DictionaryEntryType
		{
			get { return Lazy_DictionaryEntryType.Value; }
		}

		/// <summary>
		/// DictionaryFolderType uses 17591 and is built lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DictionaryFolderType
		{
			get { return Lazy_DictionaryFolderType.Value; }
		}

		/// <summary>
		/// IrdiDictionaryEntryType: the factory argument is 17598.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IrdiDictionaryEntryType
		{
			get { return Lazy_IrdiDictionaryEntryType.Value; }
		}

		/// <summary>
		/// UriDictionaryEntryType builds from 17600 on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId UriDictionaryEntryType
		{
			get { return Lazy_UriDictionaryEntryType.Value; }
		}

		/// <summary>
		/// BaseInterfaceType returns the cached value from 17602.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BaseInterfaceType
		{
			get { return Lazy_BaseInterfaceType.Value; }
		}

		/// <summary>
		/// IOrderedObjectType: the first access runs CreateStandard(23513).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IOrderedObjectType
		{
			get { return Lazy_IOrderedObjectType.Value; }
		}

		/// <summary>
		/// OrderedListType uses 23518, created once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId OrderedListType
		{
			get { return Lazy_OrderedListType.Value; }
		}

		/// <summary>
		/// SyntaxReferenceEntryType resolves to the id built from 32439.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SyntaxReferenceEntryType
		{
			get { return Lazy_SyntaxReferenceEntryType.Value; }
		}

		/// <summary>
		/// UnitType: the first read builds from 32442.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId UnitType
		{
			get { return Lazy_UnitType.Value; }
		}

		/// <summary>
		/// ServerUnitType returns the instance created from 32447.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ServerUnitType
		{
			get { return Lazy_ServerUnitType.Value; }
		}

		/// <summary>
		/// AlternativeUnitType uses 32467 and is shared after the first call.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AlternativeUnitType
		{
			get { return Lazy_AlternativeUnitType.Value; }
		}

		/// <summary>
		/// QuantityType: the factory with 32475 runs once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId QuantityType
		{
			get { return Lazy_QuantityType.Value; }
		}

		/// <summary>
		/// ConditionType returns the cached id from 2782.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ConditionType
		{
			get { return Lazy_ConditionType.Value; }
		}

		/// <summary>
		/// DialogConditionType builds from 2830 on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DialogConditionType
		{
			get { return Lazy_DialogConditionType.Value; }
		}

		/// <summary>
		/// AcknowledgeableConditionType: the value comes from 2881.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AcknowledgeableConditionType
		{
			get { return Lazy_AcknowledgeableConditionType.Value; }
		}

		/// <summary>
		/// AlarmConditionType resolves to CreateStandard(2915).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AlarmConditionType
		{
			get { return Lazy_AlarmConditionType.Value; }
		}

		/// <summary>
		/// AlarmGroupType uses 16405 and is built when first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AlarmGroupType
		{
			get { return Lazy_AlarmGroupType.Value; }
		}

		/// <summary>
		/// AlarmSuppressionGroupType: the first read builds from 32064.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AlarmSuppressionGroupType
		{
			get { return Lazy_AlarmSuppressionGroupType.Value; }
		}

		/// <summary>
		/// ShelvedStateMachineType returns the shared id created from 2929.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ShelvedStateMachineType
		{
			get { return Lazy_ShelvedStateMachineType.Value; }
		}

		/// <summary>
		/// LimitAlarmType uses 2955 and is cached after the first call.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId LimitAlarmType
		{
			get { return Lazy_LimitAlarmType.Value; }
		}

		/// <summary>
		/// ExclusiveLimitStateMachineType: the factory argument is 9318.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ExclusiveLimitStateMachineType
		{
			get { return Lazy_ExclusiveLimitStateMachineType.Value; }
		}

		/// <summary>
		/// ExclusiveLimitAlarmType builds once from 9341.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ExclusiveLimitAlarmType
		{
			get { return Lazy_ExclusiveLimitAlarmType.Value; }
		}

		/// <summary>
		/// NonExclusiveLimitAlarmType uses 9906. The Exclusive and NonExclusive members that follow
		/// are interleaved by name, not by number.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NonExclusiveLimitAlarmType
		{
			get { return Lazy_NonExclusiveLimitAlarmType.Value; }
		}

		/// <summary>
		/// NonExclusiveLevelAlarmType: the first access builds from 10060.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NonExclusiveLevelAlarmType
		{
			get { return Lazy_NonExclusiveLevelAlarmType.Value; }
		}

		/// <summary>
		/// ExclusiveLevelAlarmType uses 9482, lower than the NonExclusive entry just above it.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ExclusiveLevelAlarmType
		{
			get { return Lazy_ExclusiveLevelAlarmType.Value; }
		}

		/// <summary>
		/// NonExclusiveDeviationAlarmType returns the value built from 10368.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NonExclusiveDeviationAlarmType
		{
			get { return Lazy_NonExclusiveDeviationAlarmType.Value; }
		}

		/// <summary>
		/// NonExclusiveRateOfChangeAlarmType: the first read runs CreateStandard(10214).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NonExclusiveRateOfChangeAlarmType
		{
			get { return Lazy_NonExclusiveRateOfChangeAlarmType.Value; }
		}

		/// <summary>
		/// ExclusiveDeviationAlarmType uses 9764 and is cached once created.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ExclusiveDeviationAlarmType
		{
			get { return Lazy_ExclusiveDeviationAlarmType.Value; }
		}

		/// <summary>
		/// ExclusiveRateOfChangeAlarmType resolves to the id from 9623.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ExclusiveRateOfChangeAlarmType
		{
			get { return Lazy_ExclusiveRateOfChangeAlarmType.Value; }
		}

		/// <summary>
		/// DiscreteAlarmType: the factory with 10523 runs on first demand.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DiscreteAlarmType
		{
			get { return Lazy_DiscreteAlarmType.Value; }
		}

		/// <summary>
		/// OffNormalAlarmType returns the shared instance built from 10637.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId OffNormalAlarmType
		{
			get { return Lazy_OffNormalAlarmType.Value; }
		}

		/// <summary>
		/// SystemOffNormalAlarmType uses 11753 and is built lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SystemOffNormalAlarmType
		{
			get { return Lazy_SystemOffNormalAlarmType.Value; }
		}

		/// <summary>
		/// TripAlarmType: the first read builds from 10751.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TripAlarmType
		{
			get { return Lazy_TripAlarmType.Value; }
		}

		/// <summary>
		/// InstrumentDiagnosticAlarmType resolves to CreateStandard(18347).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId InstrumentDiagnosticAlarmType
		{
			get { return Lazy_InstrumentDiagnosticAlarmType.Value; }
		}

		/// <summary>
		/// SystemDiagnosticAlarmType uses 18496, created once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SystemDiagnosticAlarmType
		{
			get { return Lazy_SystemDiagnosticAlarmType.Value; }
		}

		/// <summary>
		/// CertificateExpirationAlarmType: the value is built from 13225.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId CertificateExpirationAlarmType
		{
			get { return Lazy_CertificateExpirationAlarmType.Value; }
		}

		/// <summary>
		/// DiscrepancyAlarmType returns the cached id from 17080.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DiscrepancyAlarmType
		{
			get { return Lazy_DiscrepancyAlarmType.Value; }
		}

		/// <summary>
		/// BaseConditionClassType uses 11163. This entry and the next three take four consecutive
		/// values, 11163 to 11166.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BaseConditionClassType
		{
			get { return Lazy_BaseConditionClassType.Value; }
		}

		/// <summary>
		/// ProcessConditionClassType builds from 11164 on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ProcessConditionClassType
		{
			get { return Lazy_ProcessConditionClassType.Value; }
		}

		/// <summary>
		/// MaintenanceConditionClassType: the factory argument is 11165.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId MaintenanceConditionClassType
		{
			get { return Lazy_MaintenanceConditionClassType.Value; }
		}

		/// <summary>
		/// SystemConditionClassType returns the id created from 11166.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SystemConditionClassType
		{
			get { return Lazy_SystemConditionClassType.Value; }
		}

		/// <summary>
		/// SafetyConditionClassType uses 17218. The following condition classes continue near it,
		/// except StatisticalConditionClassType.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SafetyConditionClassType
		{
			get { return Lazy_SafetyConditionClassType.Value; }
		}

		/// <summary>
		/// HighlyManagedAlarmConditionClassType: the first read builds from 17219.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId HighlyManagedAlarmConditionClassType
		{
			get { return Lazy_HighlyManagedAlarmConditionClassType.Value; }
		}

		/// <summary>
		/// TrainingConditionClassType resolves to CreateStandard(17220).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TrainingConditionClassType
		{
			get { return Lazy_TrainingConditionClassType.Value; }
		}

		/// <summary>
		/// StatisticalConditionClassType uses 18665, outside the 17218 to 17221 run of its
		/// neighbours.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId StatisticalConditionClassType
		{
			get { return Lazy_StatisticalConditionClassType.Value; }
		}

		/// <summary>
		/// TestingConditionClassType: built once from 17221.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TestingConditionClassType
		{
			get { return Lazy_TestingConditionClassType.Value; }
		}

		/// <summary>
		/// AuditConditionEventType returns the cached value from 2790.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionEventType
		{
			get { return Lazy_AuditConditionEventType.Value; }
		}

		/// <summary>
		/// AuditConditionEnableEventType uses 2803 and is created on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionEnableEventType
		{
			get { return Lazy_AuditConditionEnableEventType.Value; }
		}

		/// <summary>
		/// AuditConditionCommentEventType: the factory with 2829 runs once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionCommentEventType
		{
			get { return Lazy_AuditConditionCommentEventType.Value; }
		}

		/// <summary>
		/// AuditConditionRespondEventType resolves to the id from 8927.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionRespondEventType
		{
			get { return Lazy_AuditConditionRespondEventType.Value; }
		}

		/// <summary>
		/// AuditConditionAcknowledgeEventType builds from 8944 on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionAcknowledgeEventType
		{
			get { return Lazy_AuditConditionAcknowledgeEventType.Value; }
		}

		/// <summary>
		/// AuditConditionConfirmEventType: the value comes from 8961.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionConfirmEventType
		{
			get { return Lazy_AuditConditionConfirmEventType.Value; }
		}

		/// <summary>
		/// AuditConditionShelvingEventType returns the shared id from 11093.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionShelvingEventType
		{
			get { return Lazy_AuditConditionShelvingEventType.Value; }
		}

		/// <summary>
		/// AuditConditionSuppressionEventType uses 17225 and is cached after creation.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionSuppressionEventType
		{
			get { return Lazy_AuditConditionSuppressionEventType.Value; }
		}

		/// <summary>
		/// AuditConditionSilenceEventType: the first read runs CreateStandard(17242).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionSilenceEventType
		{
			get { return Lazy_AuditConditionSilenceEventType.Value; }
		}

		/// <summary>
		/// AuditConditionResetEventType uses 15013, lower than the 17225 and 17242 just above it.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionResetEventType
		{
			get { return Lazy_AuditConditionResetEventType.Value; }
		}

		/// <summary>
		/// AuditConditionOutOfServiceEventType builds once from 17259.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditConditionOutOfServiceEventType
		{
			get { return Lazy_AuditConditionOutOfServiceEventType.Value; }
		}

		/// <summary>
		/// RefreshStartEventType: this entry and the next two use consecutive values, starting here
		/// with 2787.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId RefreshStartEventType
		{
			get { return Lazy_RefreshStartEventType.Value; }
		}

		/// <summary>
		/// RefreshEndEventType returns the cached id from 2788.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId RefreshEndEventType
		{
			get { return Lazy_RefreshEndEventType.Value; }
		}

		/// <summary>
		/// RefreshRequiredEventType uses 2789 and is built on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId RefreshRequiredEventType
		{
			get { return Lazy_RefreshRequiredEventType.Value; }
		}

		/// <summary>
		/// AlarmMetricsType: the factory argument is 17279.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AlarmMetricsType
		{
			get { return Lazy_AlarmMetricsType.Value; }
		}

		/// <summary>
		/// ProgramStateMachineType resolves to the value created from 2391.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ProgramStateMachineType
		{
			get { return Lazy_ProgramStateMachineType.Value; }
		}

		/// <summary>
		/// ProgramTransitionEventType: the first access builds from 2378, which is lower than the
		/// entry above it.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ProgramTransitionEventType
		{
			get { return Lazy_ProgramTransitionEventType.Value; }
		}

		/// <summary>
		/// AuditProgramTransitionEventType uses 11856. Its name differs from
		/// ProgramTransitionAuditEventType only by word order, and the two have different values.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditProgramTransitionEventType
		{
			get { return Lazy_AuditProgramTransitionEventType.Value; }
		}

		/// <summary>
		/// ProgramTransitionAuditEventType uses 3806, not 11856, so it is not interchangeable with
		/// the member above.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ProgramTransitionAuditEventType
		{
			get { return Lazy_ProgramTransitionAuditEventType.Value; }
		}

		/// <summary>
		/// HistoricalDataConfigurationType returns the id built once from 2318.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId HistoricalDataConfigurationType
		{
			get { return Lazy_HistoricalDataConfigurationType.Value; }
		}

		/// <summary>
		/// HistoricalEventConfigurationType: the first read builds from 32621.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId HistoricalEventConfigurationType
		{
			get { return Lazy_HistoricalEventConfigurationType.Value; }
		}

		/// <summary>
		/// HistoricalExternalEventSourceType resolves to CreateStandard(32625).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId HistoricalExternalEventSourceType
		{
			get { return Lazy_HistoricalExternalEventSourceType.Value; }
		}

		/// <summary>
		/// HistoryServerCapabilitiesType uses 2330 and is created lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId HistoryServerCapabilitiesType
		{
			get { return Lazy_HistoryServerCapabilitiesType.Value; }
		}

		/// <summary>
		/// AuditHistoryEventUpdateEventType: the value comes from 2999.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryEventUpdateEventType
		{
			get { return Lazy_AuditHistoryEventUpdateEventType.Value; }
		}

		/// <summary>
		/// AuditHistoryValueUpdateEventType returns the cached instance from 3006.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryValueUpdateEventType
		{
			get { return Lazy_AuditHistoryValueUpdateEventType.Value; }
		}

		/// <summary>
		/// AuditHistoryAnnotationUpdateEventType uses 19095, built on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryAnnotationUpdateEventType
		{
			get { return Lazy_AuditHistoryAnnotationUpdateEventType.Value; }
		}

		/// <summary>
		/// AuditHistoryDeleteEventType: the factory with 3012 runs once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryDeleteEventType
		{
			get { return Lazy_AuditHistoryDeleteEventType.Value; }
		}

		/// <summary>
		/// AuditHistoryRawModifyDeleteEventType resolves to the id from 3014.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryRawModifyDeleteEventType
		{
			get { return Lazy_AuditHistoryRawModifyDeleteEventType.Value; }
		}

		/// <summary>
		/// AuditHistoryAtTimeDeleteEventType builds from 3019 on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryAtTimeDeleteEventType
		{
			get { return Lazy_AuditHistoryAtTimeDeleteEventType.Value; }
		}

		/// <summary>
		/// AuditHistoryEventDeleteEventType uses 3022. It is a separate member from
		/// AuditHistoryEventUpdateEventType, which uses 2999.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryEventDeleteEventType
		{
			get { return Lazy_AuditHistoryEventDeleteEventType.Value; }
		}

		/// <summary>
		/// AuditHistoryConfigurationChangeEventType: the first access builds from 32758.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryConfigurationChangeEventType
		{
			get { return Lazy_AuditHistoryConfigurationChangeEventType.Value; }
		}

		/// <summary>
		/// AuditHistoryBulkInsertEventType returns the shared id from 32803.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuditHistoryBulkInsertEventType
		{
			get { return Lazy_AuditHistoryBulkInsertEventType.Value; }
		}

		/// <summary>
		/// TrustListType uses 12522 and is cached after the first call.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TrustListType
		{
			get { return Lazy_TrustListType.Value; }
		}

		/// <summary>
		/// TrustListOutOfDateAlarmType: the factory argument is 19297.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TrustListOutOfDateAlarmType
		{
			get { return Lazy_TrustListOutOfDateAlarmType.Value; }
		}

		/// <summary>
		/// CertificateGroupType resolves to CreateStandard(12555).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId CertificateGroupType
		{
			get { return Lazy_CertificateGroupType.Value; }
		}

		/// <summary>
		/// CertificateGroupFolderType builds once from 13813.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId CertificateGroupFolderType
		{
			get { return Lazy_CertificateGroupFolderType.Value; }
		}

		/// <summary>
		/// CertificateType: the first read yields the id from 12556.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId CertificateType
		{
			get { return Lazy_CertificateType.Value; }
		}

		/// <summary>
		/// ApplicationCertificateType uses 12557, created lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ApplicationCertificateType
		{
			get { return Lazy_ApplicationCertificateType.Value; }
		}

		/// <summary>
		/// HttpsCertificateType returns the cached value from 12558.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId HttpsCertificateType
		{
			get { return Lazy_HttpsCertificateType.Value; }
		}

		/// <summary>
		/// UserCertificateType: this entry and the three Tls entries after it use consecutive
		/// values, starting here with 19323.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId UserCertificateType
		{
			get { return Lazy_UserCertificateType.Value; }
		}

		/// <summary>
		/// TlsCertificateType builds from 19324 on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TlsCertificateType
		{
			get { return Lazy_TlsCertificateType.Value; }
		}

		/// <summary>
		/// TlsServerCertificateType resolves to the id from 19325.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TlsServerCertificateType
		{
			get { return Lazy_TlsServerCertificateType.Value; }
		}

		/// <summary>
		/// TlsClientCertificateType: the factory with 19326 runs once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TlsClientCertificateType
		{
			get { return Lazy_TlsClientCertificateType.Value; }
		}

		/// <summary>
		/// RsaMinApplicationCertificateType uses 12559, which continues the 12555 to 12558 run
		/// above.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId RsaMinApplicationCertificateType
		{
			get { return Lazy_RsaMinApplicationCertificateType.Value; }
		}

		/// <summary>
		/// RsaSha256ApplicationCertificateType returns the shared id from 12560.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId RsaSha256ApplicationCertificateType
		{
			get { return Lazy_RsaSha256ApplicationCertificateType.Value; }
		}

		/// <summary>
		/// EccApplicationCertificateType: the first read builds from 23537. The six Ecc entries
		/// below continue consecutively up to 23543.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId EccApplicationCertificateType
		{
			get { return Lazy_EccApplicationCertificateType.Value; }
		}

		/// <summary>
		/// EccNistP256ApplicationCertificateType uses 23538 and is cached once built.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId EccNistP256ApplicationCertificateType
		{
			get { return Lazy_EccNistP256ApplicationCertificateType.Value; }
		}

		/// <summary>
		/// EccNistP384ApplicationCertificateType resolves to CreateStandard(23539).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId EccNistP384ApplicationCertificateType
		{
			get { return Lazy_EccNistP384ApplicationCertificateType.Value; }
		}

		/// <summary>
		/// EccBrainpoolP256r1ApplicationCertificateType: the value comes from 23540.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId EccBrainpoolP256r1ApplicationCertificateType
		{
			get { return Lazy_EccBrainpoolP256r1ApplicationCertificateType.Value; }
		}

		/// <summary>
		/// EccBrainpoolP384r1ApplicationCertificateType builds once from 23541.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId EccBrainpoolP384r1ApplicationCertificateType
		{
			get { return Lazy_EccBrainpoolP384r1ApplicationCertificateType.Value; }
		}

		/// <summary>
		/// EccCurve25519ApplicationCertificateType returns the id created from 23542.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId EccCurve25519ApplicationCertificateType
		{
			get { return Lazy_EccCurve25519ApplicationCertificateType.Value; }
		}

		/// <summary>
		/// EccCurve448ApplicationCertificateType uses 23543, the last of the consecutive Ecc run.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId EccCurve448ApplicationCertificateType
		{
			get { return Lazy_EccCurve448ApplicationCertificateType.Value; }
		}

		/// <summary>
		/// ConfigurationFileType: the first access builds from 15437.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ConfigurationFileType
		{
			get { return Lazy_ConfigurationFileType.Value; }
		}

		/// <summary>
		/// ConfigurationUpdatedAuditEventType resolves to the cached id from 15541.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ConfigurationUpdatedAuditEventType
		{
			get { return Lazy_ConfigurationUpdatedAuditEventType.Value; }
		}

		/// <summary>
		/// TrustListUpdateRequestedAuditEventType uses 32260 and is built on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TrustListUpdateRequestedAuditEventType
		{
			get { return Lazy_TrustListUpdateRequestedAuditEventType.Value; }
		}

		/// <summary>
		/// TrustListUpdatedAuditEventType: the factory argument is 12561. It is distinct from
		/// TrustListUpdateRequestedAuditEventType above.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TrustListUpdatedAuditEventType
		{
			get { return Lazy_TrustListUpdatedAuditEventType.Value; }
		}

		/// <summary>
		/// TransactionDiagnosticsType returns the shared id from 32286.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TransactionDiagnosticsType
		{
			get { return Lazy_TransactionDiagnosticsType.Value; }
		}

		/// <summary>
		/// ApplicationConfigurationFolderType builds from 16662 on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ApplicationConfigurationFolderType
		{
			get { return Lazy_ApplicationConfigurationFolderType.Value; }
		}

		/// <summary>
		/// ApplicationConfigurationFileType: the first read runs CreateStandard(15550).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ApplicationConfigurationFileType
		{
			get { return Lazy_ApplicationConfigurationFileType.Value; }
		}

		/// <summary>
		/// ServerConfigurationType uses 12581 and is cached after creation.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ServerConfigurationType
		{
			get { return Lazy_ServerConfigurationType.Value; }
		}

		/// <summary>
		/// ApplicationConfigurationType resolves to the value from 25731.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ApplicationConfigurationType
		{
			get { return Lazy_ApplicationConfigurationType.Value; }
		}

		/// <summary>
		/// CertificateUpdateRequestedAuditEventType: built once from 32306.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId CertificateUpdateRequestedAuditEventType
		{
			get { return Lazy_CertificateUpdateRequestedAuditEventType.Value; }
		}

		/// <summary>
		/// CertificateUpdatedAuditEventType returns the id created from 12620.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId CertificateUpdatedAuditEventType
		{
			get { return Lazy_CertificateUpdatedAuditEventType.Value; }
		}

		/// <summary>
		/// KeyCredentialConfigurationFolderType uses 17496 and is created lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId KeyCredentialConfigurationFolderType
		{
			get { return Lazy_KeyCredentialConfigurationFolderType.Value; }
		}

		/// <summary>
		/// KeyCredentialConfigurationType: the first access builds from 18001.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId KeyCredentialConfigurationType
		{
			get { return Lazy_KeyCredentialConfigurationType.Value; }
		}

		/// <summary>
		/// KeyCredentialAuditEventType resolves to CreateStandard(18011).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId KeyCredentialAuditEventType
		{
			get { return Lazy_KeyCredentialAuditEventType.Value; }
		}

		/// <summary>
		/// KeyCredentialUpdatedAuditEventType builds from 18029 on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId KeyCredentialUpdatedAuditEventType
		{
			get { return Lazy_KeyCredentialUpdatedAuditEventType.Value; }
		}

		/// <summary>
		/// KeyCredentialDeletedAuditEventType: the value comes from 18047.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId KeyCredentialDeletedAuditEventType
		{
			get { return Lazy_KeyCredentialDeletedAuditEventType.Value; }
		}

		/// <summary>
		/// AuthorizationServicesConfigurationFolderType, with plural "Services", uses 23556.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuthorizationServicesConfigurationFolderType
		{
			get { return Lazy_AuthorizationServicesConfigurationFolderType.Value; }
		}

		/// <summary>
		/// AuthorizationServiceConfigurationType, with singular "Service", uses 17852. It is a
		/// different member from the folder type above.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AuthorizationServiceConfigurationType
		{
			get { return Lazy_AuthorizationServiceConfigurationType.Value; }
		}

		/// <summary>
		/// AggregateConfigurationType returns the cached id from 11187.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AggregateConfigurationType
		{
			get { return Lazy_AggregateConfigurationType.Value; }
		}

		/// <summary>
		/// PubSubKeyServiceType: the factory with 15906 runs once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubKeyServiceType
		{
			get { return Lazy_PubSubKeyServiceType.Value; }
		}

		/// <summary>
		/// SecurityGroupFolderType resolves to the instance from 15452.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SecurityGroupFolderType
		{
			get { return Lazy_SecurityGroupFolderType.Value; }
		}

		/// <summary>
		/// SecurityGroupType builds from 15471 when first requested.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SecurityGroupType
		{
			get { return Lazy_SecurityGroupType.Value; }
		}

		/// <summary>
		/// PubSubKeyPushTargetType uses 25337 and is shared after the first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubKeyPushTargetType
		{
			get { return Lazy_PubSubKeyPushTargetType.Value; }
		}

		/// <summary>
		/// PubSubKeyPushTargetFolderType: the first access builds from 25346.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubKeyPushTargetFolderType
		{
			get { return Lazy_PubSubKeyPushTargetFolderType.Value; }
		}

		/// <summary>
		/// PublishSubscribeType returns the id created from 14416.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PublishSubscribeType
		{
			get { return Lazy_PublishSubscribeType.Value; }
		}

		/// <summary>
		/// PubSubConfigurationType uses 25482 and is built lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubConfigurationType
		{
			get { return Lazy_PubSubConfigurationType.Value; }
		}

		/// <summary>
		/// PublishedDataSetType: the factory argument is 14509.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PublishedDataSetType
		{
			get { return Lazy_PublishedDataSetType.Value; }
		}

		/// <summary>
		/// ExtensionFieldsType resolves to CreateStandard(15489).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ExtensionFieldsType
		{
			get { return Lazy_ExtensionFieldsType.Value; }
		}

		/// <summary>
		/// PublishedDataItemsType builds once from 14534.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PublishedDataItemsType
		{
			get { return Lazy_PublishedDataItemsType.Value; }
		}

		/// <summary>
		/// PublishedEventsType: the first read yields the id from 14572.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PublishedEventsType
		{
			get { return Lazy_PublishedEventsType.Value; }
		}

		/// <summary>
		/// DataSetFolderType returns the cached value from 14477.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataSetFolderType
		{
			get { return Lazy_DataSetFolderType.Value; }
		}

		/// <summary>
		/// PubSubConnectionType uses 14209 and is created on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubConnectionType
		{
			get { return Lazy_PubSubConnectionType.Value; }
		}

		/// <summary>
		/// ConnectionTransportType: the value comes from 17721.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ConnectionTransportType
		{
			get { return Lazy_ConnectionTransportType.Value; }
		}

		/// <summary>
		/// PubSubGroupType resolves to the id built from 14232.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubGroupType
		{
			get { return Lazy_PubSubGroupType.Value; }
		}

		/// <summary>
		/// WriterGroupType builds from 17725 on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId WriterGroupType
		{
			get { return Lazy_WriterGroupType.Value; }
		}

		/// <summary>
		/// WriterGroupTransportType: the factory with 17997 runs once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId WriterGroupTransportType
		{
			get { return Lazy_WriterGroupTransportType.Value; }
		}

		/// <summary>
		/// WriterGroupMessageType returns the shared id from 17998.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId WriterGroupMessageType
		{
			get { return Lazy_WriterGroupMessageType.Value; }
		}

		/// <summary>
		/// ReaderGroupType uses 17999. The next two ReaderGroup entries jump to 21090 and 21091.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ReaderGroupType
		{
			get { return Lazy_ReaderGroupType.Value; }
		}

		/// <summary>
		/// ReaderGroupTransportType: the first access builds from 21090.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ReaderGroupTransportType
		{
			get { return Lazy_ReaderGroupTransportType.Value; }
		}

		/// <summary>
		/// ReaderGroupMessageType resolves to CreateStandard(21091).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ReaderGroupMessageType
		{
			get { return Lazy_ReaderGroupMessageType.Value; }
		}

		/// <summary>
		/// DataSetWriterType uses 15298 and is cached once built.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataSetWriterType
		{
			get { return Lazy_DataSetWriterType.Value; }
		}

		/// <summary>
		/// DataSetWriterTransportType: the value is built from 15305.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataSetWriterTransportType
		{
			get { return Lazy_DataSetWriterTransportType.Value; }
		}

		/// <summary>
		/// DataSetWriterMessageType returns the id created from 21096.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataSetWriterMessageType
		{
			get { return Lazy_DataSetWriterMessageType.Value; }
		}

		/// <summary>
		/// DataSetReaderType uses 15306 and is built on first demand.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataSetReaderType
		{
			get { return Lazy_DataSetReaderType.Value; }
		}

		/// <summary>
		/// DataSetReaderTransportType: the first read runs CreateStandard(15319).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataSetReaderTransportType
		{
			get { return Lazy_DataSetReaderTransportType.Value; }
		}

		/// <summary>
		/// DataSetReaderMessageType resolves to the cached value from 21104.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DataSetReaderMessageType
		{
			get { return Lazy_DataSetReaderMessageType.Value; }
		}

		/// <summary>
		/// SubscribedDataSetType builds once from 15108.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SubscribedDataSetType
		{
			get { return Lazy_SubscribedDataSetType.Value; }
		}

		/// <summary>
		/// TargetVariablesType: the factory argument is 15111.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId TargetVariablesType
		{
			get { return Lazy_TargetVariablesType.Value; }
		}

		/// <summary>
		/// SubscribedDataSetMirrorType returns the shared id from 15127.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SubscribedDataSetMirrorType
		{
			get { return Lazy_SubscribedDataSetMirrorType.Value; }
		}

		/// <summary>
		/// SubscribedDataSetFolderType uses 23795 and is created lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SubscribedDataSetFolderType
		{
			get { return Lazy_SubscribedDataSetFolderType.Value; }
		}

		/// <summary>
		/// StandaloneSubscribedDataSetType: the first access builds from 23828.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId StandaloneSubscribedDataSetType
		{
			get { return Lazy_StandaloneSubscribedDataSetType.Value; }
		}

		/// <summary>
		/// PubSubStatusType resolves to the id from 14643.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubStatusType
		{
			get { return Lazy_PubSubStatusType.Value; }
		}

		/// <summary>
		/// PubSubDiagnosticsType builds from 19677 on first read. The diagnostics entries below
		/// rise in declaration order up to 20027.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubDiagnosticsType
		{
			get { return Lazy_PubSubDiagnosticsType.Value; }
		}

		/// <summary>
		/// PubSubDiagnosticsRootType: the value comes from 19732.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubDiagnosticsRootType
		{
			get { return Lazy_PubSubDiagnosticsRootType.Value; }
		}

		/// <summary>
		/// PubSubDiagnosticsConnectionType returns the cached id from 19786.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubDiagnosticsConnectionType
		{
			get { return Lazy_PubSubDiagnosticsConnectionType.Value; }
		}

		/// <summary>
		/// PubSubDiagnosticsWriterGroupType uses 19834 and is built once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubDiagnosticsWriterGroupType
		{
			get { return Lazy_PubSubDiagnosticsWriterGroupType.Value; }
		}

		/// <summary>
		/// PubSubDiagnosticsReaderGroupType: the factory with 19903 runs on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubDiagnosticsReaderGroupType
		{
			get { return Lazy_PubSubDiagnosticsReaderGroupType.Value; }
		}

		/// <summary>
		/// PubSubDiagnosticsDataSetWriterType resolves to CreateStandard(19968).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubDiagnosticsDataSetWriterType
		{
			get { return Lazy_PubSubDiagnosticsDataSetWriterType.Value; }
		}

		/// <summary>
		/// PubSubDiagnosticsDataSetReaderType builds from 20027 when first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubDiagnosticsDataSetReaderType
		{
			get { return Lazy_PubSubDiagnosticsDataSetReaderType.Value; }
		}

		/// <summary>
		/// PubSubCapabilitiesType: the first read yields the id from 23832.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubCapabilitiesType
		{
			get { return Lazy_PubSubCapabilitiesType.Value; }
		}

		/// <summary>
		/// PubSubStatusEventType returns the shared instance from 15535.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubStatusEventType
		{
			get { return Lazy_PubSubStatusEventType.Value; }
		}

		/// <summary>
		/// PubSubTransportLimitsExceedEventType uses 15548 and is created lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubTransportLimitsExceedEventType
		{
			get { return Lazy_PubSubTransportLimitsExceedEventType.Value; }
		}

		/// <summary>
		/// PubSubCommunicationFailureEventType: the factory argument is 15563.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PubSubCommunicationFailureEventType
		{
			get { return Lazy_PubSubCommunicationFailureEventType.Value; }
		}

		/// <summary>
		/// UadpWriterGroupMessageType resolves to the value built from 21105.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId UadpWriterGroupMessageType
		{
			get { return Lazy_UadpWriterGroupMessageType.Value; }
		}

		/// <summary>
		/// UadpDataSetWriterMessageType builds once from 21111.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId UadpDataSetWriterMessageType
		{
			get { return Lazy_UadpDataSetWriterMessageType.Value; }
		}

		/// <summary>
		/// UadpDataSetReaderMessageType: the first access runs CreateStandard(21116).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId UadpDataSetReaderMessageType
		{
			get { return Lazy_UadpDataSetReaderMessageType.Value; }
		}

		/// <summary>
		/// JsonWriterGroupMessageType returns the cached id from 21126.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId JsonWriterGroupMessageType
		{
			get { return Lazy_JsonWriterGroupMessageType.Value; }
		}

		/// <summary>
		/// JsonDataSetWriterMessageType uses 21128 and is built on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId JsonDataSetWriterMessageType
		{
			get { return Lazy_JsonDataSetWriterMessageType.Value; }
		}

		/// <summary>
		/// JsonDataSetReaderMessageType: the value comes from 21130.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId JsonDataSetReaderMessageType
		{
			get { return Lazy_JsonDataSetReaderMessageType.Value; }
		}

		/// <summary>
		/// DatagramConnectionTransportType resolves to the id from 15064.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DatagramConnectionTransportType
		{
			get { return Lazy_DatagramConnectionTransportType.Value; }
		}

		/// <summary>
		/// DatagramWriterGroupTransportType builds from 21133 on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DatagramWriterGroupTransportType
		{
			get { return Lazy_DatagramWriterGroupTransportType.Value; }
		}

		/// <summary>
		/// DatagramDataSetReaderTransportType: the factory with 24016 runs once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId DatagramDataSetReaderTransportType
		{
			get { return Lazy_DatagramDataSetReaderTransportType.Value; }
		}

		/// <summary>
		/// BrokerConnectionTransportType returns the shared id from 15155.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BrokerConnectionTransportType
		{
			get { return Lazy_BrokerConnectionTransportType.Value; }
		}

		/// <summary>
		/// BrokerWriterGroupTransportType uses 21136 and is cached after creation.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BrokerWriterGroupTransportType
		{
			get { return Lazy_BrokerWriterGroupTransportType.Value; }
		}

		/// <summary>
		/// BrokerDataSetWriterTransportType: the first read builds from 21138.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BrokerDataSetWriterTransportType
		{
			get { return Lazy_BrokerDataSetWriterTransportType.Value; }
		}

		/// <summary>
		/// BrokerDataSetReaderTransportType resolves to CreateStandard(21142).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BrokerDataSetReaderTransportType
		{
			get { return Lazy_BrokerDataSetReaderTransportType.Value; }
		}

		/// <summary>
		/// NetworkAddressType builds once from 21145.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NetworkAddressType
		{
			get { return Lazy_NetworkAddressType.Value; }
		}

		/// <summary>
		/// NetworkAddressUrlType: the value is created from 21147.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId NetworkAddressUrlType
		{
			get { return Lazy_NetworkAddressUrlType.Value; }
		}

		/// <summary>
		/// AliasNameType returns the id built from 23455.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AliasNameType
		{
			get { return Lazy_AliasNameType.Value; }
		}

		/// <summary>
		/// AliasNameCategoryType uses 23456, one above AliasNameType, and is built lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId AliasNameCategoryType
		{
			get { return Lazy_AliasNameCategoryType.Value; }
		}

		/// <summary>
		/// UserManagementType: the first access builds from 24264.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId UserManagementType
		{
			get { return Lazy_UserManagementType.Value; }
		}

		/// <summary>
		/// ProvisionableDeviceType resolves to the cached value from 26871.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ProvisionableDeviceType
		{
			get { return Lazy_ProvisionableDeviceType.Value; }
		}

		/// <summary>
		/// IIetfBaseNetworkInterfaceType, with a doubled leading I, uses 24148. It is not the same
		/// member as IetfBaseNetworkInterfaceType, which uses 25221.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIetfBaseNetworkInterfaceType
		{
			get { return Lazy_IIetfBaseNetworkInterfaceType.Value; }
		}

		/// <summary>
		/// IIeeeBaseEthernetPortType: the factory argument is 24158.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeBaseEthernetPortType
		{
			get { return Lazy_IIeeeBaseEthernetPortType.Value; }
		}

		/// <summary>
		/// IIeeeAutoNegotiationStatusType returns the shared id from 24233.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeAutoNegotiationStatusType
		{
			get { return Lazy_IIeeeAutoNegotiationStatusType.Value; }
		}

		/// <summary>
		/// IBaseEthernetCapabilitiesType uses 24167 and is built on first read.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IBaseEthernetCapabilitiesType
		{
			get { return Lazy_IBaseEthernetCapabilitiesType.Value; }
		}

		/// <summary>
		/// IVlanIdType: the first read runs CreateStandard(25218).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IVlanIdType
		{
			get { return Lazy_IVlanIdType.Value; }
		}

		/// <summary>
		/// ISrClassType resolves to the id created from 24169.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId ISrClassType
		{
			get { return Lazy_ISrClassType.Value; }
		}

		/// <summary>
		/// IIeeeBaseTsnStreamType builds from 24173 when first requested.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeBaseTsnStreamType
		{
			get { return Lazy_IIeeeBaseTsnStreamType.Value; }
		}

		/// <summary>
		/// IIeeeBaseTsnTrafficSpecificationType: the value comes from 24179.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeBaseTsnTrafficSpecificationType
		{
			get { return Lazy_IIeeeBaseTsnTrafficSpecificationType.Value; }
		}

		/// <summary>
		/// IIeeeBaseTsnStatusStreamType returns the cached id from 24183.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeBaseTsnStatusStreamType
		{
			get { return Lazy_IIeeeBaseTsnStatusStreamType.Value; }
		}

		/// <summary>
		/// IIeeeTsnInterfaceConfigurationType uses 24188 and is created once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeTsnInterfaceConfigurationType
		{
			get { return Lazy_IIeeeTsnInterfaceConfigurationType.Value; }
		}

		/// <summary>
		/// IIeeeTsnInterfaceConfigurationTalkerType: the first access builds from 24191.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeTsnInterfaceConfigurationTalkerType
		{
			get { return Lazy_IIeeeTsnInterfaceConfigurationTalkerType.Value; }
		}

		/// <summary>
		/// IIeeeTsnInterfaceConfigurationListenerType resolves to CreateStandard(24195).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeTsnInterfaceConfigurationListenerType
		{
			get { return Lazy_IIeeeTsnInterfaceConfigurationListenerType.Value; }
		}

		/// <summary>
		/// IIeeeTsnMacAddressType builds once from 24199.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeTsnMacAddressType
		{
			get { return Lazy_IIeeeTsnMacAddressType.Value; }
		}

		/// <summary>
		/// IIeeeTsnVlanTagType: the factory argument is 24202.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IIeeeTsnVlanTagType
		{
			get { return Lazy_IIeeeTsnVlanTagType.Value; }
		}

		/// <summary>
		/// IPriorityMappingEntryType returns the shared id from 24205.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IPriorityMappingEntryType
		{
			get { return Lazy_IPriorityMappingEntryType.Value; }
		}

		/// <summary>
		/// IetfBaseNetworkInterfaceType, with a single leading I, uses 25221. It is distinct from
		/// IIetfBaseNetworkInterfaceType above.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId IetfBaseNetworkInterfaceType
		{
			get { return Lazy_IetfBaseNetworkInterfaceType.Value; }
		}

		/// <summary>
		/// PriorityMappingTableType: the first read builds from 25227.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId PriorityMappingTableType
		{
			get { return Lazy_PriorityMappingTableType.Value; }
		}

		/// <summary>
		/// LldpInformationType resolves to the value from 18973.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId LldpInformationType
		{
			get { return Lazy_LldpInformationType.Value; }
		}

		/// <summary>
		/// LldpRemoteStatisticsType builds from 18996 on first access.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId LldpRemoteStatisticsType
		{
			get { return Lazy_LldpRemoteStatisticsType.Value; }
		}

		/// <summary>
		/// LldpLocalSystemType: the factory with 19002 runs once.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId LldpLocalSystemType
		{
			get { return Lazy_LldpLocalSystemType.Value; }
		}

		/// <summary>
		/// LldpPortInformationType returns the cached id from 19009.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId LldpPortInformationType
		{
			get { return Lazy_LldpPortInformationType.Value; }
		}

		/// <summary>
		/// LldpRemoteSystemType uses 19033 and is created lazily.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId LldpRemoteSystemType
		{
			get { return Lazy_LldpRemoteSystemType.Value; }
		}

		/// <summary>
		/// SerializationEntityType: the first access builds from 19824, near the 19820 and 19822
		/// used by the refinement and restriction types.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId SerializationEntityType
		{
			get { return Lazy_SerializationEntityType.Value; }
		}

		/// <summary>
		/// LogObjectType resolves to CreateStandard(19352).
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId LogObjectType
		{
			get { return Lazy_LogObjectType.Value; }
		}

		/// <summary>
		/// BaseLogEventType builds once from 19362.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId BaseLogEventType
		{
			get { return Lazy_BaseLogEventType.Value; }
		}

		/// <summary>
		/// LogOverflowEventType: the value comes from 19369.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId LogOverflowEventType
		{
			get { return Lazy_LogOverflowEventType.Value; }
		}

		/// <summary>
		/// LogEntryConditionClassType, the last property, returns the id built from 19370, one
		/// above LogOverflowEventType.
		/// </summary>
		[JetBrains.Annotations.NotNullAttribute]
		public static UANodeId LogEntryConditionClassType
		{
			get { return Lazy_LogEntryConditionClassType.Value; }
		}

		/// <summary>
		/// Each Lazy field below is created when the type initializer runs, which happens before
		/// any member of the class is used. Only the wrapper exists at that point; the factory,
		/// here CreateStandard(58), runs on the first BaseObjectType read. Because factories are
		/// deferred, a factory could read another property of this class regardless of textual
		/// order. A factory that read its own property would make Lazy throw
		/// InvalidOperationException. DebuggerBrowsable(Never) hides these fields from debugger
		/// variable views, so only the properties appear there.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BaseObjectType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(58)
		);

		/// <summary>
		/// Backs FolderType, and the factory with 61 stays idle until that property is read.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_FolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(61)
		);

		/// <summary>
		/// Feeds DataTypeSystemType; it is hidden from the debugger, and the property shows the
		/// value.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataTypeSystemType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(75)
		);

		/// <summary>
		/// Holds the deferred 76 id for DataTypeEncodingType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataTypeEncodingType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(76)
		);

		/// <summary>
		/// Read only by ModellingRuleType, and created with its factory unrun.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ModellingRuleType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(77)
		);

		/// <summary>
		/// Backs ServerType and caches the first result of CreateStandard(2004).
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ServerType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2004)
		);

		/// <summary>
		/// Storage for ServerCapabilitiesType, built on its first read.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ServerCapabilitiesType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2013)
		);

		/// <summary>
		/// ServerDiagnosticsType's lazy holder; it runs its factory at most once.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ServerDiagnosticsType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2020)
		);

		/// <summary>
		/// Backs SessionsDiagnosticsSummaryType, plural form, with value 2026.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SessionsDiagnosticsSummaryType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2026)
		);

		/// <summary>
		/// Backs SessionDiagnosticsObjectType, singular form, with value 2029.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SessionDiagnosticsObjectType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2029)
		);

		/// <summary>
		/// Lazy holder read only by VendorServerInfoType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_VendorServerInfoType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2033)
		);

		/// <summary>
		/// ServerRedundancyType's cache, filled on first access.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ServerRedundancyType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2034)
		);

		/// <summary>
		/// Backs TransparentRedundancyType, hidden from debugger views.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TransparentRedundancyType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2036)
		);

		/// <summary>
		/// Deferred creation for NonTransparentRedundancyType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NonTransparentRedundancyType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2039)
		);

		/// <summary>
		/// Backs NonTransparentNetworkRedundancyType; its value of 11945 breaks the rising run
		/// around it.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NonTransparentNetworkRedundancyType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11945)
		);

		/// <summary>
		/// Backs NonTransparentBackupRedundancyType and holds 32411 after the first read.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NonTransparentBackupRedundancyType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32411)
		);

		/// <summary>
		/// OperationLimitsType's holder, built lazily.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_OperationLimitsType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11564)
		);

		/// <summary>
		/// Read only by FileType; its factory waits until then.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_FileType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11575)
		);

		/// <summary>
		/// Backs AddressSpaceFileType and is filled on first request.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AddressSpaceFileType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11595)
		);

		/// <summary>
		/// NamespaceMetadataType's lazy store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NamespaceMetadataType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11616)
		);

		/// <summary>
		/// Backs NamespacesType; the cached result is returned thereafter.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NamespacesType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11645)
		);

		/// <summary>
		/// Holder for BaseEventType, created during type initialization with its factory unrun.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BaseEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2041)
		);

		/// <summary>
		/// Backs AuditEventType and runs its factory once.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2052)
		);

		/// <summary>
		/// AuditSecurityEventType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditSecurityEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2058)
		);

		/// <summary>
		/// Read only by AuditChannelEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditChannelEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2059)
		);

		/// <summary>
		/// Backs AuditOpenSecureChannelEventType, hidden from debugger displays.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditOpenSecureChannelEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2060)
		);

		/// <summary>
		/// AuditSessionEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditSessionEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2069)
		);

		/// <summary>
		/// Backs AuditCreateSessionEventType and caches the 2071 result.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditCreateSessionEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2071)
		);

		/// <summary>
		/// Backs AuditUrlMismatchEventType; its 2748 sits out of sequence with its neighbours.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditUrlMismatchEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2748)
		);

		/// <summary>
		/// AuditActivateSessionEventType's store, filled on first read.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditActivateSessionEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2075)
		);

		/// <summary>
		/// Deferred creation for AuditCancelEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditCancelEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2078)
		);

		/// <summary>
		/// Backs AuditCertificateEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditCertificateEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2080)
		);

		/// <summary>
		/// AuditCertificateDataMismatchEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditCertificateDataMismatchEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2082)
		);

		/// <summary>
		/// Read only by AuditCertificateExpiredEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditCertificateExpiredEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2085)
		);

		/// <summary>
		/// Backs AuditCertificateInvalidEventType and is built once.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditCertificateInvalidEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2086)
		);

		/// <summary>
		/// AuditCertificateUntrustedEventType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditCertificateUntrustedEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2087)
		);

		/// <summary>
		/// Holder for AuditCertificateRevokedEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditCertificateRevokedEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2088)
		);

		/// <summary>
		/// Backs AuditCertificateMismatchEventType, a separate field from the DataMismatch holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditCertificateMismatchEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2089)
		);

		/// <summary>
		/// AuditNodeManagementEventType's lazy store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditNodeManagementEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2090)
		);

		/// <summary>
		/// Backs AuditAddNodesEventType, filled on first access.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditAddNodesEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2091)
		);

		/// <summary>
		/// Read only by AuditDeleteNodesEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditDeleteNodesEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2093)
		);

		/// <summary>
		/// AuditAddReferencesEventType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditAddReferencesEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2095)
		);

		/// <summary>
		/// Backs AuditDeleteReferencesEventType and caches its first result.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditDeleteReferencesEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2097)
		);

		/// <summary>
		/// Deferred creation for AuditUpdateEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditUpdateEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2099)
		);

		/// <summary>
		/// AuditWriteUpdateEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditWriteUpdateEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2100)
		);

		/// <summary>
		/// Backs AuditHistoryUpdateEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryUpdateEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2104)
		);

		/// <summary>
		/// Read only by AuditUpdateMethodEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditUpdateMethodEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2127)
		);

		/// <summary>
		/// SystemEventType's store, built on its first read.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SystemEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2130)
		);

		/// <summary>
		/// Backs DeviceFailureEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DeviceFailureEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2131)
		);

		/// <summary>
		/// Holder for SystemStatusChangeEventType; its 11446 differs from the nearby 2130s.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SystemStatusChangeEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11446)
		);

		/// <summary>
		/// BaseModelChangeEventType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BaseModelChangeEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2132)
		);

		/// <summary>
		/// Backs GeneralModelChangeEventType, hidden from debugger views.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_GeneralModelChangeEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2133)
		);

		/// <summary>
		/// SemanticChangeEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SemanticChangeEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2738)
		);

		/// <summary>
		/// Read only by EventQueueOverflowEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_EventQueueOverflowEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(3035)
		);

		/// <summary>
		/// Backs ProgressEventType, filled once.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ProgressEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11436)
		);

		/// <summary>
		/// AuditClientEventType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditClientEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23606)
		);

		/// <summary>
		/// Backs AuditClientUpdateMethodResultEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditClientUpdateMethodResultEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23926)
		);

		/// <summary>
		/// Deferred creation for AggregateFunctionType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AggregateFunctionType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2340)
		);

		/// <summary>
		/// DataTypeRefinementType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataTypeRefinementType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19820)
		);

		/// <summary>
		/// Backs SubtypeRestrictionType and caches the result from 19822.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SubtypeRestrictionType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19822)
		);

		/// <summary>
		/// Read only by StateMachineType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_StateMachineType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2299)
		);

		/// <summary>
		/// FiniteStateMachineType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_FiniteStateMachineType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2771)
		);

		/// <summary>
		/// Backs StateType, built on first access.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_StateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2307)
		);

		/// <summary>
		/// InitialStateType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_InitialStateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2309)
		);

		/// <summary>
		/// Backs TransitionType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TransitionType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2310)
		);

		/// <summary>
		/// Holder for ChoiceStateType with 15109; it is not SubscribedDataSetType's 15108.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ChoiceStateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15109)
		);

		/// <summary>
		/// TransitionEventType's lazy store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TransitionEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2311)
		);

		/// <summary>
		/// Backs AuditUpdateStateEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditUpdateStateEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2315)
		);

		/// <summary>
		/// Read only by FileDirectoryType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_FileDirectoryType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(13353)
		);

		/// <summary>
		/// TemporaryFileTransferType's holder, filled on first read.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TemporaryFileTransferType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15744)
		);

		/// <summary>
		/// Backs FileTransferStateMachineType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_FileTransferStateMachineType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15803)
		);

		/// <summary>
		/// RoleSetType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_RoleSetType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15607)
		);

		/// <summary>
		/// Backs RoleType and runs its factory once.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_RoleType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15620)
		);

		/// <summary>
		/// RoleMappingRuleChangedAuditEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_RoleMappingRuleChangedAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17641)
		);

		/// <summary>
		/// Read only by DictionaryEntryType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DictionaryEntryType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17589)
		);

		/// <summary>
		/// Backs DictionaryFolderType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DictionaryFolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17591)
		);

		/// <summary>
		/// IrdiDictionaryEntryType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IrdiDictionaryEntryType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17598)
		);

		/// <summary>
		/// Backs UriDictionaryEntryType, hidden from debugger views.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_UriDictionaryEntryType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17600)
		);

		/// <summary>
		/// Deferred creation for BaseInterfaceType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BaseInterfaceType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17602)
		);

		/// <summary>
		/// IOrderedObjectType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IOrderedObjectType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23513)
		);

		/// <summary>
		/// Backs OrderedListType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_OrderedListType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23518)
		);

		/// <summary>
		/// Read only by SyntaxReferenceEntryType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SyntaxReferenceEntryType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32439)
		);

		/// <summary>
		/// UnitType's holder, built on first read.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_UnitType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32442)
		);

		/// <summary>
		/// Backs ServerUnitType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ServerUnitType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32447)
		);

		/// <summary>
		/// AlternativeUnitType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AlternativeUnitType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32467)
		);

		/// <summary>
		/// Backs QuantityType and caches its first result.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_QuantityType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32475)
		);

		/// <summary>
		/// ConditionType's lazy store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ConditionType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2782)
		);

		/// <summary>
		/// Read only by DialogConditionType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DialogConditionType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2830)
		);

		/// <summary>
		/// Backs AcknowledgeableConditionType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AcknowledgeableConditionType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2881)
		);

		/// <summary>
		/// AlarmConditionType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AlarmConditionType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2915)
		);

		/// <summary>
		/// Backs AlarmGroupType, filled once.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AlarmGroupType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(16405)
		);

		/// <summary>
		/// AlarmSuppressionGroupType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AlarmSuppressionGroupType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32064)
		);

		/// <summary>
		/// Backs ShelvedStateMachineType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ShelvedStateMachineType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2929)
		);

		/// <summary>
		/// LimitAlarmType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_LimitAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2955)
		);

		/// <summary>
		/// Read only by ExclusiveLimitStateMachineType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ExclusiveLimitStateMachineType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(9318)
		);

		/// <summary>
		/// Backs ExclusiveLimitAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ExclusiveLimitAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(9341)
		);

		/// <summary>
		/// NonExclusiveLimitAlarmType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NonExclusiveLimitAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(9906)
		);

		/// <summary>
		/// Backs NonExclusiveLevelAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NonExclusiveLevelAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(10060)
		);

		/// <summary>
		/// Holder for ExclusiveLevelAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ExclusiveLevelAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(9482)
		);

		/// <summary>
		/// NonExclusiveDeviationAlarmType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NonExclusiveDeviationAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(10368)
		);

		/// <summary>
		/// Backs NonExclusiveRateOfChangeAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NonExclusiveRateOfChangeAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(10214)
		);

		/// <summary>
		/// ExclusiveDeviationAlarmType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ExclusiveDeviationAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(9764)
		);

		/// <summary>
		/// Read only by ExclusiveRateOfChangeAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ExclusiveRateOfChangeAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(9623)
		);

		/// <summary>
		/// Backs DiscreteAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DiscreteAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(10523)
		);

		/// <summary>
		/// OffNormalAlarmType's store, built on first access.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_OffNormalAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(10637)
		);

		/// <summary>
		/// Backs SystemOffNormalAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SystemOffNormalAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11753)
		);

		/// <summary>
		/// TripAlarmType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TripAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(10751)
		);

		/// <summary>
		/// Backs InstrumentDiagnosticAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_InstrumentDiagnosticAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(18347)
		);

		/// <summary>
		/// SystemDiagnosticAlarmType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SystemDiagnosticAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(18496)
		);

		/// <summary>
		/// Read only by CertificateExpirationAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_CertificateExpirationAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(13225)
		);

		/// <summary>
		/// Backs DiscrepancyAlarmType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DiscrepancyAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17080)
		);

		/// <summary>
		/// BaseConditionClassType's holder, the first of the 11163 to 11166 run.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BaseConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11163)
		);

		/// <summary>
		/// Backs ProcessConditionClassType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ProcessConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11164)
		);

		/// <summary>
		/// MaintenanceConditionClassType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_MaintenanceConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11165)
		);

		/// <summary>
		/// Backs SystemConditionClassType, the last of the consecutive run.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SystemConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11166)
		);

		/// <summary>
		/// SafetyConditionClassType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SafetyConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17218)
		);

		/// <summary>
		/// Read only by HighlyManagedAlarmConditionClassType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_HighlyManagedAlarmConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17219)
		);

		/// <summary>
		/// Backs TrainingConditionClassType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TrainingConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17220)
		);

		/// <summary>
		/// StatisticalConditionClassType's store, with a value of 18665 that is apart from its
		/// neighbours.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_StatisticalConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(18665)
		);

		/// <summary>
		/// Backs TestingConditionClassType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TestingConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17221)
		);

		/// <summary>
		/// AuditConditionEventType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2790)
		);

		/// <summary>
		/// Backs AuditConditionEnableEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionEnableEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2803)
		);

		/// <summary>
		/// AuditConditionCommentEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionCommentEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2829)
		);

		/// <summary>
		/// Read only by AuditConditionRespondEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionRespondEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(8927)
		);

		/// <summary>
		/// Backs AuditConditionAcknowledgeEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionAcknowledgeEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(8944)
		);

		/// <summary>
		/// AuditConditionConfirmEventType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionConfirmEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(8961)
		);

		/// <summary>
		/// Backs AuditConditionShelvingEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionShelvingEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11093)
		);

		/// <summary>
		/// AuditConditionSuppressionEventType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionSuppressionEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17225)
		);

		/// <summary>
		/// Backs AuditConditionSilenceEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionSilenceEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17242)
		);

		/// <summary>
		/// AuditConditionResetEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionResetEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15013)
		);

		/// <summary>
		/// Read only by AuditConditionOutOfServiceEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditConditionOutOfServiceEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17259)
		);

		/// <summary>
		/// Backs RefreshStartEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_RefreshStartEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2787)
		);

		/// <summary>
		/// RefreshEndEventType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_RefreshEndEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2788)
		);

		/// <summary>
		/// Backs RefreshRequiredEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_RefreshRequiredEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2789)
		);

		/// <summary>
		/// AlarmMetricsType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AlarmMetricsType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17279)
		);

		/// <summary>
		/// Backs ProgramStateMachineType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ProgramStateMachineType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2391)
		);

		/// <summary>
		/// ProgramTransitionEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ProgramTransitionEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2378)
		);

		/// <summary>
		/// Backs AuditProgramTransitionEventType with 11856, separate from the reordered-name field
		/// below.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditProgramTransitionEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11856)
		);

		/// <summary>
		/// Backs ProgramTransitionAuditEventType with 3806, separate from the field above.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ProgramTransitionAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(3806)
		);

		/// <summary>
		/// HistoricalDataConfigurationType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_HistoricalDataConfigurationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2318)
		);

		/// <summary>
		/// Backs HistoricalEventConfigurationType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_HistoricalEventConfigurationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32621)
		);

		/// <summary>
		/// HistoricalExternalEventSourceType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_HistoricalExternalEventSourceType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32625)
		);

		/// <summary>
		/// Backs HistoryServerCapabilitiesType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_HistoryServerCapabilitiesType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2330)
		);

		/// <summary>
		/// AuditHistoryEventUpdateEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryEventUpdateEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(2999)
		);

		/// <summary>
		/// Read only by AuditHistoryValueUpdateEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryValueUpdateEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(3006)
		);

		/// <summary>
		/// Backs AuditHistoryAnnotationUpdateEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryAnnotationUpdateEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19095)
		);

		/// <summary>
		/// AuditHistoryDeleteEventType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryDeleteEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(3012)
		);

		/// <summary>
		/// Backs AuditHistoryRawModifyDeleteEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryRawModifyDeleteEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(3014)
		);

		/// <summary>
		/// AuditHistoryAtTimeDeleteEventType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryAtTimeDeleteEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(3019)
		);

		/// <summary>
		/// Backs AuditHistoryEventDeleteEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryEventDeleteEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(3022)
		);

		/// <summary>
		/// AuditHistoryConfigurationChangeEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryConfigurationChangeEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32758)
		);

		/// <summary>
		/// Read only by AuditHistoryBulkInsertEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuditHistoryBulkInsertEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32803)
		);

		/// <summary>
		/// Backs TrustListType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TrustListType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12522)
		);

		/// <summary>
		/// TrustListOutOfDateAlarmType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TrustListOutOfDateAlarmType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19297)
		);

		/// <summary>
		/// Backs CertificateGroupType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_CertificateGroupType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12555)
		);

		/// <summary>
		/// CertificateGroupFolderType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_CertificateGroupFolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(13813)
		);

		/// <summary>
		/// Backs CertificateType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_CertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12556)
		);

		/// <summary>
		/// ApplicationCertificateType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12557)
		);

		/// <summary>
		/// Read only by HttpsCertificateType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_HttpsCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12558)
		);

		/// <summary>
		/// Backs UserCertificateType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_UserCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19323)
		);

		/// <summary>
		/// TlsCertificateType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TlsCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19324)
		);

		/// <summary>
		/// Backs TlsServerCertificateType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TlsServerCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19325)
		);

		/// <summary>
		/// TlsClientCertificateType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TlsClientCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19326)
		);

		/// <summary>
		/// Backs RsaMinApplicationCertificateType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_RsaMinApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12559)
		);

		/// <summary>
		/// RsaSha256ApplicationCertificateType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_RsaSha256ApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12560)
		);

		/// <summary>
		/// Read only by EccApplicationCertificateType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_EccApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23537)
		);

		/// <summary>
		/// Backs EccNistP256ApplicationCertificateType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_EccNistP256ApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23538)
		);

		/// <summary>
		/// EccNistP384ApplicationCertificateType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_EccNistP384ApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23539)
		);

		/// <summary>
		/// Backs EccBrainpoolP256r1ApplicationCertificateType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_EccBrainpoolP256r1ApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23540)
		);

		/// <summary>
		/// EccBrainpoolP384r1ApplicationCertificateType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_EccBrainpoolP384r1ApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23541)
		);

		/// <summary>
		/// Backs EccCurve25519ApplicationCertificateType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_EccCurve25519ApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23542)
		);

		/// <summary>
		/// EccCurve448ApplicationCertificateType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_EccCurve448ApplicationCertificateType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23543)
		);

		/// <summary>
		/// Read only by ConfigurationFileType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ConfigurationFileType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15437)
		);

		/// <summary>
		/// Backs ConfigurationUpdatedAuditEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ConfigurationUpdatedAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15541)
		);

		/// <summary>
		/// TrustListUpdateRequestedAuditEventType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TrustListUpdateRequestedAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32260)
		);

		/// <summary>
		/// Backs TrustListUpdatedAuditEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TrustListUpdatedAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12561)
		);

		/// <summary>
		/// TransactionDiagnosticsType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TransactionDiagnosticsType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32286)
		);

		/// <summary>
		/// Backs ApplicationConfigurationFolderType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ApplicationConfigurationFolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(16662)
		);

		/// <summary>
		/// ApplicationConfigurationFileType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ApplicationConfigurationFileType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15550)
		);

		/// <summary>
		/// Read only by ServerConfigurationType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ServerConfigurationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12581)
		);

		/// <summary>
		/// Backs ApplicationConfigurationType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ApplicationConfigurationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(25731)
		);

		/// <summary>
		/// CertificateUpdateRequestedAuditEventType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_CertificateUpdateRequestedAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(32306)
		);

		/// <summary>
		/// Backs CertificateUpdatedAuditEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_CertificateUpdatedAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(12620)
		);

		/// <summary>
		/// KeyCredentialConfigurationFolderType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_KeyCredentialConfigurationFolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17496)
		);

		/// <summary>
		/// Backs KeyCredentialConfigurationType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_KeyCredentialConfigurationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(18001)
		);

		/// <summary>
		/// KeyCredentialAuditEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_KeyCredentialAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(18011)
		);

		/// <summary>
		/// Read only by KeyCredentialUpdatedAuditEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_KeyCredentialUpdatedAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(18029)
		);

		/// <summary>
		/// Backs KeyCredentialDeletedAuditEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_KeyCredentialDeletedAuditEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(18047)
		);

		/// <summary>
		/// Store for the plural AuthorizationServicesConfigurationFolderType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuthorizationServicesConfigurationFolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23556)
		);

		/// <summary>
		/// Backs the singular AuthorizationServiceConfigurationType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AuthorizationServiceConfigurationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17852)
		);

		/// <summary>
		/// AggregateConfigurationType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AggregateConfigurationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(11187)
		);

		/// <summary>
		/// Backs PubSubKeyServiceType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubKeyServiceType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15906)
		);

		/// <summary>
		/// SecurityGroupFolderType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SecurityGroupFolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15452)
		);

		/// <summary>
		/// Read only by SecurityGroupType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SecurityGroupType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15471)
		);

		/// <summary>
		/// Backs PubSubKeyPushTargetType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubKeyPushTargetType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(25337)
		);

		/// <summary>
		/// PubSubKeyPushTargetFolderType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubKeyPushTargetFolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(25346)
		);

		/// <summary>
		/// Backs PublishSubscribeType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PublishSubscribeType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(14416)
		);

		/// <summary>
		/// PubSubConfigurationType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubConfigurationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(25482)
		);

		/// <summary>
		/// Backs PublishedDataSetType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PublishedDataSetType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(14509)
		);

		/// <summary>
		/// ExtensionFieldsType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ExtensionFieldsType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15489)
		);

		/// <summary>
		/// Read only by PublishedDataItemsType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PublishedDataItemsType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(14534)
		);

		/// <summary>
		/// Backs PublishedEventsType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PublishedEventsType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(14572)
		);

		/// <summary>
		/// DataSetFolderType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataSetFolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(14477)
		);

		/// <summary>
		/// Backs PubSubConnectionType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubConnectionType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(14209)
		);

		/// <summary>
		/// ConnectionTransportType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ConnectionTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17721)
		);

		/// <summary>
		/// Backs PubSubGroupType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubGroupType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(14232)
		);

		/// <summary>
		/// WriterGroupType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_WriterGroupType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17725)
		);

		/// <summary>
		/// Read only by WriterGroupTransportType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_WriterGroupTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17997)
		);

		/// <summary>
		/// Backs WriterGroupMessageType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_WriterGroupMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17998)
		);

		/// <summary>
		/// ReaderGroupType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ReaderGroupType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(17999)
		);

		/// <summary>
		/// Backs ReaderGroupTransportType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ReaderGroupTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21090)
		);

		/// <summary>
		/// ReaderGroupMessageType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ReaderGroupMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21091)
		);

		/// <summary>
		/// Backs DataSetWriterType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataSetWriterType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15298)
		);

		/// <summary>
		/// DataSetWriterTransportType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataSetWriterTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15305)
		);

		/// <summary>
		/// Read only by DataSetWriterMessageType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataSetWriterMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21096)
		);

		/// <summary>
		/// Backs DataSetReaderType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataSetReaderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15306)
		);

		/// <summary>
		/// DataSetReaderTransportType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataSetReaderTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15319)
		);

		/// <summary>
		/// Backs DataSetReaderMessageType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DataSetReaderMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21104)
		);

		/// <summary>
		/// SubscribedDataSetType's deferred id, with 15108, which is distinct from
		/// ChoiceStateType's 15109.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SubscribedDataSetType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15108)
		);

		/// <summary>
		/// Backs TargetVariablesType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_TargetVariablesType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15111)
		);

		/// <summary>
		/// SubscribedDataSetMirrorType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SubscribedDataSetMirrorType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15127)
		);

		/// <summary>
		/// Read only by SubscribedDataSetFolderType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SubscribedDataSetFolderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23795)
		);

		/// <summary>
		/// Backs StandaloneSubscribedDataSetType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_StandaloneSubscribedDataSetType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23828)
		);

		/// <summary>
		/// PubSubStatusType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubStatusType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(14643)
		);

		/// <summary>
		/// Backs PubSubDiagnosticsType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubDiagnosticsType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19677)
		);

		/// <summary>
		/// PubSubDiagnosticsRootType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubDiagnosticsRootType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19732)
		);

		/// <summary>
		/// Backs PubSubDiagnosticsConnectionType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubDiagnosticsConnectionType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19786)
		);

		/// <summary>
		/// PubSubDiagnosticsWriterGroupType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubDiagnosticsWriterGroupType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19834)
		);

		/// <summary>
		/// Read only by PubSubDiagnosticsReaderGroupType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubDiagnosticsReaderGroupType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19903)
		);

		/// <summary>
		/// Backs PubSubDiagnosticsDataSetWriterType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubDiagnosticsDataSetWriterType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19968)
		);

		/// <summary>
		/// PubSubDiagnosticsDataSetReaderType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubDiagnosticsDataSetReaderType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(20027)
		);

		/// <summary>
		/// Backs PubSubCapabilitiesType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubCapabilitiesType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23832)
		);

		/// <summary>
		/// PubSubStatusEventType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubStatusEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15535)
		);

		/// <summary>
		/// Backs PubSubTransportLimitsExceedEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubTransportLimitsExceedEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15548)
		);

		/// <summary>
		/// PubSubCommunicationFailureEventType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PubSubCommunicationFailureEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15563)
		);

		/// <summary>
		/// Read only by UadpWriterGroupMessageType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_UadpWriterGroupMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21105)
		);

		/// <summary>
		/// Backs UadpDataSetWriterMessageType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_UadpDataSetWriterMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21111)
		);

		/// <summary>
		/// UadpDataSetReaderMessageType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_UadpDataSetReaderMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21116)
		);

		/// <summary>
		/// Backs JsonWriterGroupMessageType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_JsonWriterGroupMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21126)
		);

		/// <summary>
		/// JsonDataSetWriterMessageType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_JsonDataSetWriterMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21128)
		);

		/// <summary>
		/// Backs JsonDataSetReaderMessageType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_JsonDataSetReaderMessageType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21130)
		);

		/// <summary>
		/// DatagramConnectionTransportType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DatagramConnectionTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15064)
		);

		/// <summary>
		/// Read only by DatagramWriterGroupTransportType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DatagramWriterGroupTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21133)
		);

		/// <summary>
		/// Backs DatagramDataSetReaderTransportType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_DatagramDataSetReaderTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24016)
		);

		/// <summary>
		/// BrokerConnectionTransportType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BrokerConnectionTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(15155)
		);

		/// <summary>
		/// Backs BrokerWriterGroupTransportType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BrokerWriterGroupTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21136)
		);

		/// <summary>
		/// BrokerDataSetWriterTransportType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BrokerDataSetWriterTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21138)
		);

		/// <summary>
		/// Backs BrokerDataSetReaderTransportType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BrokerDataSetReaderTransportType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21142)
		);

		/// <summary>
		/// NetworkAddressType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NetworkAddressType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21145)
		);

		/// <summary>
		/// Read only by NetworkAddressUrlType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_NetworkAddressUrlType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(21147)
		);

		/// <summary>
		/// Backs AliasNameType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AliasNameType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23455)
		);

		/// <summary>
		/// AliasNameCategoryType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_AliasNameCategoryType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(23456)
		);

		/// <summary>
		/// Backs UserManagementType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_UserManagementType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24264)
		);

		/// <summary>
		/// ProvisionableDeviceType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ProvisionableDeviceType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(26871)
		);

		/// <summary>
		/// Backs IIetfBaseNetworkInterfaceType, the double-I field, which is not
		/// Lazy_IetfBaseNetworkInterfaceType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIetfBaseNetworkInterfaceType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24148)
		);

		/// <summary>
		/// IIeeeBaseEthernetPortType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeBaseEthernetPortType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24158)
		);

		/// <summary>
		/// Read only by IIeeeAutoNegotiationStatusType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeAutoNegotiationStatusType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24233)
		);

		/// <summary>
		/// Backs IBaseEthernetCapabilitiesType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IBaseEthernetCapabilitiesType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24167)
		);

		/// <summary>
		/// IVlanIdType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IVlanIdType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(25218)
		);

		/// <summary>
		/// Backs ISrClassType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_ISrClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24169)
		);

		/// <summary>
		/// IIeeeBaseTsnStreamType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeBaseTsnStreamType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24173)
		);

		/// <summary>
		/// Backs IIeeeBaseTsnTrafficSpecificationType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeBaseTsnTrafficSpecificationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24179)
		);

		/// <summary>
		/// IIeeeBaseTsnStatusStreamType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeBaseTsnStatusStreamType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24183)
		);

		/// <summary>
		/// Read only by IIeeeTsnInterfaceConfigurationType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeTsnInterfaceConfigurationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24188)
		);

		/// <summary>
		/// Backs IIeeeTsnInterfaceConfigurationTalkerType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeTsnInterfaceConfigurationTalkerType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24191)
		);

		/// <summary>
		/// IIeeeTsnInterfaceConfigurationListenerType's holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeTsnInterfaceConfigurationListenerType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24195)
		);

		/// <summary>
		/// Backs IIeeeTsnMacAddressType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeTsnMacAddressType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24199)
		);

		/// <summary>
		/// IIeeeTsnVlanTagType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IIeeeTsnVlanTagType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24202)
		);

		/// <summary>
		/// Backs IPriorityMappingEntryType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IPriorityMappingEntryType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(24205)
		);

		/// <summary>
		/// Backs the single-I IetfBaseNetworkInterfaceType, which is separate from the double-I
		/// field above.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_IetfBaseNetworkInterfaceType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(25221)
		);

		/// <summary>
		/// PriorityMappingTableType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_PriorityMappingTableType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(25227)
		);

		/// <summary>
		/// Read only by LldpInformationType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_LldpInformationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(18973)
		);

		/// <summary>
		/// Backs LldpRemoteStatisticsType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_LldpRemoteStatisticsType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(18996)
		);

		/// <summary>
		/// LldpLocalSystemType's store.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_LldpLocalSystemType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19002)
		);

		/// <summary>
		/// Backs LldpPortInformationType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_LldpPortInformationType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19009)
		);

		/// <summary>
		/// LldpRemoteSystemType's deferred id.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_LldpRemoteSystemType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19033)
		);

		/// <summary>
		/// Backs SerializationEntityType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_SerializationEntityType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19824)
		);

		/// <summary>
		/// LogObjectType's lazy holder.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_LogObjectType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19352)
		);

		/// <summary>
		/// Read only by BaseLogEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_BaseLogEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19362)
		);

		/// <summary>
		/// Backs LogOverflowEventType.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_LogOverflowEventType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19369)
		);

		/// <summary>
		/// The final field backs LogEntryConditionClassType. Like every other field here, it is
		/// created with its factory unrun and filled on the first property read.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[JetBrains.Annotations.NotNullAttribute]
		private static readonly System.Lazy<UANodeId> Lazy_LogEntryConditionClassType = new System.Lazy<UANodeId>(() =>
			UANodeId.CreateStandard(19370)
		);
	}
}
