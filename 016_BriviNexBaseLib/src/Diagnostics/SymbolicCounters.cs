using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Diagnostics
{

/// <summary>
/// A collection of symbolic counters. For example, an error processing handler can use this class to log the errors.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SymbolicCounters
{
    /// <summary>
    /// The maximum value of the count that the symbolic counters will be presenting. Incrementing beyond this value
    /// will do nothing (will not result in integer overflow).
    /// </summary>
    public const int OverflowValue = int.MaxValue;

    /// <summary>
    /// Increment the symbolic counter according to the specified tag.
    /// Return the new value of the counter.
    /// </summary>
    /// <param name="tag">The tag of symbolic counter.</param>
    /// <remarks>
    /// Note that incrementing beyond value <see cref="OverflowValue"/> does nothing (does not result in
    /// integer overflow).
    /// </remarks>
    public int Increment([NotNull] string tag)
    {
        Always.Requires(!string.IsNullOrEmpty(tag), Resource2.SymbolicCounters_Increment_The_symbolic_counter_tag_must_be_neither_null_nor_empty_);

        int value;
        // Dictionary is not thread-safe, so every read and write of _errors happens under this
        // private lock.
        lock (this._serialize)
        {
            if (!this._errors.TryGetValue(tag, out value))
                value = 0;

            // Counters saturate. Once a counter holds OverflowValue it is no longer written, and
            // OverflowValue is returned.
            if (value < OverflowValue)
            {
                value++;
                this._errors[tag] = value;
            }
        }

        return value;
    }

    /// <summary>
    /// Convenience method: increment the symbolic counter according to the specified identifier and code.
    /// Return the new value of the counter.
    /// </summary>
    /// <param name="id">The symbolic counter identifier.</param>
    /// <param name="code">An error code (usually an HRESULT or NTSTATUS).</param>
    /// <example>
    /// This sample shows how this method can be used to log errors in an error processing handle.
    /// <code lang="cs" source="..\Sample_Snippets_Cs\Diagnostics\SymbolicCountersSamples.cs" region="ErrorTracingHandler" />
    /// <code lang="vbnet" source="..\Sample_Snippets_Vb\Diagnostics\SymbolicCounters.vb" region="ErrorTracingHandler" />
    /// </example>
    /// <remarks>
    /// Note that incrementing beyond value <see cref="OverflowValue"/> does nothing (does not result in
    /// integer overflow).
    /// </remarks>
    public int Increment([NotNull] string id, ulong code)
    {
        Always.Requires(!string.IsNullOrEmpty(id), Resource2.SymbolicCounters_Increment_The_symbolic_counter_Id_must_be_neither_null_nor_empty_);

        this.Increment(id);
        // The invariant culture keeps the tag the same under any thread culture. For example, id
        // "Read" with code 5 gives "Read(5)".
        string tag = string.Format(CultureInfo.InvariantCulture, "{0}({1})", id, code);
        // The combined tag's count is returned, not the plain id's. Each increment takes the lock
        // separately, so another thread may increment between the two calls.
        return this.Increment(tag);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Keys use the default string comparer, so tags are matched case-sensitively.
    /// </summary>
    [NotNull]
    private readonly Dictionary<string, int> _errors = new Dictionary<string, int>();
    [NotNull]
    private readonly object _serialize = new object();
}

}
