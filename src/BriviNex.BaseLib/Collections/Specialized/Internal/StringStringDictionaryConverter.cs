using System.ComponentModel.Design.Serialization;

namespace BriviNex.BaseLib.Collections.Specialized.Internal;

/// <summary>
/// A type converter for <see cref="StringStringDictionary"/> that can also create an instance descriptor (used in
/// designer serialization) for it.
/// </summary>
[ComVisible(false)]
internal class StringStringDictionaryConverter : ExpandableObjectConverter
{
	/// <inheritdoc />
	public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
	{
		if (destinationType == typeof(InstanceDescriptor))
			return true;
		return base.CanConvertTo(context, destinationType);
	}

	/// <inheritdoc />
	public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
	{
		if ((value != null) && !(value is StringStringDictionary))
			throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
				"The value passed to a type converter is not a StringStringDictionary, but a '{0}'.", value.GetType()), nameof(value));

		if (destinationType == typeof(InstanceDescriptor))
		{
			if (value == null)
				return string.Empty;

			var dictionary = (StringStringDictionary)value;
			// A non-empty dictionary is rebuilt from its key list and value list; an empty one with the
			// parameterless constructor.
			if (dictionary.Count > 0)
			{
				ConstructorInfo constructorInfo = typeof(StringStringDictionary).GetConstructor(
					new[] { typeof(IReadOnlyList<string>), typeof(IReadOnlyList<string>) });
				return new InstanceDescriptor(constructorInfo, new object[] { dictionary.Keys.ToArray(), dictionary.Values.ToArray() });
			}
			return new InstanceDescriptor(typeof(StringStringDictionary).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
