using System.Runtime.InteropServices;
using System.Security.Permissions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <include file='Common/ToolStripProfessionalRenderer2.xdoc' path='doc/class[@name="ToolStripProfessionalRenderer2"]/*' />
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ToolStripProfessionalRenderer2 : System.Windows.Forms.ToolStripProfessionalRenderer
    {
        /// <include file='Common/ToolStripProfessionalRenderer2.xdoc' path='doc/class[@name="ToolStripProfessionalRenderer2"]/member[@name="ctor"]/*' />
        public ToolStripProfessionalRenderer2()
            : base()
        {
        }
    }
}
