using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Text.Implementation;

/// <summary>
/// Provides a parameter resolver whose resolving logic is defined by a function.
/// </summary>
/// <remarks>
/// The function takes the parameter name (normalized, i.e. it may be ignore-cased) and returns a <see cref="Wrapper{T}"/> instance.
/// This allows us to distinguish a not found parameter (in which case the function must return null) from an object corresponding to a found parameter
/// that (somewhat surprisingly) happens to be null.
/// </remarks>
[ComVisible(false)]
public class FunctionDefinedParameterResolver<TObject> : ParameterResolverBase<TObject>
{
    /// <summary>
    /// Resolving function.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<string, Wrapper<TObject?>?> _resolveFunction;

    /// <summary>
    /// Initializes an instance of the <see cref="FunctionDefinedParameterResolver{TObject}"/> class.
    /// </summary>
    public FunctionDefinedParameterResolver([NotNull] Func<string, Wrapper<TObject?>?> resolveFunction)
    {
        Always.RequiresNotNull(resolveFunction, nameof(resolveFunction));

        _resolveFunction = resolveFunction;
    }

    /// <summary>
    /// Resolves the parameter.
    /// </summary>
    /// <param name="normalizedName">Name of the parameter (i.e. the ignore-case conversion was already applied, if appropriate).</param>
    /// <param name="obj">The parameter object.</param>
    /// <returns>
    /// True if resolved, false otherwise.
    /// </returns>
    protected override bool ResolveParameter(string normalizedName, out TObject? obj)
    {
        // Validate arguments
        Always.RequiresNotNull(normalizedName, nameof(normalizedName));

        // The function receives the name after case normalization, which is upper-cased when
        // ignoreCase is set.
        var wrapper = _resolveFunction(normalizedName);
        // ReSharper disable once UseNullPropagation
        if (wrapper == null)
        {
            // A null wrapper means the parameter was not found.
            obj = default;
            return false;
        }
        // A wrapper holding null still counts as found, with a null value.
        obj = wrapper.Wrapped;
        return true;
    }
}
