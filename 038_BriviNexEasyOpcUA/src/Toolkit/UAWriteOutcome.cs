/*
 * Holds two settable flags, Clamped and CompletesAsynchronously, both false after default
 * construction; the Tester attribute points unit tests at a default-constructor tester type.
 */
#region Using directives

using System;

using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " + "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class UAWriteOutcome
    {
        public bool Clamped { get; set; }

        public bool CompletesAsynchronously { get; set; }
    }
}
