using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ValueDomains
{
    /// <summary>
    /// Represents the set of strings that locate a resource, such as a machine name, a path, or a URL string.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class LocationValueDomain : ValueDomain<string>
    {
    }
}
