using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.DotProlog.Processing
{
  /// <summary>
  /// Contains standard flags of the Prolog system. 
  /// </summary>

  [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, " +
          "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
  public class Flags : IFlags
  {
    /// <summary>
    /// Returns an instance of the type that defines the standard flags used by ISO.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static Flags Default => new Flags();
  } // Flags
} // BriviNex.DotProlog.Processing
