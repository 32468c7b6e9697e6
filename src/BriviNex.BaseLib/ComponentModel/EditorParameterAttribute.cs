namespace BriviNex.BaseLib.ComponentModel;

/// <summary>
/// Sets one property of the editor parameters (such as <c>BriviNex.BaseLib.Design.CollectionEditorParameters</c>)
/// that a designer uses when editing the marked type. Apply the attribute once for each property to set.
/// </summary>
/// <example>
/// <c>[EditorParameter(typeof(CollectionEditorParameters), "SupportOrdering", false)]</c>
/// </example>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Property,
	AllowMultiple = true, Inherited = true)]
[ComVisible(false)]
public sealed class EditorParameterAttribute : Attribute
{
	/// <summary>
	/// Initializes a new instance of the attribute.
	/// </summary>
	/// <param name="parametersType">The type of the editor parameters object.</param>
	/// <param name="propertyName">The name of the property of the editor parameters object.</param>
	/// <param name="value">The value to set to the property.</param>
	public EditorParameterAttribute([NotNull] Type parametersType, [NotNull] string propertyName, [CanBeNull] object? value)
	{
		ParametersType = parametersType;
		PropertyName = propertyName;
		Value = value;
	}

	/// <summary>
	/// The type of the editor parameters object.
	/// </summary>
	[NotNull]
	public Type ParametersType { get; }

	/// <summary>
	/// The name of the property of the editor parameters object.
	/// </summary>
	[NotNull]
	public string PropertyName { get; }

	/// <summary>
	/// The value to set to the property.
	/// </summary>
	[CanBeNull]
	public object? Value { get; }

	/// <summary>
	/// Multiple attributes of this type (one for each property) can be applied to one element.
	/// </summary>
	public override object TypeId => this;
}
