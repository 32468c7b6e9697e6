using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// Class to capture an invocation of <see cref="IPointSubscriber.Subscribe" />.
/// </summary>
/// <threadsafety static="true" instance="true" />
[CLSCompliant(true)]
[ComVisible(false)]
[Testing.Instances("BriviNex.BaseLibFactory.Connectivity.Point.SubscribeRecordInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Serializable]
public class SubscribeRecord : ActRecord
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="SubscribeRecord" /> class.
    /// </summary>
    /// <param name="state">State parameter given on request.</param>
    /// <param name="point">The point object.</param>
    /// <param name="parameters">The parameters describing how the point is to be read.</param>
    /// <param name="arguments">The arguments of the point.</param>
    public SubscribeRecord([CanBeNull] object? state, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
        : base(Always.PassThroughNonNull(point, nameof(point)), Always.PassThroughNonNull(parameters, nameof(parameters)), Always.PassThroughNonNull(arguments, nameof(arguments)))
    {
        // State may be null, while point, parameters and arguments are rejected when null before
        // the base constructor receives them.
        State = state;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the state parameter given on request.
    /// </summary>
    /// <value>
    /// The state.
    /// </value>
    /// <threadsafety
    /// static="true"
    /// instance="true"
    /// />
    [CanBeNull]
    public object? State { get; private set; }
    #endregion

    #region Public Methods

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    /// <threadsafety static="true" instance="true" />
    public override string ToString()
    {
        // A null State shows up as an empty string after the dash, so the text reads
        // "SubscribeRecord - ".
        return $"{nameof(SubscribeRecord)} - {State}";
    }
    #endregion
}
