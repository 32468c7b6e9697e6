using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{
/// <summary>
/// The <strong>PointChanged</strong> event argument.
/// </summary>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[Instances("BriviNex.BaseLibFactory.Connectivity.Point.PointChangedEventArgsInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PointChangedEventArgs : PointChangedEventArgs<object, object, object>
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public PointChangedEventArgs([CanBeNull] object state,
        [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
        : base(state, Always.PassThroughNonNull(point, nameof(point)),
            Always.PassThroughNonNull(parameters, nameof(parameters)), Always.PassThroughNonNull(arguments, nameof(arguments)))
    {
    }
    #endregion
}
}
