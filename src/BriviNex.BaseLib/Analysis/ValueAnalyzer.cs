using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Analysis
{

/// <summary>Base class for analyzing a value, to check for problems associated with the value.
/// </summary>
/// <threadsafety static="true" instance="true"/>
/// <exceptionmodel>
///   <usesAnnotations/>
///   <revalidation mode="hostCode"/>
/// </exceptionmodel>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public abstract class ValueAnalyzer : GenericDiagnosticAnalyzer
{
    /// <summary>
    /// Analyzes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The sequence of generic diagnostics.</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="value"/> is <see langword="null"/></exception>
    /// <exceptionmodel>
    ///   <usesAnnotations/>
    ///   <revalidation mode="documentation"/>
    /// </exceptionmodel>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(System.ArgumentNullException))]
    public abstract IEnumerable<GenericDiagnostic> Analyze([NotNull] object value);

    /// <summary>Initializes an instance of the <see cref="ValueAnalyzer"/> class.
    /// </summary>
    [ThrowsNothing]
    protected ValueAnalyzer()
        : base()
    {
    }
}

/// <summary>Base class for analyzing a value, to check for problems associated with the value.
/// </summary>
/// <typeparam name="TValue">The type of the value.</typeparam>
/// <threadsafety static="true" instance="true"/>
/// <exceptionmodel>
///   <usesAnnotations/>
///   <revalidation mode="hostCode"/>
/// </exceptionmodel>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public abstract class ValueAnalyzer<TValue> : ValueAnalyzer
{
    /// <exception cref="System.ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
    /// <remarks>
    /// This helps to hide the non-type-safe <see cref="ValueAnalyzer.Analyze(object)"/>,
    /// leaving only the type-safe <see cref="Analyze(TValue)"/>.
    /// </remarks>
    /// <exceptionmodel>
    ///   <usesAnnotations/>
    ///   <revalidation mode="documentation"/>
    /// </exceptionmodel>
    [Throws(typeof(System.ArgumentNullException))]
    public sealed override IEnumerable<GenericDiagnostic> Analyze(object value)
    {
        // This null check runs before the cast, so null gives ArgumentNullException rather than
        // being passed on. A value of the wrong type throws InvalidCastException from the cast.
        Always.RequiresNotNull(value, nameof(value));

        // Derived classes override only the typed overload, because this one is sealed.
        return Analyze((TValue)value);
    }

    /// <summary>
    /// Analyzes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The sequence of generic diagnostics.</returns>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(System.ArgumentNullException))]
    public abstract IEnumerable<GenericDiagnostic> Analyze([NotNull] TValue value);

    /// <summary>Initializes an instance of the <see cref="ValueAnalyzer{TValue}"/> class.
    /// </summary>
    [ThrowsNothing]
    protected ValueAnalyzer()
        : base()
    {
    }
}

}
