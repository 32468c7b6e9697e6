using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking.Analysis;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.BaseLib.Networking.ValueDomains;

/// <summary>
/// Value domain of DNS computer names.
/// </summary>

[SuppressMessage("ReSharper", "HeapView.BoxingAllocation")]
[ValueAnalyzer(typeof(DnsComputerNameValueAnalyzer))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[CLSCompliant(true)]
[ComVisible(false)]
public class DnsComputerNameValueDomain
	: ValueDomain<string>
{
}
