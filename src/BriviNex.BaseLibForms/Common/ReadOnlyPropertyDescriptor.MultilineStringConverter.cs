using System;
using System.ComponentModel;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>Type converter that allows the editor to be invoked.</summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class MultilineTextViewerConverter: TypeConverter
    {
    }
}
