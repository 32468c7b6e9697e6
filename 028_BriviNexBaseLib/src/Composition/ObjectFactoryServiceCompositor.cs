/*
 * Presents a list of object factory services as one object factory service, reporting through
 * Types the types that every composed service reports, in list order. Duplicates across services
 * are kept.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Composition
{

/// <summary>
/// Compositor of object factory service.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class ObjectFactoryServiceCompositor<TInterface> : InterfaceCompositorBase<TInterface>, IObjectFactoryService
    where TInterface : IObjectFactoryService
{
    #region IObjectFactoryService Members

    /// <summary>
    /// Returns a collection of object types that a factory creates.
    /// </summary>
    public IEnumerable<Type> Types
    {
        get
        {
            // Aggregate starts from an empty sequence and chains one Concat per service. For
            // example, services reporting {A, B} and {C} yield A, B, C, and no services yield an
            // empty sequence. Each service's Types property is read here, but its elements are
            // enumerated only when the caller iterates the result.
            return Interfaces
                .Aggregate(Enumerable.Empty<Type>(), (types, service) => types.Concat(service.Types));
        }
    }

    #endregion

    /// <summary>
    /// Declares no invariants of its own for the contract tools.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
}
