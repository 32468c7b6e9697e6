using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public class CookieManager
//
// IMPLEMENTATION NOTE: SharedInstance provided here uses the standard sets of parameters. The parameters
// should probably be defined as constant and static readonly variable respectively. However, the constant could not
// be initialized in this static class constructor, because its value was dependent on an external static
// initialization.
{
    /// <summary>Default mask value.</summary>
    public const int DefaultMask = 0xfffffff;

    /// <summary>Default offset value.</summary>
    public const int DefaultOffset = 0xc00c00;

    /// <summary>Numeric value indicating an invalid cookie (zero).</summary>
    public const int InvalidCookie = 0;

    /// <summary>
    /// Counting starts from here; the first increment yields one, so the first raw value fed to the
    /// transform is one.
    /// </summary>
    private const int StartValue = 0;


    /// <summary>
    /// Static, so all instances, including ones with different masks and offsets, draw from one
    /// shared counter.
    /// </summary>
    static int _lastValue = StartValue;


    public CookieManager()
        : this(DefaultOffset)
    {
    }


    public CookieManager(int offset)
        : this(DefaultMask, offset)
    {
    }


    public CookieManager(int mask, int offset)
    {
        Mask = mask;
        Offset = offset;
    }


    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidCookieValue(int cookie)
    {
        return (cookie != InvalidCookie);
    }


    public int Mask { get; private set; }


    public int Offset { get; private set; }


    /// <summary>
    /// Returns a value that is never InvalidCookie. Values repeat once the masked counter wraps
    /// around.
    /// </summary>
    public int NextCookieValue()
    {
        int s1;
        int s2;
        do
        {
            // Interlocked.Increment gives each caller a distinct raw value without a lock. With
            // the defaults, raw value 1 becomes (1 & 0xfffffff) + 0xc00c00 = 0xc00c01.
            s2 = TransformValue(Interlocked.Increment(ref _lastValue));
            s1 = s2;
        }
        while (s2 == InvalidCookie);
        return s1;
    }


    int TransformValue(int value)
    {
        // The masking limits the counter before the offset is added. The addition is unchecked, so
        // a large offset can wrap into negative values.
        int cookieValue = (value & Mask) + Offset;
        return cookieValue;
    }


    [NotNull]
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes",
        Justification = "The type is stateless (reintroduced for v4.0, though).")]
    public static readonly CookieManager SharedInstance = new CookieManager();
}

} // namespace BriviNex.BaseLib
