namespace BriviNex.BaseLib.Testing.KnownTesters
{
/// <summary>
/// Type names of the testers of the unit test library that the shorthand tester attributes name.
/// </summary>
public static class KnownTesterNames
{
    /// <summary>
    /// The tester that checks the copy constructor.
    /// </summary>
    public const string CopyCtorTester = "BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib";

    /// <summary>
    /// The tester that checks the default constructor.
    /// </summary>
    public const string DefaultCtorTester = "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib";
}
}
