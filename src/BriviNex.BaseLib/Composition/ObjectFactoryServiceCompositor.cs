using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Composition;

/// <summary>
/// A compositor of object factory services.
/// </summary>
/// <typeparam name="TInterface"> The type of the interface to compose. </typeparam>
[ComVisible(false)]
[CLSCompliant(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ObjectFactoryServiceCompositor<TInterface> : InterfaceCompositorBase<TInterface>, IObjectFactoryService where TInterface : IObjectFactoryService
{
    #region IObjectFactoryService Members

    /// <summary>
    /// Gets types of objects the factory service can create.
    /// </summary>
    public IEnumerable<Type> Types
    {
        // The sequence is built lazily over a snapshot of the providers, and duplicates are kept,
        // so a type that two services offer appears twice.
        get { return Interfaces.Aggregate(Enumerable.Empty<Type>(), (types, service) => types.Concat(service.Types)); }
    }

    /// <summary>
    /// Creates the instance of specified type.
    /// </summary>
    /// <param name="type"> A type to create an instance of. </param>
    public Object CreateObject(Type type)
    {
        Always.RequiresNotNull(type, nameof(type));

        // The first service in insertion order that lists the type wins, so the order in which
        // services are registered decides which one creates a shared type.
        foreach (var service in Interfaces)
            if (service.Types.ContainsReference(type))
                return service.CreateObject(type);

        // This exception is reached when the collection is empty or when no service lists the
        // type.
        throw new ArgumentException($@"Object factory service compositor cannot create an object of type ""{type}"".").SetErrorId("BriviNex.{6416A13E}");
    }

    #endregion
}
