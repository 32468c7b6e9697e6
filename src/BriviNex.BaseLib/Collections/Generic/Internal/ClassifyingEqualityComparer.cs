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
using BriviNex.BaseLib.Extensions.Internal;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal
{

/// <summary>
/// A comparer for values, which uses classification by a <b>TClass</b> object to determine equality.
/// </summary>
/// <typeparam name="TValue">
/// Type of the value to be determined.
/// </typeparam>
/// <typeparam name="TClass">
/// Type of the object to be used for classification (intermediate type).
/// </typeparam>
[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
[ComVisible(false)]
public class ClassifyingEqualityComparer<TValue, TClass> : IEqualityComparer<TValue>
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
    public bool Equals(TValue? x, TValue? y)
    {
        // The classifier runs on both arguments even when one is null, so it must accept null
        // input or this call fails. Equality holds exactly when the two classes compare equal.
        TClass? xClass = _classifier(x);
        TClass? yClass = _classifier(y);
        return _classEqualityComparer.Equals(xClass, yClass);
    }

    /// <summary>
    /// Returns a hash code of the specified value.
    /// </summary>
    /// <returns>
    /// Hash code of <paramref name="obj" />.
    /// </returns>
    /// <exception cref="ResultException">
    /// Classifier has returned <b>null</b> for a non-null value.
    /// </exception>
    /// <remarks>
    /// Overloaded.
    /// </remarks>
    public int GetHashCode(TValue obj)
    {
        // A null value has no hash code here; callers such as dictionaries never pass null keys,
        // so only direct callers can trip this check.
        Always.RequiresNotNull(obj, nameof(obj));

        TClass? objClass = _classifier(obj);
        // A non-null value mapped to a null class cannot be hashed consistently with Equals, so it
        // is reported as a classifier fault rather than hashed as zero.
        if (objClass is null)
        {
            throw new ResultException("The classifier has returned a null class for a non-null value.").
                SetErrorId("BriviNex.{FB7B9A38}");
        }

        // Hashing the class, not the value, keeps the contract: values that Equals reports as
        // equal share a class and so share a hash code.
        return _classEqualityComparer.GetHashCode(objClass);
    }

    #endregion

    #region Construction

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="classifier">
    /// A function which can produce an objects used for classification, when given on input a value to be classified.
    /// </param>
    /// <param name="classEqualityComparer">
    /// An equality comparer of the objects used for classification.
    /// </param>
    /// <preliminary/>
    public ClassifyingEqualityComparer([NotNull] Func<TValue, TClass> classifier, [NotNull] IEqualityComparer<TClass> classEqualityComparer)
    {
        // Both dependencies are checked before either field is set, so a failed check leaves no
        // partly built instance.
        Always.RequiresNotNull(classifier, nameof(classifier));
        Always.RequiresNotNull(classEqualityComparer, nameof(classEqualityComparer));

        _classEqualityComparer = classEqualityComparer;
        _classifier = classifier;
    }

    /// <summary>
    /// Creates a new instance of this class, using the default comparer when the object's class is compared.
    /// </summary>
    /// <param name="classifier">
    /// A function which can produce an objects used for classification, when given on input a value to be classified.
    /// </param>
    /// <preliminary/>
    public ClassifyingEqualityComparer([NotNull] Func<TValue, TClass> classifier) :
        this(
            classifier.PassThroughNonNull(nameof(classifier)),
            EqualityComparer<TClass>.Default)
    {
    }

    #endregion

    #region Private fields

    /// <summary>
    /// The comparer for classes is fixed at construction; the default constructor supplies
    /// EqualityComparer of TClass.Default.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IEqualityComparer<TClass> _classEqualityComparer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<TValue, TClass> _classifier;

    #endregion

    #region Class invariant

    /// <summary>
    /// Both fields are set once in the constructor and are readonly, so these assertions hold for
    /// the whole lifetime of the instance.
    /// </summary>
    [ObjectInvariantMethod]
    [UsedImplicitly]
    private void ClassInvariant()
    {
        System.Diagnostics.Debug.Assert(!(_classEqualityComparer is null));
        System.Diagnostics.Debug.Assert(!(_classifier is null));
    }

    #endregion
}

}
