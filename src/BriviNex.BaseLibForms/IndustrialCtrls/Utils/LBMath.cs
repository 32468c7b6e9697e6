/*
 * Converts an angle from degrees to radians as a float, doing the arithmetic in double precision
 * and then casting the result back to float.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.IndustrialCtrls.Utils
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public static class LBMath
    {
        public static float GetRadian(float val)
        {
            // For example, 180 gives pi (about 3.1415927) and 90 gives about 1.5707964.
            return (float)((val * Math.PI) / 180.0);
        }
    }
}
