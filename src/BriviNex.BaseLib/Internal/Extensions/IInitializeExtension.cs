using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Internal.Extensions;

/// <summary>
///     Provides a number of extension method for the <see cref="IInitialize{T}" /> interface.
/// </summary>
[ComVisible(false)]
public static class IInitializeExtension
{
    /// <summary>
    ///     Ensures that the value is created (initialized).
    /// </summary>
    /// <typeparam name="T">
    ///     The type of the value being initialized.
    /// </typeparam>
    /// <param name="initialize">
    ///     The initialize object (instance of a class that implements this interface).
    /// </param>
    /// <remarks>
    ///     Calling this method is equivalent to executing the following code:
    ///     <code>
    /// ObjectUtilities.Ignore(initialize.Value);
    /// </code>
    /// </remarks>
    public static void AssureValueCreation<T>([NotNull] this IInitialize<T> initialize)
    {
        Always.RequiresNotNull(initialize);

        // Reading Value forces creation; the result itself is discarded.
        ObjectUtilities.Ignore(initialize.Value);
    }

    /// <summary>
    ///     Gets the value if it is created (initialized), default value if not.
    /// </summary>
    /// <typeparam name="T">
    ///     The type of the value being initialized.
    /// </typeparam>
    /// <param name="initialize">
    ///     The initialize object (instance of a class that implements this interface).
    /// </param>
    /// <returns>
    ///     The value if it is already created (initialized), default value if not.
    /// </returns>
    [CanBeNull]
    public static T? ValueOrDefault<T>([NotNull] this IInitialize<T> initialize)
    {
        Always.RequiresNotNull(initialize);

        // IsValueCreated is checked first so this call never triggers creation.
        if (!initialize.IsValueCreated)
            return default(T);

        return initialize.Value;
    }
}
