using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking.Analysis;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ValueDomains
{
    /// <summary>
    /// Represents the set of strings consisting of valid names of computers as used in the UNC syntax
    /// or as DNS host names.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValueAnalyzer(typeof(UncOrDnsComputerNameValueAnalyzer))]
    public class UncOrDnsComputerNameValueDomain : ValueDomain<string>
    {
    }
}
