using System;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	/// <summary>
	/// Read point service compositor object.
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
	public class ReadPointServiceCompositor : PointServiceCompositor<IReadPointService>, IReadPointService, IOperatePointService, IPointService
	{
		#region IReadPointService Members

		/// <summary>
		/// Creates a point reader object.
		/// </summary>
		public IPointReader CreateReader()
		{
			// SingleInterface is read once into a local so the null test and the call use the same
			// value even if the service set changes in between.
			IReadPointService singleInterface = SingleInterface;
			if (singleInterface != null)
				return singleInterface.CreateReader();

			// With no single service to hand over to, a composite reader is returned that holds
			// this compositor and so picks a service per point type on each request.
			IPointReader pointReader = new CompositePointReader(this);
			return pointReader;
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
		/// Gets the type which to use for providing additional arguments necessary for reading
		/// the specified type of point.
		/// </summary>
		public Type GetArgumentsType(Type pointType)
		{
			// Preconditions are checked inside
			return GetInterface(pointType).GetArgumentsType(pointType);
		}

		/// <summary>
		/// Gets the type which to use for providing parameters that identify the point being read.
		/// </summary>
		public Type GetParametersType(Type pointType)
		{
			// Preconditions are checked inside
			return GetInterface(pointType).GetParametersType(pointType);
		}

		#endregion
	}
}
