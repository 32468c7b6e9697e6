using System;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.EasySparkplug.ValueDomains
{
    /// <summary>
    ///   Represents Sparkplug Group identifier.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.473.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once InconsistentNaming
    public class SparkplugGroupIdValueDomain: ValueDomain<string>
    {
    }
}
