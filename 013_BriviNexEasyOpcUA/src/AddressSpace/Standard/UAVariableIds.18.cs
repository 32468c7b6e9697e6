namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
	#region Predefined usages
#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/*'/>
#else
	/// <summary />
#endif
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public static partial class UAVariableIds
	{
		#region By object type name

		#endregion


		#region By node name

		#endregion


		#region By NodeId

		#region Specific node IDs

		#region PubSubConnectionType

		#region PubSubConnectionType.WriterGroupName_Placeholder

		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics

		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.TotalInformation

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.TotalError

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.SubError

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_SubError/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_SubError
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_SubError.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters

		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters.StateError

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters.StateOperationalByMethod

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters.StateOperationalByParent

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters.StateOperationalFromError

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters.StatePausedByParent

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters.StateDisabledByMethod

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters.SentNetworkMessages

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_SentNetworkMessages_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters.FailedTransmissions

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_FailedTransmissions_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.Counters.EncryptionErrors

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors_Active
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors_Classification
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_Counters_EncryptionErrors_DiagnosticsLevel.Value;

		#endregion

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.Diagnostics.LiveValues

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetWriters/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetWriters
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetWriters.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetWriters/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetWriters
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetWriters.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_SecurityTokenID_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_SecurityTokenID_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_SecurityTokenID_DiagnosticsLevel.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_TimeToNextTokenID_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_TimeToNextTokenID_DiagnosticsLevel
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_Diagnostics_LiveValues_TimeToNextTokenID_DiagnosticsLevel.Value;

		#endregion

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.AddDataSetWriter_InputArguments

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_AddDataSetWriter_InputArguments/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_AddDataSetWriter_InputArguments
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_AddDataSetWriter_InputArguments.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.AddDataSetWriter_OutputArguments

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_AddDataSetWriter_OutputArguments/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_AddDataSetWriter_OutputArguments
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_AddDataSetWriter_OutputArguments.Value;

		#endregion


		#region PubSubConnectionType.WriterGroupName_Placeholder.RemoveDataSetWriter_InputArguments

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_WriterGroupName_Placeholder_RemoveDataSetWriter_InputArguments/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_WriterGroupName_Placeholder_RemoveDataSetWriter_InputArguments
			=> LazyPubSubConnectionType_WriterGroupName_Placeholder_RemoveDataSetWriter_InputArguments.Value;

		#endregion

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder

		#region PubSubConnectionType.ReaderGroupName_Placeholder.SecurityMode

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_SecurityMode/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_SecurityMode
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_SecurityMode.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.MaxNetworkMessageSize

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_MaxNetworkMessageSize/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_MaxNetworkMessageSize
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_MaxNetworkMessageSize.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.GroupProperties

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_GroupProperties/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_GroupProperties
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_GroupProperties.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Status.State

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Status_State/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Status_State
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Status_State.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics

		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.DiagnosticsLevel

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_DiagnosticsLevel
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.TotalInformation

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation_Active
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation_Classification
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.TotalError

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError_Active
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError_Classification
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.SubError

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_SubError/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_SubError
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_SubError.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.Counters

		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.Counters.StateError

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError_Active
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError_Classification
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.Counters.StateOperationalByMethod

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.Counters.StateOperationalByParent

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.Counters.StateOperationalFromError

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.Counters.StatePausedByParent

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value;

		#endregion


		#region PubSubConnectionType.ReaderGroupName_Placeholder.Diagnostics.Counters.StateDisabledByMethod

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active.Value;

#if !BRIVINEX_BASELIB_BUILTIN_DOCS
/// <include file='BriviNex.TelraFen.Dummy.xml' path='Dummy/UAVariableIds/PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification/*'/>
#else
		/// <summary />
#endif
		[global::JetBrains.Annotations.NotNull()]
		public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification
			=> LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification.Value;

		#endregion

		#endregion

		#endregion

		#endregion

		#endregion

		#endregion

		#endregion
	}
	#endregion
}
