using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// Create point service that does not support creating any points.
/// </summary>
/// <threadsafety static="true" instance="true" />
[CLSCompliant(true)]
[ComVisible(false)]
[Testing.Instances("BriviNex.BaseLibFactory.Connectivity.Point.EmptyCreatePointServiceInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.TestOption("UnequalTest", false)]
[Serializable]
public class EmptyCreatePointService : ICreatePointService
{
#region IObjectFactoryService Members

    /// <summary>
    /// Gets a set of supported object types recognized by this instance of the object factory service.
    /// </summary>
    /// <value>The set of supported object types recognized by this instance of the object factory service.</value>
    /// <threadsafety static="true" instance="true" />
    public IEnumerable<Type> Types
    {
        // The shared empty array is returned, so every read gives the same instance and nothing is
        // allocated.
        get { return Array.Empty<Type>(); }
    }

    /// <summary>
    /// Creates an object of the specified type.
    /// </summary>
    /// <param name="type">The type of the object to be created.</param>
    /// <returns>
    /// The created object.
    /// </returns>
    /// <threadsafety
    /// static="true"
    /// instance="true"
    /// />
    public object CreateObject(Type type)
    {
        // A null type throws before the unsupported-type error, so the two failures stay distinct.
        Always.RequiresNotNull(type, nameof(type));

        // This always throws for a non-null type, so CreateObject never returns. The error id lets
        // callers recognize this case.
        throw new ArgumentException(
            string.Format(CultureInfo.CurrentCulture, "Empty create point service cannot create a point of type \"{0}\".", type)).
            SetErrorId("BriviNex.{A2DD6EE1}");
    }

#endregion
}
