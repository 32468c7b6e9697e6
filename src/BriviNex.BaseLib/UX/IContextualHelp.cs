using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.UX;

/// <summary>
/// Shows help related to objects (such as types and members) and to named topics.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IContextualHelp
{
	/// <summary>
	/// Determines whether help can be shown for the specified help descriptor.
	/// </summary>
	/// <param name="serviceProvider">The service provider of the calling context.</param>
	/// <param name="helpDescriptor">The object the help is wanted for.</param>
	/// <returns><c>true</c> if help can be shown; otherwise, <c>false</c>.</returns>
	bool CanShowHelpFor([NotNull] IServiceProvider serviceProvider, [NotNull] object helpDescriptor);

	/// <summary>
	/// Determines whether help can be shown for the specified topic.
	/// </summary>
	/// <param name="serviceProvider">The service provider of the calling context.</param>
	/// <param name="topicName">Name of the topic.</param>
	/// <returns><c>true</c> if help can be shown; otherwise, <c>false</c>.</returns>
	bool CanShowTopicHelp([NotNull] IServiceProvider serviceProvider, [NotNull] string topicName);

	/// <summary>
	/// Shows help for the specified help descriptor.
	/// </summary>
	/// <param name="serviceProvider">The service provider of the calling context.</param>
	/// <param name="helpDescriptor">The object the help is wanted for.</param>
	void ShowHelpFor([NotNull] IServiceProvider serviceProvider, [NotNull] object helpDescriptor);

	/// <summary>
	/// Shows help for the specified topic.
	/// </summary>
	/// <param name="serviceProvider">The service provider of the calling context.</param>
	/// <param name="topicName">Name of the topic.</param>
	void ShowTopicHelp([NotNull] IServiceProvider serviceProvider, [NotNull] string topicName);
}
