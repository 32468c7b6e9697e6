using System;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// A way to transform exceptions (common in data-driven frameworks).
/// </summary>
[PublicAPI]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IExceptionTransformer
{
    /// <summary>
    /// Transforms the exception.
    /// </summary>
    /// <returns>
    /// A new exception derived from <see cref="Exception"/> or the same exception if there's nothing to transform
    /// or the transformer refuses to transform the exception.
    /// </returns>
    /// <param name="reverseExceptionPath">The exception, preceded by the exceptions that contain it (innermost first).</param>
    [NotNull]
    Exception TransformException(
        [NotNull] BriviNex.BaseLib.Collections.Generic.FunctionalList<Exception> reverseExceptionPath,
        [NotNull] Func<object, object?> getDataItemFunction,
        int operandCount,
        [CallerMemberName, NotNull] string methodOrEventName = "");
}

}
