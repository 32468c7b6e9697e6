/*
 * Builds topic names for the product's own documentation from type and member locators, and the
 * base class passes them to the topic provider given at construction. A type becomes
 * "assembly~full type name"; a member adds "~member", with any dots in the member name turned into
 * underscores.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.UX
{
[CLSCompliantAttribute(true)]
[ComVisibleAttribute(false)]
public class DocThatGeneralizedHelpLinkProvider : GeneralizedHelpLinkProviderBase
{
	#region Construction

	public DocThatGeneralizedHelpLinkProvider([NotNull] ITopicHelpLinkProvider topicHelpLinkProvider)
		: base(Always.PassThroughNonNull(topicHelpLinkProvider, nameof(topicHelpLinkProvider)))
	{
	}

	#endregion

	#region Overridden methods

	protected override string FindMemberTopicName(MemberLocator memberLocator)
	{
		Always.RequiresNotNull(memberLocator, nameof(memberLocator));

		// A MemberLocator is also a TypeLocator, so the type part is built the same way: assembly
		// BriviNex.BaseLib, type BriviNex.BaseLib.UX.MemberLocator and member Clone give
		// "BriviNex.BaseLib~BriviNex.BaseLib.UX.MemberLocator~Clone".
		var typeTopicName = FindTypeTopicName(memberLocator);
		if (typeTopicName is null) return null;

		var memberTopicNameSuffix = memberLocator.MemberName.Replace('.', '_');
		return $"{typeTopicName}~{memberTopicNameSuffix}";
	}

	protected override string FindTypeTopicName(TypeLocator typeLocator)
	{
		Always.RequiresNotNull(typeLocator, nameof(typeLocator));

		var typeFullName = typeLocator.TypeFullName;
		// Without a type name no topic can be formed, and the null makes the base return no links.
		if (string.IsNullOrEmpty(typeFullName)) return null;

		return $"{typeLocator.AssemblyName}~{typeFullName}";
	}
	#endregion
}

}
