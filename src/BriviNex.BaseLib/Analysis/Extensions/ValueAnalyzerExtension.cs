using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Analysis.Extensions
{

/// <summary>
/// <para>This is a class that holds extension methods for <see cref="ValueAnalyzer"/> and its subclasses.</para>
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public static class ValueAnalyzerExtension
{
    /// <summary>
    /// Gets the error messages.
    /// </summary>
    /// <param name="valueAnalyzer">The value analyzer.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException"><list type="table">
    /// <item><term><paramref name="valueAnalyzer"/> is <see langword="null"/></term></item>
    /// <item><term><paramref name="value"/> is <see langword="null"/></term></item>
    /// </list></exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEnumerable<string> GetErrorMessages([NotNull] this ValueAnalyzer valueAnalyzer, [NotNull] object value)
    {
        // The two arguments are checked before GetMessages is called, so a null fails here with
        // this method's parameter names.
        return Always.PassThroughNonNull(valueAnalyzer, nameof(valueAnalyzer))
            .GetMessages(Always.PassThroughNonNull(value, nameof(value)), GenericDiagnosticSeverity.Error);
    }

    /// <summary>
    /// Gets highest severity of the diagnostics reported by the analyzer for the specified object/value.
    /// </summary>
    /// <param name="valueAnalyzer">The value analyzer.</param>
    /// <param name="value">The value.</param>
    /// <returns>The reported severity.</returns>
    [Throws(typeof(ArgumentNullException))]
    public static GenericDiagnosticSeverity GetHighestSeverity([NotNull] this ValueAnalyzer valueAnalyzer, [NotNull] object value)
    {
        // This relies on the enum's numeric order ranking severity. An empty sequence gives None,
        // and the result is the largest DefaultSeverity found, for example Info and Warning give
        // Warning.
        return Always.PassThroughNonNull(valueAnalyzer, nameof(valueAnalyzer))
            .Analyze(Always.PassThroughNonNull(value, nameof(value)))
            .Aggregate(GenericDiagnosticSeverity.None,
                (severity, diagnostic) => (GenericDiagnosticSeverity)Math.Max((int)diagnostic.Descriptor.DefaultSeverity, (int)severity));
    }

    /// <summary>
    /// Gets the info messages.
    /// </summary>
    /// <param name="valueAnalyzer">The value analyzer.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException"><list type="table">
    /// <item><term><paramref name="valueAnalyzer"/> is <see langword="null"/></term></item>
    /// <item><term><paramref name="value"/> is <see langword="null"/></term></item>
    /// </list></exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEnumerable<string> GetInfoMessages([NotNull] this ValueAnalyzer valueAnalyzer, [NotNull] object value)
    {
        // The match is on the exact Info severity, so Warning and Error messages are not included.
        return Always.PassThroughNonNull(valueAnalyzer, nameof(valueAnalyzer))
            .GetMessages(Always.PassThroughNonNull(value, nameof(value)), GenericDiagnosticSeverity.Info);
    }

    /// <summary>
    /// Gets the messages with the specified severity.
    /// </summary>
    /// <param name="valueAnalyzer">The value analyzer.</param>
    /// <param name="value">The value.</param>
    /// <param name="genericDiagnosticSeverity">The diagnostic severity.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException"><list type="table">
    /// <item><term><paramref name="valueAnalyzer"/> is <see langword="null"/></term></item>
    /// <item><term><paramref name="value"/> is <see langword="null"/></term></item>
    /// </list></exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEnumerable<string> GetMessages([NotNull] this ValueAnalyzer valueAnalyzer, [NotNull] object value,
        GenericDiagnosticSeverity genericDiagnosticSeverity)
    {
        // These checks run eagerly. The filtering itself is deferred, so the analyzer only runs
        // when the result is enumerated, and it runs again on each enumeration.
        Always.RequiresNotNull(valueAnalyzer, nameof(valueAnalyzer));
        Always.RequiresNotNull(value, nameof(value));

        // Filtering uses the descriptor's DefaultSeverity, so a diagnostic counts only at the
        // exact severity given, not at that severity or above.
        return valueAnalyzer.Analyze(value)
            .Where(diagnostic => diagnostic.Descriptor.DefaultSeverity == genericDiagnosticSeverity)
            .Select(diagnostic => diagnostic.ToString());
    }

    /// <summary>
    /// Gets the warning messages.
    /// </summary>
    /// <param name="valueAnalyzer">The value analyzer.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException"><list type="table">
    /// <item><term><paramref name="valueAnalyzer"/> is <see langword="null"/></term></item>
    /// <item><term><paramref name="value"/> is <see langword="null"/></term></item>
    /// </list></exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static IEnumerable<string> GetWarningMessages([NotNull] this ValueAnalyzer valueAnalyzer, [NotNull] object value)
    {
        // The match is on the exact Warning severity, so Error messages are not included.
        return Always.PassThroughNonNull(valueAnalyzer, nameof(valueAnalyzer))
            .GetMessages(Always.PassThroughNonNull(value, nameof(value)), GenericDiagnosticSeverity.Warning);
    }

    /// <summary>
    /// Determines whether the value analyzer has any error.
    /// </summary>
    /// <param name="valueAnalyzer">The value analyzer.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException"><list type="table">
    /// <item><term><paramref name="valueAnalyzer"/> is <see langword="null"/></term></item>
    /// <item><term><paramref name="value"/> is <see langword="null"/></term></item>
    /// </list></exception>
    [Throws(typeof(ArgumentNullException))]
    public static bool HasErrors([NotNull] this ValueAnalyzer valueAnalyzer, [NotNull] object value)
    {
        Always.RequiresNotNull(valueAnalyzer, nameof(valueAnalyzer));
        Always.RequiresNotNull(value, nameof(value));

        // Any stops at the first Error, so later diagnostics from the analyzer are never produced.
        return valueAnalyzer.Analyze(value)
            .Any(diagnostic => diagnostic.Descriptor.DefaultSeverity == GenericDiagnosticSeverity.Error);
    }

    /// <summary>
    /// Determines whether the value analyzer has any warning.
    /// </summary>
    /// <param name="valueAnalyzer">The value analyzer.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException"><list type="table">
    /// <item><term><paramref name="valueAnalyzer"/> is <see langword="null"/></term></item>
    /// <item><term><paramref name="value"/> is <see langword="null"/></term></item>
    /// </list></exception>
    [Throws(typeof(ArgumentNullException))]
    public static bool HasWarning([NotNull] this ValueAnalyzer valueAnalyzer, [NotNull] object value)
    {
        Always.RequiresNotNull(valueAnalyzer, nameof(valueAnalyzer));
        Always.RequiresNotNull(value, nameof(value));

        // Only an exact Warning counts, so a value that has only errors returns false here.
        return valueAnalyzer.Analyze(value)
            .Any(diagnostic => diagnostic.Descriptor.DefaultSeverity == GenericDiagnosticSeverity.Warning);
    }

}

}
