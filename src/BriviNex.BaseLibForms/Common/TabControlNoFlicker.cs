using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A variant of the standard <see cref="System.Windows.Forms.TabControl"/>
    /// control that eliminates the tab-flipping flicker.
    /// </summary>
    [ToolboxItem(false)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    class TabControlNoFlicker : TabControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TabControlNoFlicker"/> class.
        /// </summary>
        public TabControlNoFlicker()
        {
            if (!DesignMode)
            {
                // Fixes the flicker problem
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
                // OnNotifyMessage below is called only when EnableNotifyMessage is set.
                SetStyle(ControlStyles.EnableNotifyMessage, true);
            }
        }

        /// <summary>
        /// <para>
        /// Makes this tab control look bad in .NET 4.x (without the application manifest)
        /// by eliminating ineffective application of visual styles.
        /// </para>
        /// <para>For internal use.</para>
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        protected override void OnNotifyMessage(Message m)
        {
            // WM_ERASEBKGND messages are not forwarded to the base handler; all other messages
            // are passed on unchanged.
            if (m.Msg != NativeMethods.WM_ERASEBKGND)
                base.OnNotifyMessage(m);
        }
    }
}
