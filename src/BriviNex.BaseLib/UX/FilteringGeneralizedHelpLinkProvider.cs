/*
 * Wraps another generalized help provider and forwards a lookup only when the descriptor's
 * namespace matches a regular expression; otherwise it yields no links. The namespace comes from a
 * member's component type, from a Type, or from a TypeLocator, which also covers MemberLocator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.UX
{

internal class FilteringGeneralizedHelpLinkProvider : IGeneralizedHelpLinkProvider
{
	public FilteringGeneralizedHelpLinkProvider([NotNull] IGeneralizedHelpLinkProvider innerGeneralizedHelpLinkProvider, [NotNull] string namespaceRegexPattern)
	{
		_innerGeneralizedHelpLinkProvider = innerGeneralizedHelpLinkProvider;
		_namespaceRegexPattern = namespaceRegexPattern;
	}

	[CanBeNull]
	private static string GetNamespace([NotNull] object helpDescriptor)
	{
		// Members are checked first because their namespace is the one of the type they belong to.
		if (helpDescriptor is MemberDescriptor memberDescriptor)
		{
			var memberType = memberDescriptor.GetComponentType();
			if (memberType is null) return null;

			return memberType.Namespace;
		}

		// Types in the global namespace have a null Namespace and are therefore never forwarded.
		var type = helpDescriptor as Type;
		if (type is not null) return type.Namespace;

		var typeLocator = helpDescriptor as TypeLocator;
		if (typeLocator is not null) return typeLocator.TypeNamespace;

		// Any other descriptor, including null, has no namespace and gets no links.
		return null;
	}

	#region IGeneralizedHelpLinkProvider methods

	public IEnumerable<string> FindHelpLinks(object helpDescriptor, string cultureName)
	{
		var typeNamespace = GetNamespace(helpDescriptor);
		// IsMatch succeeds on a match anywhere in the namespace string unless the pattern itself
		// anchors with ^ and $.
		if ((typeNamespace is null) || !Regex.IsMatch(typeNamespace, _namespaceRegexPattern)) return Array.Empty<string>();

		return _innerGeneralizedHelpLinkProvider.FindHelpLinks(helpDescriptor, cultureName);
	}
	#endregion

	#region Private Fields

	[NotNull]
	private readonly IGeneralizedHelpLinkProvider _innerGeneralizedHelpLinkProvider;

	[NotNull]
	private readonly string _namespaceRegexPattern;
	#endregion
}

}
