namespace BriviNex.BaseLib.Connectivity.Point
{

#region Using directives

using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// Contains parameters and arguments of a subscription in a queue stack of pending
/// point subscribes in an "accumulate-and-bulk-execute" mode implemented by the
/// <see cref="CumulativePointSubscriber" /> class.
/// </summary>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[Instances("BriviNex.BaseLibFactory.Connectivity.Point.SubscribeRecordInstances, BriviNex.BaseLibFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Serializable]
public class SubscribeRecord : ActRecord
{
	#region Public Constructor

	/// <summary>
	/// Initializes a new instance of the object.
	/// </summary>
	/// <param name="state">User-defined state that will be preserved with the subscription and will appear subsequently
	/// in the event arguments of <see cref="CumulativePointSubscriber.PointChanged"/> event. May be null.</param>
	/// <param name="point">Point specification. Must not be a null reference.</param>
	/// <param name="parameters">Parameters of the operation. Must not be a null reference.</param>
	/// <param name="arguments">Arguments of the operation. Must not be a null reference.</param>
	/// <exception cref="ArgumentNullException">
	///   <para>Parameter <paramref name="point" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>
	///   <para>- or -</para>
	///   <para>Parameter <paramref name="parameters" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>
	///   <para>- or -</para>
	///   <para>Parameter <paramref name="arguments" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public SubscribeRecord(
		[CanBeNull] object state, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments) :
		base(Always.PassThroughNonNull(point, nameof(point)), Always.PassThroughNonNull(parameters, nameof(parameters)),
			Always.PassThroughNonNull(arguments, nameof(arguments)))
	{
		// The point, parameters and arguments were already checked in the base call before
		// ActRecord's constructor ran. State is the only value allowed to be null, and it cannot
		// be changed after construction.
		State = state;
	}


	#endregion

	#region Public Properties

	/// <summary>
	/// User-defined state that will be preserved with the subscription and will appear subsequently
	/// in the event arguments of <see cref="CumulativePointSubscriber.PointChanged"/> event. May be null.
	/// </summary>
	[CanBeNull]
	public object State { get; private set; }

	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	public override string ToString()
	{
		// Only State is shown. A null State prints nothing after the dash, and the point and
		// arguments never appear.
		return $"{nameof(SubscribeRecord)} - {State}";
	}
	#endregion
}

}
