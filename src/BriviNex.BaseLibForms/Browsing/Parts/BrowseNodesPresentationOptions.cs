namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Options for flat list presentation.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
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
