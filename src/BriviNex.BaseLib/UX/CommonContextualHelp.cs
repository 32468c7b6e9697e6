/*
 * Opens online help pages for code elements and named topics through an internet-viewing service
 * taken from the interaction provider. The constructor builds two link sources once. One is a
 * topic source made from branding settings and the application assembly's branch. The other turns
 * types and members into topic names, sending BriviNex namespaces to that topic source and
 * Microsoft or System namespaces to the .NET provider. The Can methods answer whether help is
 * possible, and the Show methods open the first link found; without the viewing service each
 * method returns false or does nothing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.UX.Extensions;

// ReSharper disable CheckNamespace

namespace BriviNex.BaseLib.UX
{

[CLSCompliantAttribute(true)]
[ComVisibleAttribute(false)]
public class CommonContextualHelp : IContextualHelp
{
	#region Construction

	public CommonContextualHelp([NotNull] Interaction.IInteractionProvider interactionProvider)
	{
		Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));

		_interactionProvider = interactionProvider;

		// GetService<T> yields null when no IInternetInteraction is registered; that null is kept
		// and makes each public method below return false or return early.
		_internetInteraction = interactionProvider.GetService<Interaction.IInternetInteraction>();

		// We know what we have at the time of writing this, as we are the product, but still by using configuration,
		//  we are prepared for future "branding" even in this new scenario(!!!!).

		var vendorIdentifier = Configuration.ConfigurationManagerUtilities.SafeGetStringSetting("Branding.VendorIdentifier") ?? "";
		var productIdentifier = Configuration.ConfigurationManagerUtilities.SafeGetStringSetting("Branding.ProductIdentifier") ?? "";
		// Missing settings, a missing application assembly or a missing branch all fall back to
		// empty strings, so CreateStandard gets no null parts here.
		var productVersionBranch = Reflection.Utilities.AssemblyUtilities.ApplicationAssembly?.GetAssemblyBranch() ?? "";
		var productName = Configuration.ConfigurationManagerUtilities.SafeGetStringSetting("Branding.ProductName") ?? "";

		var productTopicHelpLinkProviderCompositor = new TopicHelpLinkProviderCompositor();
		// Two candidates for the same guide are added: the first uses this build's branch, the
		// second the fixed "Latest" branch.
		productTopicHelpLinkProviderCompositor.Add(DocThatTopicHelpLinkProvider.CreateStandard(vendorIdentifier, productIdentifier,
			productVersionBranch, productName, "User's Guide and Reference"));
		productTopicHelpLinkProviderCompositor.Add(DocThatTopicHelpLinkProvider.CreateStandard(vendorIdentifier, productIdentifier,
			"Latest", productName, "User's Guide and Reference"));
		_productTopicHelpLinkProvider = productTopicHelpLinkProviderCompositor;

		var generalizedHelpLinkProvider = new GeneralizedHelpLinkProviderCompositor();
		// Each provider is limited by the namespace pattern passed to Filter, so BriviNex names
		// resolve against the product guide built above and Microsoft or System names against the
		// .NET provider.
		generalizedHelpLinkProvider.Add(new DocThatGeneralizedHelpLinkProvider(_productTopicHelpLinkProvider)
			.Filter(@"BriviNex(\..*)?"));
		generalizedHelpLinkProvider.Add(new DotNetGeneralizedHelpLinkProvider()
			.Filter(@"Microsoft(\..*)?|System(\..*)?"));
		_generalizedHelpLinkProvider = generalizedHelpLinkProvider;
	}

	#endregion

	#region IContextualHelp methods

	public bool CanShowHelpFor(IServiceProvider serviceProvider, object helpDescriptor)
	{
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(helpDescriptor, nameof(helpDescriptor));

		if (_internetInteraction is null) return false;

		// This only asks whether any candidate link is produced for the descriptor in en-US;
		// nothing is opened, and CheckLinks is not applied here as it is in ShowHelpFor.
		if (!_generalizedHelpLinkProvider.FindHelpLinks(helpDescriptor, "en-US").Any()) return false;

		return true;
	}

	public bool CanShowTopicHelp(IServiceProvider serviceProvider, string topicName)
	{
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(topicName, nameof(topicName));

		// Topic help counts as available whenever the viewer exists; the topic name itself is not
		// looked up.
		return _internetInteraction is not null;
	}

	public void ShowHelpFor(IServiceProvider serviceProvider, object helpDescriptor)
	{
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(helpDescriptor, nameof(helpDescriptor));

		if (_internetInteraction is null) return;

		// FirstOrDefault takes just the first link produced; null means no provider found one, and
		// the method returns without opening anything.
		var helpLink = _generalizedHelpLinkProvider.CheckLinks().FindHelpLinks(helpDescriptor, "en-US").FirstOrDefault();
		if (helpLink is null) return;

		_internetInteraction.ViewResource(serviceProvider, helpLink);
	}

	public void ShowTopicHelp(IServiceProvider serviceProvider, string topicName)
	{
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
		Always.RequiresNotNull(topicName, nameof(topicName));

		if (_internetInteraction is null) return;

		// The flow matches ShowHelpFor, but the topic name goes straight to the product topic
		// provider without namespace routing.
		var helpLink = _productTopicHelpLinkProvider.CheckLinks().FindHelpLinks(topicName, "en-US").FirstOrDefault();
		if (helpLink is null) return;

		_internetInteraction.ViewResource(serviceProvider, helpLink);
	}
	#endregion

	#region Private Fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Interaction.IInteractionProvider _interactionProvider;

	/// <summary>
	/// Null when the service was absent at construction; each public method checks it before doing
	/// any lookup.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	private readonly Interaction.IInternetInteraction _internetInteraction;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IGeneralizedHelpLinkProvider _generalizedHelpLinkProvider;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly ITopicHelpLinkProvider _productTopicHelpLinkProvider;

	#endregion
}

}
