using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal
{

#region CollectionServiceProvider type

/// <summary>
/// A collection of IServiceProvider items that also implements the IServiceProvider interface by itself.
/// </summary>
/// <remarks>
/// The IServiceProvider.GetService implementation queries individual items of the collection
/// (in the order they are stored in the collection) and returns the first non-null service returned by the item, if not null.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
    "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class CollectionServiceProvider: Collection<IServiceProvider>, IServiceProvider
{
    #region Methods
        
    /// <summary>
    /// Returns an instance of the specified type, else returns null.
    /// </summary>
    /// <param name="serviceType">An object that specifies the type of service object to get.</param>
    /// <returns>
    /// An object that implements the requested service, or null if this service provider cannot satisfy the request.
    /// </returns>
    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType, "serviceType");
        // Select is lazy, so providers after the first one that returns non-null are never
        // queried. Items are queried in collection order, so earlier items take precedence. An
        // empty collection returns null.
        return
            this
            .Select(provider => provider.GetService(serviceType))
            .FirstOrDefault(service => service != null);
    }

    #endregion Methods
}

#endregion

}
