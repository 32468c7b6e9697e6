using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point
{
	#region Interface IOperatePointService

	/// <summary>
	/// Interface to a single-point operation service, such as read or write.
	/// </summary>
	[CLSCompliant(true), ComVisible(false)]
	public interface IOperatePointService : IPointService
	{
		/// <summary>
		/// Gets the type of object that holds the operation arguments.
		/// </summary>
		/// <param name="pointType">
		/// Type of point for which to get the arguments type. Must be a subclass of <see cref="OperatePoint"/>.
		/// </param>
		[NotNull]
		Type GetArgumentsType([NotNull] Type pointType);

		/// <summary>
		/// Gets the type of object that holds the point parameters.
		/// </summary>
		/// <param name="pointType">
		/// Type of point for which to get the parameters type. Must be a subclass of <see cref="OperatePoint"/>.
		/// </param>
		[NotNull]
		Type GetParametersType([NotNull] Type pointType);

		/// <summary>
		/// Returns a value that tells whether the operation on the given point succeeded.
		/// </summary>
		/// <param name="point">The point instance used in the method call. Cannot be null.</param>
		/// <param name="arguments">The arguments instance used in the method call. Cannot be null.</param>
		bool Succeeded([NotNull] object point, [NotNull] object arguments);
	}

	#endregion
}
