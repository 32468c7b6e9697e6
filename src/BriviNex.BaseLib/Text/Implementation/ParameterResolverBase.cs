using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Text.Implementation;

/// <summary>
/// Implements <see cref="IParameterResolver{TObject}"/> for derived classes.
/// </summary>
[ComVisible(false)]
[Designable(false)]
public abstract class ParameterResolverBase<TObject> : Object2, IParameterResolver<TObject>
{
    /// <summary>
    /// Resolves the parameter.
    /// </summary>
    /// <param name="normalizedName">Name of the parameter (i.e. the ignore-case conversion was already applied, if appropriate).</param>
    /// <param name="obj">The parameter object.</param>
    /// <returns>
    /// True if resolved, false otherwise.
    /// </returns>
    protected abstract bool ResolveParameter([NotNull] string normalizedName, [CanBeNull] out TObject obj);

    /// <summary>
    /// Implements <see cref="IParameterResolver{T}.ResolveParameter"/>.
    /// </summary>
    public bool ResolveParameter(string name, bool ignoreCase, out TObject obj)
    {
        // Validate arguments
        Always.RequiresNotNull(name, nameof(name));

        // Check how it should be
        var normalizedName = NormalizeCasing(name, ignoreCase);

        // Resolve using the protected method
        return ResolveParameter(normalizedName, out obj);
    }

    /// <summary>
    /// Normalizes the casing of the name if specified as such.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="ignoreCase">Whether the name is case-insensitive.</param>
    /// <returns>
    /// Normalized name.
    /// </returns>
    [NotNull]
    protected string NormalizeCasing([NotNull] string name, bool ignoreCase)
    {
        // When case is ignored, the name is upper-cased with the invariant culture. Resolvers must
        // therefore hold keys in that form, for example "SPEED" for "speed".
        Always.RequiresNotNull(name, nameof(name));

        // Case-sensitive: leave as is
        if (!ignoreCase)
        {
            // Case-sensitive lookups pass the name unchanged, so "Speed" and "SPEED" are different
            // parameters.
            return name;
        }

        // Normalize
        return name.ToUpperInvariant();
    }
}
