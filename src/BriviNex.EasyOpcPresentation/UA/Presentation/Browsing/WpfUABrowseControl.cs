using System;

namespace BriviNex.EasyOpc.UA.Presentation.Browsing
{
    /// <summary>
    /// WPF OPC-UA Browse Control.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.DisplayName("WPF OPC-UA Browse Control")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.ComponentModel.ToolboxItem(true)]
    public class WpfUABrowseControl : BaseLib.Presentation.ComponentModel.Internal.WindowsFormsControl<EasyOpc.UA.Forms.Browsing.UABrowseControl>
    {
    }
}
