using System.ComponentModel;
using System.Drawing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Extensions;

/// <summary>
/// Finds the presentation attributes (display name, description, toolbox bitmap) in an attribute collection, such as
/// the one a <see cref="BriviNex.BaseLib.Metatypes.DynamicChoiceType"/> keeps for each of its choices.
/// </summary>
public static class AttributeCollectionExtension
{
	/// <summary>
	/// Returns the display name given by a <see cref="DisplayNameAttribute"/>, or <c>null</c> when the collection has none.
	/// </summary>
	[CanBeNull]
	public static string FindDisplayName([NotNull] this AttributeCollection attributeCollection)
	{
		var attribute = attributeCollection[typeof(DisplayNameAttribute)] as DisplayNameAttribute;
		return (attribute is null || attribute.IsDefaultAttribute()) ? null : attribute.DisplayName;
	}

	/// <summary>
	/// Returns the description given by a <see cref="DescriptionAttribute"/>, or <c>null</c> when the collection has none.
	/// </summary>
	[CanBeNull]
	public static string FindDescription([NotNull] this AttributeCollection attributeCollection)
	{
		var attribute = attributeCollection[typeof(DescriptionAttribute)] as DescriptionAttribute;
		return (attribute is null || attribute.IsDefaultAttribute()) ? null : attribute.Description;
	}

	/// <summary>
	/// Returns the image of the <see cref="ToolboxBitmapAttribute"/> for the given component, or <c>null</c> when the
	/// collection has none.
	/// </summary>
	[CanBeNull]
	public static Image FindToolboxBitmapImage([NotNull] this AttributeCollection attributeCollection, [CanBeNull] object component)
	{
		var attribute = attributeCollection[typeof(ToolboxBitmapAttribute)] as ToolboxBitmapAttribute;
		return (attribute is null || attribute.IsDefaultAttribute()) ? null : attribute.GetImage(component);
	}
}
