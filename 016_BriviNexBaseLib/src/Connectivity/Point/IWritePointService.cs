using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point.Composition;

namespace BriviNex.BaseLib.Connectivity.Point
{
	#region Interface IWritePointService

	/// <summary>
	/// Interface to the generic data write point service.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This point service allows implementing a data writer, that is, a class that passes individual „live“
	/// data to a data sink.
	/// </para>
	/// <para>
	/// To allocate a stateful actor interface, use the <see cref="CreateWriter"/> method.
	/// </para>
	/// <para>
	/// To allocate a point-based object needed for given point type, use the <see cref="IOperatePointService.GetParametersType"/>
	/// and <see cref="IOperatePointService.GetArgumentsType"/> methods.
	/// </para>
	/// </remarks>
	[CLSCompliant(true), ComVisible(false), InterfaceCompositor(typeof(WritePointServiceCompositor))]
	public interface IWritePointService : IOperatePointService
	{
		#region Methods

		/// <summary>
		/// Creates a point actor used to perform the write point operation.
		/// </summary>
		[NotNull]
		IPointWriter CreateWriter();

		#endregion
	}

	#endregion
}
