/*
 * Turns a help descriptor into a topic name and asks the topic provider for links. FindHelpLinks
 * accepts MemberDescriptor, MemberLocator, Type and TypeLocator, wrapping the first and third in
 * locators so derived classes only build names from locators. Any other descriptor type, or a null
 * name from a derived class, returns an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.UX
{

[CLSCompliantAttribute(true)]
[ComVisibleAttribute(false)]
public abstract class GeneralizedHelpLinkProviderBase : IGeneralizedHelpLinkProvider
{
	#region Construction

	protected GeneralizedHelpLinkProviderBase([NotNull] ITopicHelpLinkProvider topicHelpLinkProvider)
	{
		Always.RequiresNotNull(topicHelpLinkProvider, nameof(topicHelpLinkProvider));

		_topicHelpLinkProvider = topicHelpLinkProvider;
	}

	#endregion

	#region IGeneralizedHelpLinkProvider methods

	public IEnumerable<string> FindHelpLinks(object helpDescriptor, string cultureName)
	{
		Always.RequiresNotNull(helpDescriptor, nameof(helpDescriptor));
		Always.RequiresNotNull(cultureName, nameof(cultureName));

		string topicName = null;
		switch (helpDescriptor)
		{
			// MemberLocator derives from TypeLocator, so its case has to come before the
			// TypeLocator case to be reached.
			case MemberDescriptor memberDescriptor:
				topicName = FindMemberTopicName(new MemberLocator(memberDescriptor));
				break;

			case MemberLocator memberLocator:
				topicName = FindMemberTopicName(memberLocator);
				break;

			case Type type:
				topicName = FindTypeTopicName(new TypeLocator(type));
				break;

			case TypeLocator typeLocator:
				topicName = FindTypeTopicName(typeLocator);
				break;
		}

		// Null means the derived class could not name a topic, for example for a type without a
		// full name, so no lookup is made.
		if (topicName is null) return Array.Empty<string>();

		return _topicHelpLinkProvider.FindHelpLinks(topicName, cultureName);
	}
	#endregion

	#region Abstract methods

	[CanBeNull]
	protected abstract string FindMemberTopicName([NotNull] MemberLocator memberLocator);

	[CanBeNull]
	protected abstract string FindTypeTopicName([NotNull] TypeLocator typeLocator);
	#endregion

	#region Private Fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly ITopicHelpLinkProvider _topicHelpLinkProvider;
	#endregion
}

}
