using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.UA.Analysis;

namespace BriviNex.EasyOpc.UA.ValueDomains;

/// <summary>Represents the domain of all UANodeId expanded texts (strings).</summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ValueAnalyzer(typeof(UANodeIdExpandedTextValueAnalyzer))]
public class UANodeIdExpandedTextValueDomain : ValueDomain<string>
{
}
