using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.BaseLib.Xml.Linq.Extensions;

/// <summary>
/// Contains extension methods for <see cref="XElement"/>.
/// </summary>
[ComVisible(false)]
public static class XElementExtension
{
	/// <summary>
	/// Rewrites default namespace declarations (xmlns="...") on this element and its descendants
	/// into prefixed ones, using the prefix-to-namespace pairs given. Prefix declarations are only
	/// ever added on this element, never on descendants.
	/// </summary>
	public static void ApplyNamespaces([NotNull] this XElement xElement,
		[ElementsNotNull] [NotNull] IDictionary<string, XNamespace> xNamespaceDictionary)
	{
		// Validate arguments
		Always.RequiresNotNull(xElement, nameof(xElement));
		Always.RequiresAllNotNull(xNamespaceDictionary, nameof(xNamespaceDictionary));

		// Create a reverse dictionary from namespace to prefix
		var nameByNamespaceDictionary = new Dictionary<XNamespace, string>();
		foreach (var pair in xNamespaceDictionary)
		{
			var localName = pair.Key;
			var @namespace = pair.Value;
			// When several prefixes map to the same namespace, the first one enumerated wins;
			// later duplicates are ignored.
			if (!nameByNamespaceDictionary.ContainsKeyWithCheck(@namespace))
				nameByNamespaceDictionary.AddNew(@namespace, localName);
		}

		// Traverse all descendants
		var unresolvedNamespaceNameSet = new HashSet<string>();
		// DescendantsAndSelf is lazy, so removing xmlns attributes inside this loop is fine, but
		// adding attributes is deferred until after it.
		foreach (var xDescendant in xElement.DescendantsAndSelf())
		{
			// Get xmlns attribute, if any
			var xXmlns = xDescendant.Attribute(("xmlns"));
			if (xXmlns is not null)
			{
				// Get its value
				var namespaceText = xXmlns.Value;

				// See if it has a matching prefix
				if (nameByNamespaceDictionary.TryGetValue(namespaceText, out var localName))
				{
					// Check if the corresponding xmlns:name attribute exists
					var xNamespaceDeclaration = xElement.Attribute(XNamespace.Xmlns + localName);
					if (xNamespaceDeclaration is null)
					{
						// Remember the item to add at the root
						unresolvedNamespaceNameSet.Add(localName);
					}
					// When the root already binds the prefix to a different namespace, the default
					// declaration is kept to avoid rebinding the element to a wrong namespace.
					if (xNamespaceDeclaration is null || xNamespaceDeclaration.Value == namespaceText)
					{
						// Remove the attribute (xmlns="...") so that the prefixed version applies
						xXmlns.Remove();
					}
				}
			}
		}

		// Add unresolved namespaces
		foreach (var localName in unresolvedNamespaceNameSet)
		{
			// The indexer cannot miss: every name in the set came from a value of this same
			// dictionary.
			var xNamespace = xNamespaceDictionary[localName];
			xElement.Add(new XAttribute(XNamespace.Xmlns + localName, xNamespace));
		}
	}

	[NotNull]
	public static string AttributeValue([NotNull] this XElement xElement, [NotNull] XName xName)
	{
		// Validate arguments
		Always.RequiresNotNull(xElement, nameof(xElement));
		Always.RequiresNotNull(xName, nameof(xName));

		// Get the attribute
		var xAttribute = xElement.Attribute(xName);
		// A missing attribute throws; an attribute that is present with an empty value returns an
		// empty string.
		if (xAttribute is null)
			throw new CustomException($"The required '{xName}' attribute is missing.").SetErrorId("BriviNex.{95A729AC}");

		// Return its value
		return xAttribute.Value;
	}

	/// <summary>
	/// Returns null only when the attribute is absent, so callers can tell a missing attribute from
	/// an empty one.
	/// </summary>
	[CanBeNull]
	public static string AttributeValueOrDefault([NotNull] this XElement xElement, [NotNull] XName xName)
	{
		// Validate arguments
		Always.RequiresNotNull(xElement, nameof(xElement));
		Always.RequiresNotNull(xName, nameof(xName));

		// Get and return the attribute
		return xElement.Attribute(xName)?.Value;
	}

	/// <summary>
	/// Only direct children are searched, and the first match in document order is returned.
	/// </summary>
	[NotNull]
	public static XElement FirstElement([NotNull] this XElement xElement, [NotNull] XName xName)
	{
		// Validate arguments
		Always.RequiresNotNull(xElement, nameof(xElement));
		Always.RequiresNotNull(xName, nameof(xName));

		// Get the element
		var xElementResult = xElement.Elements(xName).FirstOrDefault();

		// Check for missing element
		if (xElementResult is null)
			throw new CustomException($"The required '{xName}' element is missing.").SetErrorId("BriviNex.{C459E01E}");

		//Return what we've got
		return xElementResult;
	}

	/// <summary>
	/// Gets a dictionary of namespaces declared in this XML element.
	/// </summary>
	/// <param name="xElement">The XML element (node).</param>
	/// <returns>A dictionary, where the element key is the name of the namespace prefix (or String.Empty if default prefix), and the corresponding element value is the namespace URI.</returns>
	[ElementsNotNull]
	[NotNull]
	public static Dictionary<string, XNamespace> GetNamespaces([NotNull] this XElement xElement)
	{
		// Validate arguments
		Always.RequiresNotNull(xElement, nameof(xElement));

		// Default namespace declarations are left out, so the result holds prefixed declarations
		// only.
		return xElement.GetNamespaces(false);
	}

	/// <summary>
	/// Gets a dictionary of namespaces declared in this XML element.
	/// </summary>
	/// <param name="xElement">The XML element (node).</param>
	/// <param name="includeDefaultNamespace">A Boolean value indicating whether to include the default namespace declaration (xmlns="...")</param>
	/// <returns>A dictionary, where the element key is the name of the namespace prefix (or String.Empty if default prefix), and the corresponding element value is the namespace URI.</returns>
	[ElementsNotNull]
	[NotNull]
	public static Dictionary<string, XNamespace> GetNamespaces([NotNull] this XElement xElement, bool includeDefaultNamespace)
	{
		// Validate arguments
		Always.RequiresNotNull(xElement, nameof(xElement));

		// Return
		return xElement.Attributes()
			.Where((xAttribute) => xAttribute.IsNamespaceDeclaration
				&& (includeDefaultNamespace || xAttribute.Name.Namespace != XNamespace.None))
			.GroupBy(
				(xAttribute) => xAttribute.Name.Namespace == XNamespace.None
					? string.Empty
					: xAttribute.Name.LocalName,
				(xAttribute) => XNamespace.Get(xAttribute.Value))
			.ToDictionary((grouping) => grouping.Key, (grouping) => grouping.First());
	}

	/// <summary>
	/// Determines whether an attribute with the specified name exists, and its value satisfies the specified predicate.
	/// </summary>
	public static bool HasAttributeValueThat([NotNull] this XElement xElement,
		[NotNull] XName xAttributeName, [NotNull] Predicate<string> attributeValuePredicate)
	{
		// Validate arguments
		Always.RequiresNotNull(xElement, nameof(xElement));
		Always.RequiresNotNull(xAttributeName, nameof(xAttributeName));
		Always.RequiresNotNull(attributeValuePredicate, nameof(attributeValuePredicate));

		// Get the attribute
		var xAttribute = xElement.Attribute(xAttributeName);
		// A missing attribute counts as a failed test, so the predicate never sees null.
		if (xAttribute is null)
			return false;

		// Evaluate the predicate
		var result = attributeValuePredicate(xAttribute.Value);

		// Return the result
		return result;
	}
}
