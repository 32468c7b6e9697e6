namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
	using JetBrains.Annotations;


/// <summary>
/// Node Ids of Variables.
/// </summary>
public static partial class UAVariableIds
{
	/// <summary>
	/// Node Id of the 'EURange' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AnalogItemType_EURange
	{
		// The getter adds no logic of its own and returns whatever LazyAnalogItemType_EURange
		// yields. The NotNull attribute is a promise to code analyzers, not a runtime check, so a
		// null from the backing field would reach callers unchanged.
		get
		{
			// Reading the backing field's Value inside the getter, rather than storing the id in a
			// static field initializer, defers building the id until first use. Callers that never
			// touch this property do not pay for it.
			return LazyAnalogItemType_EURange.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EngineeringUnits' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AnalogUnitType_EngineeringUnits
	{
		// 'EngineeringUnits' appears under several owners in this class (AnalogUnitType,
		// AnalogUnitRangeType and ArrayItemType). The variable name alone does not identify the
		// node, so always pick the property by its owner prefix.
		get
		{
			return LazyAnalogUnitType_EngineeringUnits.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EngineeringUnits' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AnalogUnitRangeType_EngineeringUnits
	{
		// This id is distinct from AnalogUnitType_EngineeringUnits even though both describe a
		// variable named 'EngineeringUnits'. Swapping them addresses a different node.
		get
		{
			return LazyAnalogUnitRangeType_EngineeringUnits.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId TwoStateDiscreteType_FalseState
	{
		// TwoStateDiscreteType_FalseState and TwoStateVariableType_FalseState share the variable
		// name but belong to different owners. Each has its own backing field, so keep the prefix
		// when choosing one.
		get
		{
			return LazyTwoStateDiscreteType_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId TwoStateDiscreteType_TrueState
	{
		get
		{
			return LazyTwoStateDiscreteType_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EnumStrings' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId MultiStateDiscreteType_EnumStrings
	{
		// 'EnumStrings' appears here and under ConversionLimitEnum. These two properties read
		// separate backing fields and should not be treated as interchangeable.
		get
		{
			return LazyMultiStateDiscreteType_EnumStrings.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EnumValues' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId MultiStateValueDiscreteType_EnumValues
	{
		// Note the owner is MultiStateValueDiscreteType, not MultiStateDiscreteType. The two
		// prefixes differ by one word and lead to different backing fields.
		get
		{
			return LazyMultiStateValueDiscreteType_EnumValues.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ValueAsText' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId MultiStateValueDiscreteType_ValueAsText
	{
		get
		{
			return LazyMultiStateValueDiscreteType_ValueAsText.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InstrumentRange' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ArrayItemType_InstrumentRange
	{
		get
		{
			return LazyArrayItemType_InstrumentRange.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EURange' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ArrayItemType_EURange
	{
		// 'EURange' is exposed both here and as AnalogItemType_EURange. The ArrayItemType prefix
		// selects this owner's own field.
		get
		{
			return LazyArrayItemType_EURange.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EngineeringUnits' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ArrayItemType_EngineeringUnits
	{
		get
		{
			return LazyArrayItemType_EngineeringUnits.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Title' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ArrayItemType_Title
	{
		get
		{
			return LazyArrayItemType_Title.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'AxisScaleType' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ArrayItemType_AxisScaleType
	{
		get
		{
			return LazyArrayItemType_AxisScaleType.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'XAxisDefinition' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId YArrayItemType_XAxisDefinition
	{
		// 'XAxisDefinition' is exposed under four owners: YArrayItemType, XYArrayItemType,
		// ImageItemType and CubeItemType. Each getter reads its own backing field, so the owner
		// prefix decides which node is returned.
		get
		{
			return LazyYArrayItemType_XAxisDefinition.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'XAxisDefinition' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId XYArrayItemType_XAxisDefinition
	{
		get
		{
			return LazyXYArrayItemType_XAxisDefinition.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'XAxisDefinition' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ImageItemType_XAxisDefinition
	{
		get
		{
			return LazyImageItemType_XAxisDefinition.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'YAxisDefinition' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ImageItemType_YAxisDefinition
	{
		get
		{
			return LazyImageItemType_YAxisDefinition.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'XAxisDefinition' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId CubeItemType_XAxisDefinition
	{
		// CubeItemType is the only owner in this class with X, Y and Z axis definitions.
		// ImageItemType stops at Y, and YArrayItemType and XYArrayItemType expose only X.
		get
		{
			return LazyCubeItemType_XAxisDefinition.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'YAxisDefinition' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId CubeItemType_YAxisDefinition
	{
		get
		{
			return LazyCubeItemType_YAxisDefinition.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ZAxisDefinition' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId CubeItemType_ZAxisDefinition
	{
		get
		{
			return LazyCubeItemType_ZAxisDefinition.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'AxisDefinition' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId NDimensionArrayItemType_AxisDefinition
	{
		// This owner exposes a single 'AxisDefinition' without an axis letter. It is not one of
		// the lettered axis properties.
		get
		{
			return LazyNDimensionArrayItemType_AxisDefinition.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EnumStrings' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConversionLimitEnum_EnumStrings
	{
		get
		{
			return LazyConversionLimitEnum_EnumStrings.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'CommonName' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId SyntaxReferenceEntryType_CommonName
	{
		get
		{
			return LazySyntaxReferenceEntryType_CommonName.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Symbol' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId UnitType_Symbol
	{
		get
		{
			return LazyUnitType_Symbol.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'UnitSystem' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId UnitType_UnitSystem
	{
		get
		{
			return LazyUnitType_UnitSystem.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Discipline' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId UnitType_Discipline
	{
		get
		{
			return LazyUnitType_Discipline.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Symbol' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerUnitType_AlternativeUnits_AlternativeUnit_Placeholder_Symbol
	{
		// The segments of the name follow the path from the owning type through AlternativeUnits
		// and the AlternativeUnit placeholder down to 'Symbol'. Changing any segment names a
		// different backing field.
		get
		{
			return LazyServerUnitType_AlternativeUnits_AlternativeUnit_Placeholder_Symbol.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'UnitSystem' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerUnitType_AlternativeUnits_AlternativeUnit_Placeholder_UnitSystem
	{
		get
		{
			return LazyServerUnitType_AlternativeUnits_AlternativeUnit_Placeholder_UnitSystem.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ConversionLimit' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerUnitType_ConversionLimit
	{
		get
		{
			return LazyServerUnitType_ConversionLimit.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Symbol' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerUnitType_CoherentUnit_Symbol
	{
		// The path goes through CoherentUnit rather than the AlternativeUnit placeholder. It
		// reaches a different 'Symbol' than
		// ServerUnitType_AlternativeUnits_AlternativeUnit_Placeholder_Symbol and UnitType_Symbol.
		get
		{
			return LazyServerUnitType_CoherentUnit_Symbol.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'UnitSystem' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ServerUnitType_CoherentUnit_UnitSystem
	{
		get
		{
			return LazyServerUnitType_CoherentUnit_UnitSystem.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'LinearConversion' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlternativeUnitType_LinearConversion
	{
		get
		{
			return LazyAlternativeUnitType_LinearConversion.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'MathMLConversion' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlternativeUnitType_MathMLConversion
	{
		get
		{
			return LazyAlternativeUnitType_MathMLConversion.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'MathMLInverseConversion' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlternativeUnitType_MathMLInverseConversion
	{
		get
		{
			return LazyAlternativeUnitType_MathMLInverseConversion.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Symbol' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId QuantityType_Symbol
	{
		get
		{
			return LazyQuantityType_Symbol.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Annotation' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId QuantityType_Annotation
	{
		get
		{
			return LazyQuantityType_Annotation.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ConversionService' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId QuantityType_ConversionService
	{
		get
		{
			return LazyQuantityType_ConversionService.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Dimension' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId QuantityType_Dimension
	{
		get
		{
			return LazyQuantityType_Dimension.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Symbol' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId QuantityType_ServerUnits_ServerUnit_Placeholder_Symbol
	{
		// 'Symbol' is reachable under QuantityType in two ways: directly (QuantityType_Symbol) and
		// through the ServerUnit placeholder. This property is the placeholder path.
		get
		{
			return LazyQuantityType_ServerUnits_ServerUnit_Placeholder_Symbol.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'UnitSystem' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId QuantityType_ServerUnits_ServerUnit_Placeholder_UnitSystem
	{
		get
		{
			return LazyQuantityType_ServerUnits_ServerUnit_Placeholder_UnitSystem.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ConversionLimit' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId QuantityType_ServerUnits_ServerUnit_Placeholder_ConversionLimit
	{
		get
		{
			return LazyQuantityType_ServerUnits_ServerUnit_Placeholder_ConversionLimit.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Symbol' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId QuantityType_ServerUnits_ServerUnit_Placeholder_CoherentUnit_Symbol
	{
		// This is the deepest 'Symbol' path in the class: QuantityType, then ServerUnits, the
		// ServerUnit placeholder, CoherentUnit, and finally Symbol. Keep every segment when
		// referencing it.
		get
		{
			return LazyQuantityType_ServerUnits_ServerUnit_Placeholder_CoherentUnit_Symbol.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'UnitSystem' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId QuantityType_ServerUnits_ServerUnit_Placeholder_CoherentUnit_UnitSystem
	{
		get
		{
			return LazyQuantityType_ServerUnits_ServerUnit_Placeholder_CoherentUnit_UnitSystem.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId TwoStateVariableType_Id
	{
		// TwoStateVariableType_Id is the Id under the type itself. The many "_State_Id" properties
		// further down belong to state variables nested in condition types, and each has its own
		// field.
		get
		{
			return LazyTwoStateVariableType_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId TwoStateVariableType_TransitionTime
	{
		get
		{
			return LazyTwoStateVariableType_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EffectiveTransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId TwoStateVariableType_EffectiveTransitionTime
	{
		get
		{
			return LazyTwoStateVariableType_EffectiveTransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId TwoStateVariableType_TrueState
	{
		get
		{
			return LazyTwoStateVariableType_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId TwoStateVariableType_FalseState
	{
		get
		{
			return LazyTwoStateVariableType_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'SourceTimestamp' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionVariableType_SourceTimestamp
	{
		get
		{
			return LazyConditionVariableType_SourceTimestamp.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ConditionClassId' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_ConditionClassId
	{
		get
		{
			return LazyConditionType_ConditionClassId.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ConditionClassName' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_ConditionClassName
	{
		get
		{
			return LazyConditionType_ConditionClassName.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ConditionSubClassId' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_ConditionSubClassId
	{
		get
		{
			return LazyConditionType_ConditionSubClassId.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ConditionSubClassName' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_ConditionSubClassName
	{
		get
		{
			return LazyConditionType_ConditionSubClassName.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ConditionName' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_ConditionName
	{
		get
		{
			return LazyConditionType_ConditionName.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'BranchId' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_BranchId
	{
		get
		{
			return LazyConditionType_BranchId.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Retain' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_Retain
	{
		get
		{
			return LazyConditionType_Retain.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'SupportsFilteredRetain' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_SupportsFilteredRetain
	{
		get
		{
			return LazyConditionType_SupportsFilteredRetain.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EnabledState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_EnabledState
	{
		get
		{
			return LazyConditionType_EnabledState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_EnabledState_Id
	{
		get
		{
			return LazyConditionType_EnabledState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EffectiveDisplayName' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_EnabledState_EffectiveDisplayName
	{
		get
		{
			return LazyConditionType_EnabledState_EffectiveDisplayName.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_EnabledState_TransitionTime
	{
		get
		{
			return LazyConditionType_EnabledState_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EffectiveTransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_EnabledState_EffectiveTransitionTime
	{
		get
		{
			return LazyConditionType_EnabledState_EffectiveTransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_EnabledState_TrueState
	{
		get
		{
			return LazyConditionType_EnabledState_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_EnabledState_FalseState
	{
		get
		{
			return LazyConditionType_EnabledState_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Quality' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_Quality
	{
		get
		{
			return LazyConditionType_Quality.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'SourceTimestamp' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_Quality_SourceTimestamp
	{
		get
		{
			return LazyConditionType_Quality_SourceTimestamp.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'LastSeverity' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_LastSeverity
	{
		get
		{
			return LazyConditionType_LastSeverity.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'SourceTimestamp' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_LastSeverity_SourceTimestamp
	{
		get
		{
			return LazyConditionType_LastSeverity_SourceTimestamp.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Comment' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_Comment
	{
		get
		{
			return LazyConditionType_Comment.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'SourceTimestamp' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_Comment_SourceTimestamp
	{
		get
		{
			return LazyConditionType_Comment_SourceTimestamp.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ClientUserId' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_ClientUserId
	{
		get
		{
			return LazyConditionType_ClientUserId.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_AddComment_InputArguments
	{
		// Each 'InputArguments' id here is keyed by its owning method name (AddComment,
		// ConditionRefresh, ConditionRefresh2). Every method has its own InputArguments node, so
		// the method segment must match the call being prepared.
		get
		{
			return LazyConditionType_AddComment_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_ConditionRefresh_InputArguments
	{
		get
		{
			return LazyConditionType_ConditionRefresh_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId ConditionType_ConditionRefresh2_InputArguments
	{
		// ConditionRefresh2 is a separate method from ConditionRefresh, and its InputArguments has
		// a different id.
		get
		{
			return LazyConditionType_ConditionRefresh2_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EnabledState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_EnabledState
	{
		// EnabledState is repeated for DialogConditionType, AcknowledgeableConditionType and
		// AlarmConditionType, separately from ConditionType_EnabledState. Each owner's property
		// reads its own backing field.
		get
		{
			return LazyDialogConditionType_EnabledState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_EnabledState_Id
	{
		get
		{
			return LazyDialogConditionType_EnabledState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'DialogState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_DialogState
	{
		get
		{
			return LazyDialogConditionType_DialogState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_DialogState_Id
	{
		get
		{
			return LazyDialogConditionType_DialogState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_DialogState_TransitionTime
	{
		get
		{
			return LazyDialogConditionType_DialogState_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_DialogState_TrueState
	{
		get
		{
			return LazyDialogConditionType_DialogState_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_DialogState_FalseState
	{
		get
		{
			return LazyDialogConditionType_DialogState_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Prompt' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_Prompt
	{
		get
		{
			return LazyDialogConditionType_Prompt.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ResponseOptionSet' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_ResponseOptionSet
	{
		get
		{
			return LazyDialogConditionType_ResponseOptionSet.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'DefaultResponse' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_DefaultResponse
	{
		get
		{
			return LazyDialogConditionType_DefaultResponse.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'OkResponse' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_OkResponse
	{
		get
		{
			return LazyDialogConditionType_OkResponse.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'CancelResponse' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_CancelResponse
	{
		get
		{
			return LazyDialogConditionType_CancelResponse.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'LastResponse' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_LastResponse
	{
		get
		{
			return LazyDialogConditionType_LastResponse.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_Respond_InputArguments
	{
		get
		{
			return LazyDialogConditionType_Respond_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId DialogConditionType_Respond2_InputArguments
	{
		// Respond2 has its own InputArguments id, separate from Respond's.
		get
		{
			return LazyDialogConditionType_Respond2_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EnabledState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_EnabledState
	{
		get
		{
			return LazyAcknowledgeableConditionType_EnabledState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_EnabledState_Id
	{
		get
		{
			return LazyAcknowledgeableConditionType_EnabledState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'AckedState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_AckedState
	{
		get
		{
			return LazyAcknowledgeableConditionType_AckedState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_AckedState_Id
	{
		get
		{
			return LazyAcknowledgeableConditionType_AckedState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_AckedState_TransitionTime
	{
		get
		{
			return LazyAcknowledgeableConditionType_AckedState_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_AckedState_TrueState
	{
		get
		{
			return LazyAcknowledgeableConditionType_AckedState_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_AckedState_FalseState
	{
		get
		{
			return LazyAcknowledgeableConditionType_AckedState_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ConfirmedState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_ConfirmedState
	{
		get
		{
			return LazyAcknowledgeableConditionType_ConfirmedState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_ConfirmedState_Id
	{
		get
		{
			return LazyAcknowledgeableConditionType_ConfirmedState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_ConfirmedState_TransitionTime
	{
		get
		{
			return LazyAcknowledgeableConditionType_ConfirmedState_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_ConfirmedState_TrueState
	{
		get
		{
			return LazyAcknowledgeableConditionType_ConfirmedState_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_ConfirmedState_FalseState
	{
		get
		{
			return LazyAcknowledgeableConditionType_ConfirmedState_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_Acknowledge_InputArguments
	{
		// Acknowledge and Confirm each have their own InputArguments id, so use the one that
		// matches the method being called.
		get
		{
			return LazyAcknowledgeableConditionType_Acknowledge_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AcknowledgeableConditionType_Confirm_InputArguments
	{
		get
		{
			return LazyAcknowledgeableConditionType_Confirm_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EnabledState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_EnabledState
	{
		get
		{
			return LazyAlarmConditionType_EnabledState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_EnabledState_Id
	{
		get
		{
			return LazyAlarmConditionType_EnabledState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'ActiveState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ActiveState
	{
		get
		{
			return LazyAlarmConditionType_ActiveState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ActiveState_Id
	{
		get
		{
			return LazyAlarmConditionType_ActiveState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EffectiveDisplayName' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ActiveState_EffectiveDisplayName
	{
		// ActiveState and ConditionType_EnabledState are the only state variables here that expose
		// EffectiveDisplayName and EffectiveTransitionTime. The other states in this class expose
		// only Id, TransitionTime, TrueState and FalseState.
		get
		{
			return LazyAlarmConditionType_ActiveState_EffectiveDisplayName.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ActiveState_TransitionTime
	{
		get
		{
			return LazyAlarmConditionType_ActiveState_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'EffectiveTransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ActiveState_EffectiveTransitionTime
	{
		get
		{
			return LazyAlarmConditionType_ActiveState_EffectiveTransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ActiveState_TrueState
	{
		get
		{
			return LazyAlarmConditionType_ActiveState_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ActiveState_FalseState
	{
		get
		{
			return LazyAlarmConditionType_ActiveState_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputNode' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_InputNode
	{
		get
		{
			return LazyAlarmConditionType_InputNode.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'SuppressedState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SuppressedState
	{
		get
		{
			return LazyAlarmConditionType_SuppressedState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SuppressedState_Id
	{
		get
		{
			return LazyAlarmConditionType_SuppressedState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SuppressedState_TransitionTime
	{
		get
		{
			return LazyAlarmConditionType_SuppressedState_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SuppressedState_TrueState
	{
		get
		{
			return LazyAlarmConditionType_SuppressedState_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SuppressedState_FalseState
	{
		get
		{
			return LazyAlarmConditionType_SuppressedState_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'OutOfServiceState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_OutOfServiceState
	{
		get
		{
			return LazyAlarmConditionType_OutOfServiceState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_OutOfServiceState_Id
	{
		get
		{
			return LazyAlarmConditionType_OutOfServiceState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_OutOfServiceState_TransitionTime
	{
		get
		{
			return LazyAlarmConditionType_OutOfServiceState_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_OutOfServiceState_TrueState
	{
		get
		{
			return LazyAlarmConditionType_OutOfServiceState_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_OutOfServiceState_FalseState
	{
		get
		{
			return LazyAlarmConditionType_OutOfServiceState_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'CurrentState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_CurrentState
	{
		// ShelvingState is reached only through its children (CurrentState, LastTransition,
		// UnshelveTime and method arguments). No property in this class returns the ShelvingState
		// node itself.
		get
		{
			return LazyAlarmConditionType_ShelvingState_CurrentState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_CurrentState_Id
	{
		get
		{
			return LazyAlarmConditionType_ShelvingState_CurrentState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'LastTransition' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_LastTransition
	{
		get
		{
			return LazyAlarmConditionType_ShelvingState_LastTransition.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_LastTransition_Id
	{
		get
		{
			return LazyAlarmConditionType_ShelvingState_LastTransition_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_LastTransition_TransitionTime
	{
		get
		{
			return LazyAlarmConditionType_ShelvingState_LastTransition_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'UnshelveTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_UnshelveTime
	{
		get
		{
			return LazyAlarmConditionType_ShelvingState_UnshelveTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_TimedShelve_InputArguments
	{
		// TimedShelve and TimedShelve2 are separate methods whose InputArguments ids differ.
		// Unshelve2 and OneShotShelve2 follow the same pattern.
		get
		{
			return LazyAlarmConditionType_ShelvingState_TimedShelve_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_TimedShelve2_InputArguments
	{
		get
		{
			return LazyAlarmConditionType_ShelvingState_TimedShelve2_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_Unshelve2_InputArguments
	{
		get
		{
			return LazyAlarmConditionType_ShelvingState_Unshelve2_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'InputArguments' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_ShelvingState_OneShotShelve2_InputArguments
	{
		get
		{
			return LazyAlarmConditionType_ShelvingState_OneShotShelve2_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'SuppressedOrShelved' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SuppressedOrShelved
	{
		get
		{
			return LazyAlarmConditionType_SuppressedOrShelved.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'MaxTimeShelved' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_MaxTimeShelved
	{
		get
		{
			return LazyAlarmConditionType_MaxTimeShelved.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'AudibleEnabled' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_AudibleEnabled
	{
		get
		{
			return LazyAlarmConditionType_AudibleEnabled.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'AudibleSound' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_AudibleSound
	{
		get
		{
			return LazyAlarmConditionType_AudibleSound.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'SilenceState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SilenceState
	{
		get
		{
			return LazyAlarmConditionType_SilenceState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SilenceState_Id
	{
		get
		{
			return LazyAlarmConditionType_SilenceState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SilenceState_TransitionTime
	{
		get
		{
			return LazyAlarmConditionType_SilenceState_TransitionTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TrueState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SilenceState_TrueState
	{
		get
		{
			return LazyAlarmConditionType_SilenceState_TrueState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FalseState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_SilenceState_FalseState
	{
		get
		{
			return LazyAlarmConditionType_SilenceState_FalseState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'OnDelay' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_OnDelay
	{
		get
		{
			return LazyAlarmConditionType_OnDelay.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'OffDelay' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_OffDelay
	{
		get
		{
			return LazyAlarmConditionType_OffDelay.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'FirstInGroupFlag' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_FirstInGroupFlag
	{
		get
		{
			return LazyAlarmConditionType_FirstInGroupFlag.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'LatchedState' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_LatchedState
	{
		// LatchedState exposes Id and TransitionTime but, unlike most states here, no TrueState or
		// FalseState property.
		get
		{
			return LazyAlarmConditionType_LatchedState.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'Id' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_LatchedState_Id
	{
		get
		{
			return LazyAlarmConditionType_LatchedState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the 'TransitionTime' Variable.
	/// </summary>
	[NotNull]
	public static UANodeId AlarmConditionType_LatchedState_TransitionTime
	{
		get
		{
			return LazyAlarmConditionType_LatchedState_TransitionTime.Value;
		}
	}
}
}
