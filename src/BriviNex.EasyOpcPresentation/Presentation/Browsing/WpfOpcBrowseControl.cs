using System;

namespace BriviNex.EasyOpc.Presentation.Browsing
{
    /// <summary>
    /// WPF OPC Browse Control.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.DisplayName("WPF OPC \"Classic\" Browse Control")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.ComponentModel.ToolboxItem(true)]
    public class WpfOpcBrowseControl : BaseLib.Presentation.ComponentModel.Internal.WindowsFormsControl<BriviNex.EasyOpc.Forms.Browsing.OpcBrowseControl>
    {
    }
}
