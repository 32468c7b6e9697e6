/*
 * Combines several member help link providers held by the InterfaceCompositorBase base class into
 * one. For the same member and culture, it concatenates the links each of them returns, in the
 * order of Interfaces.
 */
using System.Linq;

namespace BriviNex.BaseLib.UX
{
/// <summary>
/// Supports creating online help links for specified <tt>PropertyDescriptor</tt> using more IMemberHelpLinkProvider implementations.
/// </summary>
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class MemberHelpLinkProviderCompositor :
	BriviNex.BaseLib.Composition.InterfaceCompositorBase<IMemberHelpLinkProvider>, IMemberHelpLinkProvider
{
	// ------------------------------------------------------------------------
	#region IMemberHelpLinkProvider interface implementation
	// ------------------------------------------------------------------------

	public System.Collections.Generic.IEnumerable<string> FindHelpLinks(System.ComponentModel.MemberDescriptor memberDescriptor, string cultureName)
	{
		memberDescriptor.RequiresNotNull(nameof(memberDescriptor));
		cultureName.RequiresNotNull(nameof(cultureName));

		// SelectMany is lazy: each provider is queried only when the result is enumerated, and the
		// provider collection is walked at that time. Duplicate links across providers are kept.
		return Interfaces
			.SelectMany(provider => provider.FindHelpLinks(memberDescriptor, cultureName));
	}

	// ------------------------------------------------------------------------
	#endregion
	// ------------------------------------------------------------------------
}
}
