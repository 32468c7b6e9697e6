using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ValueDomains
{
    /// <summary>
    /// Represents the set of strings that name a machine (computer), such as a DNS host name, a NetBIOS name or an IP
    /// address; an empty string stands for the local machine.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class MachineNameValueDomain : ValueDomain<string>
    {
    }
}
