namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Options for flat list presentation.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester(typeof(global::BriviNex.UnitTestLib.Testers.DefaultCtorTester))]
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
