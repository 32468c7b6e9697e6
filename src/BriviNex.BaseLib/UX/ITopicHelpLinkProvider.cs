using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.UX;

/// <summary>
/// The interface of a help link provider for named topics.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[InterfaceCompositor(typeof(TopicHelpLinkProviderCompositor))]
public interface ITopicHelpLinkProvider
{
	/// <summary>
	/// Gets the relevant help links for the particular topic.
	/// </summary>
	/// <param name="topicName">
	/// Name of the topic.
	/// </param>
	/// <param name="cultureName">
	/// Culture name.
	/// </param>
	/// <returns>
	/// Enumerable collection of strings, each representing one URL. Can return an empty enumerable
	/// if no help links are found.
	/// </returns>
	[NotNull]
	IEnumerable<string> FindHelpLinks(
		[NotNull] string topicName,
		[NotNull] string cultureName);
}
