using System.ComponentModel.Design.Serialization;

namespace BriviNex.BaseLib.Collections.Specialized.Internal;

/// <summary>
/// A type converter for <see cref="StringSet"/> that can also create an instance descriptor (used in designer
/// serialization) for it.
/// </summary>
[ComVisible(false)]
internal class StringSetConverter : ExpandableObjectConverter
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
		if ((value != null) && !(value is StringSet))
			throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.StringSetConverter_ConvertTo_NotAStringSet, value.GetType()), nameof(value));

		if (destinationType == typeof(InstanceDescriptor))
		{
			if (value == null)
				return string.Empty;

			var stringSet = (StringSet)value;
			// A non-empty set is rebuilt from its elements; an empty one with the parameterless constructor.
			if (stringSet.Count > 0)
			{
				ConstructorInfo constructorInfo = typeof(StringSet).GetConstructor(new[] { typeof(IEnumerable<string>) });
				return new InstanceDescriptor(constructorInfo, new object[] { stringSet.ToArray() });
			}
			return new InstanceDescriptor(typeof(StringSet).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
