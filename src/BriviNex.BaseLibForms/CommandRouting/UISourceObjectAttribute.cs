using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Defines, using the attribute syntax (applied to a property declaration or field declaration),
    /// that the property or field holds a (presentation-level) object
    /// that provides a source of commands.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UISourceObjectAttribute : System.Attribute
    {
    }
}
