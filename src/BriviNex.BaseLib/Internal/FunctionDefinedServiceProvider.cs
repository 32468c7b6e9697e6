using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal;

/// <summary>
///     A service provider whose behavior is provided by a specified delegate.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class FunctionDefinedServiceProvider : IServiceProvider
{
    #region Construction

    /// <summary>
    ///     Initializes a new instance of this class.
    /// </summary>
    /// <param name="getServiceFunction">
    ///     A function that provides the required services.
    /// </param>
    public FunctionDefinedServiceProvider([NotNull] Func<Type, object?> getServiceFunction)
    {
        // The function is called on every GetService with no caching, so it decides the result
        // each time.
        Always.RequiresNotNull(getServiceFunction);

        _getServiceFunction = getServiceFunction;
    }

    #endregion

    /// <inheritdoc cref="IServiceProvider.GetService" />
    [CanBeNull]
    public object? GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType);

        // Whatever the function returns, including null, goes straight to the caller.
        return _getServiceFunction(serviceType);
    }

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<Type, object?> _getServiceFunction;

    #endregion
}
