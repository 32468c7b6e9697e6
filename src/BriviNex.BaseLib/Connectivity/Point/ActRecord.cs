/*
 * Holds one requested act as three non-null objects (point, parameters, arguments) that never
 * change after construction. CumulativePointActor.Act builds one per call and either performs it
 * at once or queues it until thaw; ReadModifyWrite later casts Arguments to the caller's
 * write-arguments type.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point
{
/// <summary>
/// A record about a performed act (operation).
/// </summary>
[Serializable]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[Designable(false)]
[Instances("BriviNex.BaseLibFactory.Connectivity.Point.ActRecordInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ActRecord : Object2
{
    #region Construction
    /// <summary>
    /// Constructor.
    /// </summary>
    public ActRecord([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
    {
        // All three checks run before any property is set, so a null argument fails construction
        // and no partly filled record exists.
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));

        // The get-only properties can only be set here, and they keep the given references rather
        // than copies.
        this.Point = point;
        this.Parameters = parameters;
        this.Arguments = arguments;
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Arguments.
    /// </summary>
    [NotNull]
    public object Arguments { get; }

    /// <summary>
    /// Parameters.
    /// </summary>
    [NotNull]
    public object Parameters { get; }

    /// <summary>
    /// Point.
    /// </summary>
    [NotNull]
    public object Point { get; }
    #endregion
}
}
