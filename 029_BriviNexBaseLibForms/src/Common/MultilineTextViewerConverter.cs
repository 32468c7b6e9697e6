/*
 * Declares a TypeConverter subclass with no members of its own; the read-only property descriptor
 * in this namespace returns it for the multiline stack-trace case.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class MultilineTextViewerConverter : TypeConverter
{
}

}
