/*
 * Keeps a hit count per tag in a dictionary guarded by one lock, and returns the new count from
 * each increment. Counts saturate at OverflowValue instead of wrapping. The id-and-code overload
 * counts twice, once under the bare id and once under a tag built from both, and returns only the
 * combined tag's count.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics;

// Used to control diagnostics
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SymbolicCounters
{
    [NotNull]
    private readonly Dictionary<string, int> _errors = new();

    /// <summary>
    /// Locking object for multi-threaded serialization.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new();

    /// <summary>
    /// Once a count reaches int.MaxValue it stays there and Increment keeps returning that value,
    /// so value++ cannot overflow.
    /// </summary>
    public const int OverflowValue = int.MaxValue;

    #region Public API

    public int Increment([NotNull] string tag)
    {
        // Preconditions
        Always.Requires(!string.IsNullOrEmpty(tag), Resource2.SymbolicCounters_Increment_The_symbolic_counter_tag_must_be_neither_null_nor_empty_);

        // Body
        int value;
        lock (_serialize)
        {
            // Get current value, if any
            if (!_errors.TryGetValue(tag, out value))
                value = 0;

            // Add / update it
            if (value < OverflowValue)
            {
                value++;
                _errors[tag] = value;
            }
        }

        return value;
    }

    public int Increment([NotNull] string id, ulong code)
    {
        // Preconditions
        Always.Requires(!string.IsNullOrEmpty(id), Resource2.SymbolicCounters_Increment_The_symbolic_counter_Id_must_be_neither_null_nor_empty_);

        // Body
        Increment(id);
        // Example: id "Io" and code 5 give the tag "Io(5)". The invariant culture keeps the digits
        // independent of the thread's culture. The two increments take the lock separately.
        var tag = string.Format(CultureInfo.InvariantCulture, "{0}({1})", id, code);
        return Increment(tag);
    }

    #endregion

    #region Contracts

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
