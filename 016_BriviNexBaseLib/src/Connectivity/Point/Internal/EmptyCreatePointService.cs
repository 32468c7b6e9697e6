/*
 * Gives a create point service that advertises no creatable types, for use where no real one is
 * configured. Types yields an empty sequence, so a caller that consults it first finds nothing to
 * ask for. A direct CreateObject call always fails with an ArgumentException that names the
 * requested type and carries a fixed error id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// This implementation of a point tag create service supports no types and is normally only used as a default.
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Instances(
    "BriviNex.BaseLibFactory.Connectivity.Point.EmptyCreatePointServiceInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"
)]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TestOption("UnequalTest", false)]
public class EmptyCreatePointService : ICreatePointService
{
    public IEnumerable<Type> Types
    {
        // Returns an empty sequence, so no type is ever listed as creatable.
        get { return Enumerable.Empty<Type>(); }
    }

    /// <summary>
    /// Never returns normally: the contract check stops a null type. Any other type gets an
    /// ArgumentException whose message is formatted for the current culture and names the type. A
    /// fixed error id is attached through SetErrorId.
    /// </summary>
    public object CreateObject(Type type)
    {
        // Code Contracts
        Always.RequiresNotNull(type, nameof(type));

        // Always throw.
        throw new ArgumentException(
            string.Format(CultureInfo.CurrentCulture, "Empty create point service cannot create a point of type \"{0}\".",
                type)).SetErrorId("BriviNex.{A2DD6EE1}");
    }
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Internal
