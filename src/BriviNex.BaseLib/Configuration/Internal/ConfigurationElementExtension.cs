/*
 * Reaches the non-public Properties collection and string indexer of ConfigurationElement through
 * reflection, so that values can be read by name from elements of any class. FindItem first checks
 * that the name is declared and returns null if it is not. GetItem calls the indexer without that
 * check.
 */
using System.Reflection;

namespace BriviNex.BaseLib.Configuration.Internal;

internal static class ConfigurationElementExtension
{
	/// <summary>
	/// Both lookups run once when the type is initialized. The second one selects the indexer that
	/// returns object and takes exactly one string parameter.
	/// </summary>
	[NotNull] public static readonly PropertyInfo PropertiesPropertyInfo = typeof(ConfigurationElement).GetProperty("Properties", BindingFlags.Instance | BindingFlags.NonPublic);
	[NotNull] public static readonly PropertyInfo ItemPropertyInfo = typeof(ConfigurationElement).GetProperty("Item", BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(object), new Type[] { typeof(string) }, null);

	#region Public Static Methods

	[CanBeNull]
	public static object FindItem([NotNull] this ConfigurationElement configurationElement, [CanBeNull] string propertyName)
	{
		var properties = (ConfigurationPropertyCollection) PropertiesPropertyInfo.GetValue(configurationElement);
		if (!properties.Contains(propertyName))
			return null;

		// Use the item property (but only if the property is defined, because this throws exception if not).
		return ItemPropertyInfo.GetValue(configurationElement, new object[] { propertyName });
	}

	[CanBeNull]
	public static object GetItem([NotNull] this ConfigurationElement configurationElement, [CanBeNull] string propertyName)
	{
		return ItemPropertyInfo.GetValue(configurationElement, new object[] { propertyName });
	}

	#endregion
}
