#region Using directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal
{

/// <summary>
/// Compares strings by using <see cref="StringComparison.InvariantCultureIgnoreCase"/>.
/// </summary>
/// <seealso cref="StringComparer.InvariantCultureIgnoreCase"/>
/// <seealso cref="CaseInsensitiveOrdinalEqualityComparer"/>
[PublicAPI]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class CaseInsensitiveInvariantCultureEqualityComparer : FunctionDefinedEqualityComparer<string>
{
    #region Construction

    /// <summary>
    /// A default instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static CaseInsensitiveInvariantCultureEqualityComparer Default { get; } =
        new CaseInsensitiveInvariantCultureEqualityComparer();

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    public CaseInsensitiveInvariantCultureEqualityComparer() : base(
        (x, y) => string.Equals(x, y, StringComparison.InvariantCultureIgnoreCase),
        s => s == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(s))
    {
    }

    #endregion
}

}
