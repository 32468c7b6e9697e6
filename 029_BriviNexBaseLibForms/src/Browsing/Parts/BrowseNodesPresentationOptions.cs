/*
 * Public options class with no members beyond an empty parameterless constructor, hidden from COM
 * and tagged for a default-constructor tester.
 */
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Type-specific definitions

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseNodesPresentationOptions
    {
        #region Construction and Destruction
        public BrowseNodesPresentationOptions()
        {
        }
        #endregion
    }

    #endregion
}
