using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking.Analysis;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ValueDomains
{
	/// <summary>
	/// Provides a value domain for a UNC name or a DNS hostname; used with CustomConfiguration properties of server components.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ValueAnalyzer(typeof(UncOrDnsComputerNameValueAnalyzer))]
	public class UncOrDnsComputerNameValueDomain : ValueDomain<string>
	{
		// Note: JB tool does not report the annotation inheritance correctly
		// (mostly not seeing ThrowsNothingAttribute and washing off this perspective for our code). Compensate.

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public UncOrDnsComputerNameValueDomain()
		{
		}

		#endregion
	}
}
