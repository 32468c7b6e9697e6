/*
 * Records one subscribe action. The point, parameters and arguments go to the ActRecord base after
 * a null check on each, and a caller state, which may be null, is kept alongside.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Instances("BriviNex.BaseLibFactory.Connectivity.Point.SubscribeRecordInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"
)]
[Tester(
    "BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")
]
[Tester(
    "BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")
]
[Tester(
    "BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")
]
public class SubscribeRecord : ActRecord
{
    public SubscribeRecord([CanBeNull] object state, [NotNull] object point, [NotNull] object parameters,
        [NotNull] object arguments)
        : base(point.PassThroughNonNull(nameof(point)), parameters.PassThroughNonNull(nameof(parameters)),
            arguments.PassThroughNonNull(nameof(arguments)))
    {
        // State is set only here; its private setter is not called anywhere else in this class.
        State = state;
    }

    [CanBeNull]
    public object State { get; private set; }

    /// <summary>
    /// A null State interpolates as an empty string, giving "SubscribeRecord - ", and a State of 5
    /// gives "SubscribeRecord - 5".
    /// </summary>
    public override string ToString() =>
        $"{nameof(SubscribeRecord)} - {State}";
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Internal
