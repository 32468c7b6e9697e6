/*
 * Combines several generalized help providers into one by concatenating the links each yields for
 * the same descriptor and culture, in the order Interfaces enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Composition;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.UX
{
/// <include file='CodeDoc/Documentation.xml' path="Documentation/ExampleFor[@name='GeneralizedHelpLinkProviderCompositor']/*" />
[CLSCompliantAttribute(true)]
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib," +
    " Version=" + BuildInfo.Version + ", Culture=neutral, PublicKeyToken=" + BuildInfo.PublicKeyToken)]
public class GeneralizedHelpLinkProviderCompositor : InterfaceCompositorBase<IGeneralizedHelpLinkProvider>,
	IGeneralizedHelpLinkProvider
{
	#region IGeneralizedHelpLinkProvider methods

	public IEnumerable<string> FindHelpLinks(object helpDescriptor, string cultureName)
	{
		// The query is deferred: providers are called only as the result is enumerated, so a
		// caller that takes just the first link queries only as many providers as it needs.
		Always.RequiresNotNull(helpDescriptor, nameof(helpDescriptor));
		Always.RequiresNotNull(cultureName, nameof(cultureName));

		// Delegate to the wrapped collection
		return
			from provider in Interfaces
			from helpLink in provider.FindHelpLinks(helpDescriptor, cultureName)
			select helpLink;
	}
	#endregion
}

}
