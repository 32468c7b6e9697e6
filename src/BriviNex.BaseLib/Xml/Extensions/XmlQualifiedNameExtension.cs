/*
 * Adds an XmlQualifiedName extension that builds a copy from its Name and Namespace.
 */
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Xml.Extensions;

/// <summary>
/// Contains extension methods for <see cref="XmlQualifiedName"/>.
/// </summary>
[ComVisible(false)]
public static class XmlQualifiedNameExtension
{
	/// <summary>
	/// The copy is a new object, so it is never reference-equal to the source, though its Name and
	/// Namespace match.
	/// </summary>
	[NotNull]
	public static XmlQualifiedName Clone([NotNull] this XmlQualifiedName xmlQualifiedName)
	{
		// Validate arguments
		Always.RequiresNotNull(xmlQualifiedName, nameof(xmlQualifiedName));

		// Return
		return new XmlQualifiedName(xmlQualifiedName.Name, xmlQualifiedName.Namespace);
	}
}
