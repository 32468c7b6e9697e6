using System.Runtime.InteropServices;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// A dummy navigable node.
	/// </summary>
	/// <seealso href="0201-navigables-overview.md">Navigables Overview</seealso>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class DummyNavigableNode : INavigableNode
	{
		// Intentionally, no implementation.
	}
}
