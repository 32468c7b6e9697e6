using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{

/// <summary>
/// Poor-man's monad of sorts, and also a functor.
/// Replaces null objects in cases where <see cref="void"/> return value is not possible (such as generic arguments).
/// </summary>
[PublicAPI]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.3, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.3, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public class VoidObject : ICloneable
{
    /// <summary>
    /// Private constructor.
    /// </summary>
    private VoidObject()
    {
    }

    /// <summary>
    /// Returns an empty string.
    /// </summary>
    public override string ToString()
    {
        // An empty string keeps string concatenation and formatting with this placeholder free of
        // visible text.
        return string.Empty;
    }

    /// <summary>
    /// See <see cref="ICloneable" />.
    /// </summary>
    public object Clone()
    {
        // All instances are one shared singleton, so a clone returns the same object and reference
        // equality holds between copies.
        return this;
    }


    /// <summary>
    /// An instance of this class.
    /// </summary>
    [NotNull]
    public static readonly VoidObject Instance = new VoidObject();
}

}
