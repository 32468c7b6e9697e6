#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal
{

/// <summary>
/// A comparer for values of the specified <b>T</b> type, which uses a result produced by <see cref="Func{T,TResult}" />
/// to determine equality.
/// </summary>
/// <typeparam name="T">
/// Type of the objects to be compared.
/// </typeparam>
/// <typeparam name="TResult">
/// Type of the result produced by the selector function.
/// </typeparam>
/// <seealso cref="ValueEqualityComparer{T}"/>
[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
[ComVisible(false)]
public class SelectorEqualityComparer<T, TResult> : IEqualityComparer<T>
{
    #region Public methods

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <returns>
    /// True if the specified objects are equal, false otherwise.
    /// </returns>
    /// <remarks>
    /// Overloaded.
    /// </remarks>
    public new bool Equals(T? x, T? y)
    {
        // This can pass nulls/non-nulls to the user-provided selector function.
        // All internal members of .NET and BriviNex are supposed to pass non-nulls,
        // while external users of this method may pass nulls or non-nulls.
        return _resultEqualityComparer.Equals(_selector(x!), _selector(y!));
    }

    /// <summary>
    /// Returns a hash code of the specified object.
    /// </summary>
    /// <returns>
    /// Hash code of <paramref name="obj" />.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="obj" /> is null.
    /// </exception>
    /// <remarks>
    /// Overloaded.
    /// </remarks>
    public int GetHashCode(T obj)
    {
        // Null is rejected here, while Equals forwards null to the selector.
        Always.RequiresNotNull(obj, nameof(obj));

        // The same comparer hashes the selected result as Equals compares it, so equal objects get
        // equal hashes.
        return _resultEqualityComparer.GetHashCode(_selector(obj));
    }

    #endregion

    #region Construction

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="selector">
    /// Function which can produce an object used for comparison, when given an object.
    /// </param>
    /// <param name="resultEqualityComparer">
    /// An equality comparer of the result returned by <paramref name="selector"/>.
    /// </param>
    /// <preliminary/>
    public SelectorEqualityComparer([NotNull] Func<T, TResult> selector, [NotNull] IEqualityComparer<TResult> resultEqualityComparer)
    {
        // Both checks run before any field is written.
        Always.RequiresNotNull(selector, nameof(selector));
        Always.RequiresNotNull(resultEqualityComparer, nameof(resultEqualityComparer));

        // Results are not cached; the selector runs on every call and should give the same result
        // for an object while it is in a hashed collection.
        _selector = selector;
        _resultEqualityComparer = resultEqualityComparer;
    }

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="selector">
    /// Function which can produce an object used for comparison, when given an object.
    /// </param>
    /// <preliminary/>
    public SelectorEqualityComparer([NotNull] Func<T, TResult> selector) :
        this(
            selector.PassThroughNonNull(nameof(selector)),
            EqualityComparer<TResult>.Default)
    {
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Shared by Equals and GetHashCode, which keeps the two consistent.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IEqualityComparer<TResult> _resultEqualityComparer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<T, TResult> _selector;

    #endregion

    #region Class invariant

    /// <summary>
    /// Fields are readonly and validated once, so these assertions cannot fail later.
    /// </summary>
    [ObjectInvariantMethod]
    [UsedImplicitly]
    private void ClassInvariant()
    {
        System.Diagnostics.Debug.Assert(!(_selector is null));
        System.Diagnostics.Debug.Assert(!(_resultEqualityComparer is null));
    }

    #endregion
}

}
