using BriviNex.BaseLib.Testing;

namespace BriviNex.DotProlog.Processing
{
  /// <summary>
  /// Processes Prolog source text based on same specified flags.
  /// </summary>

  [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, " +
          "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
  public class Processor
  {
  } // Processor
} // BriviNex.DotProlog.Processing
