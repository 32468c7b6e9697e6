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
/// Compares strings by using <see cref="StringComparison.OrdinalIgnoreCase"/>.
/// </summary>
/// <seealso cref="StringComparer.OrdinalIgnoreCase"/>
/// <seealso cref="CaseInsensitiveInvariantCultureEqualityComparer"/>
[PublicAPI]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class CaseInsensitiveOrdinalEqualityComparer : FunctionDefinedEqualityComparer<string>
{
    #region Construction

    /// <summary>
    /// A default instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static CaseInsensitiveOrdinalEqualityComparer Default { get; } = new CaseInsensitiveOrdinalEqualityComparer();

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    public CaseInsensitiveOrdinalEqualityComparer() : base(
        (x, y) => string.Equals(x, y, StringComparison.OrdinalIgnoreCase),
        s => s?.ToUpperInvariant().GetHashCode() ?? 0)
    {
    }

    #endregion
}

}
