using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// A type converter for objects. It causes multiline viewer of them.
    /// </summary>
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class MultilineTextViewerConverter : TypeConverter
    {
    }
}
