using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Drawing.Design
{
    /// <summary>
    /// A common type editor with implementation specific to the BriviNex.BaseLib library.
    /// </summary>
    [Tester(
        "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, " +
        "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [CLSCompliant(false)]
    [SecuritySafeCritical]
    public class CommonUITypeEditor : UITypeEditor
    {
        /// <summary>
        /// Creates the instance.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public CommonUITypeEditor()
        {
        }
    }
}
