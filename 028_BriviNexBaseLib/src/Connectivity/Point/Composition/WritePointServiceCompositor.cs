using System;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	/// <summary>
	/// Write point service compositor object.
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
	public class WritePointServiceCompositor : PointServiceCompositor<IWritePointService>, IWritePointService, IOperatePointService, IPointService
	{
		#region IWritePointService Members

		/// <summary>
		/// Creates a point writer object.
		/// </summary>
		public IPointWriter CreateWriter()
		{
			// SingleInterface is read once so the check and the call agree. When one service
			// stands alone, its own writer is returned and no per-point lookup is done for each
			// write.
			IWritePointService singleInterface = SingleInterface;
			if (singleInterface != null)
				return singleInterface.CreateWriter();

			// Otherwise a composite writer is built over this compositor, and each point is routed
			// to the first registered service whose Supports returns true for its type.
			IPointWriter operateObject = new CompositePointWriter(this);
			return operateObject;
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
		/// Gets the type which to use for providing additional arguments necessary for writing
		/// the specified type of point.
		/// </summary>
		public Type GetArgumentsType(Type pointType)
		{
			// Preconditions are checked inside
			return GetInterface(pointType).GetArgumentsType(pointType);
		}

		/// <summary>
		/// Gets the type which to use for providing parameters that identify the point being written to.
		/// </summary>
		public Type GetParametersType(Type pointType)
		{
			// Preconditions are checked inside
			return GetInterface(pointType).GetParametersType(pointType);
		}

		#endregion
	}
}
