namespace BriviNex.EasyOpc.ValueDomains;

using System;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.Analysis;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

/// <summary>
/// Documents the BriviNex.EasyOpc.ValueDomains namespace.
/// </summary>
internal class NamespaceDoc
{
}

/// <summary>
/// A value domain that can contain a server descriptor string value.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ValueAnalyzer(typeof(ServerDescriptorStringValueAnalyzer))]
public class ServerDescriptorStringValueDomain : ValueDomain<string>
{
}

/// <summary>
/// A value domain that can contain an OPC Classic server element URI scheme string value.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ValueAnalyzer(typeof(ServerSchemeValueAnalyzer))]
public class ServerSchemeValueDomain : UriSchemeValueDomain
{
}
