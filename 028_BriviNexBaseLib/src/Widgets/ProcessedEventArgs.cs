/*
 * Declares ProcessedEventArgs, a HandledEventArgs subclass with no added members, carrying only
 * the inherited Handled flag.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Widgets
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ProcessedEventArgs : HandledEventArgs
    {
    }
}
