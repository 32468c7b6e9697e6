using System;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	/// <summary>
	/// Subscribe point service compositor object.
	/// </summary>
	[CLSCompliant(true)]
	// ReSharper disable once RedundantNameQualifier
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class SubscribePointServiceCompositor : PointServiceCompositor<ISubscribePointService>, ISubscribePointService, IOperatePointService, IPointService
	{
		#region ISubscribePointService Members

		/// <summary>
		/// Creates a point subscriber object.
		/// </summary>
		public IPointSubscriber CreateSubscriber()
		{
			// SingleInterface is read once into a local so the null test and the call see the same
			// value. When it is set, the subscriber comes straight from that service, with no
			// composite layer around it.
			ISubscribePointService singleInterface = SingleInterface;
			if (singleInterface != null)
				return singleInterface.CreateSubscriber();

			// Otherwise a composite subscriber wraps this compositor. It receives the concrete
			// SubscribePointServiceCompositor type because its constructor needs that type, not
			// just the interface.
			IPointSubscriber pointSubscriber = new CompositePointSubscriber(this);
			return pointSubscriber;
		}

		#endregion

		#region IOperatePointService Members

		/// <summary>
		/// Determines whether given operation succeeded.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public bool Succeeded(object point, object arguments)
		{
			// Preconditions are checked inside
			return GetInterface(point.GetType()).Succeeded(point, arguments);
		}

		/// <summary>
		/// Gets the type which to use for providing additional arguments necessary for subscribing to
		/// the specified type of point.
		/// </summary>
		public Type GetArgumentsType(Type pointType)
		{
			// Preconditions are checked inside
			return GetInterface(pointType).GetArgumentsType(pointType);
		}

		/// <summary>
		/// Gets the type which to use for providing parameters that identify the point being subscribed to.
		/// </summary>
		public Type GetParametersType(Type pointType)
		{
			// Preconditions are checked inside
			return GetInterface(pointType).GetParametersType(pointType);
		}

		#endregion
	}
}
