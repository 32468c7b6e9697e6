/*
 * Declares a factory that builds an object for one source type and a sequence of target types,
 * starting from an existing original object and a service provider.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Transformation;

/// <summary>
/// Factory that creates transformed interfaces.
/// </summary>
[ComVisible(false)]
public interface ITransformedInterfaceFactory
{
    #region Methods

    /// <summary>
    /// The result may be null, and the parameter type and parameter are both optional; all other
    /// arguments are annotated not-null.
    /// </summary>
    [CanBeNull]
    object? Create([NotNull] Type sourceType, [NotNull] IEnumerable<Type> targetTypes, [CanBeNull] Type? parameterType, [NotNull] object original, [CanBeNull] object? parameter,
        [NotNull] IServiceProvider serviceProvider);

    #endregion
}
