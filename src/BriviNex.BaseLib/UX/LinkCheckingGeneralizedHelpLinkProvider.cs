using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Net.Internal;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.UX
{

/// <summary>
///  Checks links to make sure they point at a file that actually exists. Filters out the links that do not exist.
/// </summary>
[CLSCompliantAttribute(true)]
internal class LinkCheckingGeneralizedHelpLinkProvider : IGeneralizedHelpLinkProvider
{
	#region Construction

	/// <summary>
	/// Every link is checked against the network while the sequence is enumerated, and each
	/// enumeration checks again.
	/// </summary>
	public LinkCheckingGeneralizedHelpLinkProvider([NotNull] IGeneralizedHelpLinkProvider innerGeneralizedHelpLinkProvider)
	{
		_innerGeneralizedHelpLinkProvider = innerGeneralizedHelpLinkProvider;
	}
	#endregion

	#region IGeneralizedHelpLinkProvider methods

	public IEnumerable<string> FindHelpLinks(object helpDescriptor, string cultureName)
	{
		var foundLinks = _innerGeneralizedHelpLinkProvider.FindHelpLinks(helpDescriptor, cultureName);
		// Lazy: a link is only checked when the caller reaches it.
		return foundLinks.Where(link => WebUtilities.RemoteFileExists(link));
	}
	#endregion

	#region Private Fields

	[NotNull]
	private readonly IGeneralizedHelpLinkProvider _innerGeneralizedHelpLinkProvider;
	#endregion // Private Fields
}

}
