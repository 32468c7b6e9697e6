using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xml;

/// <summary>
/// Formats XML qualified names in the Clark notation, "{namespace}name".
/// </summary>
[ComVisible(false)]
public static class ClarkNotation
{
	/// <summary>
	/// Formats an XML qualified name in the Clark notation.
	/// </summary>
	/// <param name="qualifiedName">The qualified name.</param>
	/// <returns>"{namespace}name", or just the name when the namespace is empty.</returns>
	[NotNull]
	public static string Format([NotNull] XmlQualifiedName qualifiedName)
	{
		Always.RequiresNotNull(qualifiedName, nameof(qualifiedName));

		return string.IsNullOrEmpty(qualifiedName.Namespace)
			? qualifiedName.Name
			: "{" + qualifiedName.Namespace + "}" + qualifiedName.Name;
	}
}
