using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Abstraction of a generic parameter resolver.
/// </summary>
[ComVisible(false)]
public interface IParameterResolver<TObject>
{
    #region Methods

    /// <summary>
    /// Tries to resolve a parameter by its name.
    /// </summary>
    /// <param name="name">Name of the parameter.</param>
    /// <param name="ignoreCase">If true, the name comparison is case-insensitive.</param>
    /// <param name="obj">Receives the resulting object (parameter value), or null if the name was not found.</param>
    /// <returns>
    /// True if the named parameter was recognized by the resolver, false otherwise.
    /// </returns>
    bool ResolveParameter([NotNull] string name, bool ignoreCase, [CanBeNull] out TObject? obj);

    #endregion
}
