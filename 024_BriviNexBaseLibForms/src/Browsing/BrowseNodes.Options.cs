using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Browsing
{

/// <summary>
/// Represents the options used for presenting browse nodes data.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class BrowseNodesPresentationOptions
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public BrowseNodesPresentationOptions()
    {
    }
}
}
