using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal.Extensions;

/// <summary>
///     Provides a number of extensions for interface <c>IEnvironment</c>.
/// </summary>
[ComVisible(false)]
public static class IEnvironmentExtension
{
    /// <summary>
    ///     Safely obtains the MachineName property for the given environment.
    /// </summary>
    /// <returns>
    ///     The name or <c>null</c>, if not available.
    /// </returns>
    /// <param name="environment">
    ///     The environment whose MachineName should be obtained.
    /// </param>
    /// <remarks>
    ///     <para>
    ///         This method solves the problem of the MachineName property sometimes throwing an <c>InvalidOperationException</c><c>.</c>
    ///     </para>
    /// </remarks>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static string? SafeGetMachineName([NotNull] this IEnvironment environment)
    {
        Always.RequiresNotNull(environment);

        // Only InvalidOperationException is caught; any other exception still propagates to the
        // caller.
        try
        {
            return environment.MachineName;
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }
}
