using System.Collections.ObjectModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Internal;

/// <summary>
///     A service provider that holds a collection of services, in the form of service providers.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, " +
        "PublicKeyToken=c45dd07c296c13ff")]
public class CollectionServiceProvider : Collection<IServiceProvider>, IServiceProvider
{
    /// <inheritdoc cref="IServiceProvider.GetService" />
    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType);

        // Asks each provider in insertion order and returns the first non-null service; an empty
        // collection yields null.
        return this.Select(_ => _.GetService(serviceType)).FirstOrDefault(_ => _ != null);
    }
}
