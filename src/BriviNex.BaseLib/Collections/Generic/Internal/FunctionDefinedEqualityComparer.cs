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
/// A comparer for values of the specified type, which invokes user-defined functions to determine the result.
/// </summary>
/// <typeparam name="T">
/// Type of the objects to be compared.
/// </typeparam>
[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
[ComVisible(false)]
public class FunctionDefinedEqualityComparer<T> : IEqualityComparer<T>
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
    public bool Equals(T? x, T? y)
    {
        // This calls the user-provided function on non-nulls (and the nulls).
        // All internal members of .NET and BriviNex are supposed to pass non-null values,
        // while external users of this method may pass nulls or non-nulls.
        return _equalsFunction(x!, y!);
    }

    /// <summary>
    /// Returns a hash code of the specified value.
    /// </summary>
    /// <returns>
    /// Hash code of <paramref name="obj" />.
    /// </returns>
    /// <remarks>
    /// Overloaded.
    /// </remarks>
    public int GetHashCode(T obj)
    {
        // The hash function is never handed null; Equals, in contrast, forwards nulls to the
        // equality function unchanged.
        Always.RequiresNotNull(obj, nameof(obj));

        // The hash function must agree with the equality function: objects it calls equal need
        // equal hashes, or hashed lookups miss them.
        return _getHashCodeFunction(obj);
    }

    #endregion

    #region Construction

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="equalsFunction">
    /// Function which can compare on input two objects and produce a decision.
    /// </param>
    /// <param name="getHashCodeFunction">
    /// Function which can produce a hash code for an object.
    /// </param>
    /// <preliminary/>
    public FunctionDefinedEqualityComparer([NotNull] Func<T, T, bool> equalsFunction, [NotNull] Func<T, int> getHashCodeFunction)
    {
        // Both functions are validated before assignment, so the invariant below holds as soon as
        // construction ends.
        Always.RequiresNotNull(equalsFunction, nameof(equalsFunction));
        Always.RequiresNotNull(getHashCodeFunction, nameof(getHashCodeFunction));

        _equalsFunction = equalsFunction;
        _getHashCodeFunction = getHashCodeFunction;
    }

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="equalsFunction">
    /// Function which can compare two objects and produce a decision.
    /// </param>
    /// <preliminary/>
    public FunctionDefinedEqualityComparer([NotNull] Func<T, T, bool> equalsFunction) :
        this(
            equalsFunction.PassThroughNonNull(nameof(equalsFunction)),
            _ => 0)
    {
    }

    #endregion

    #region Private fields

    /// <summary>
    /// The function is called with the null-forgiving operator, so it receives nulls exactly as
    /// passed to Equals.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<T, T, bool> _equalsFunction;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<T, int> _getHashCodeFunction;

    #endregion

    #region Class invariant

    /// <summary>
    /// The fields are readonly and validated in the constructor, so these assertions never fail
    /// after construction.
    /// </summary>
    [ObjectInvariantMethod]
    [UsedImplicitly]
    private void ClassInvariant()
    {
        System.Diagnostics.Debug.Assert(!(_equalsFunction is null));
        System.Diagnostics.Debug.Assert(!(_getHashCodeFunction is null));
    }

    #endregion
}

}
