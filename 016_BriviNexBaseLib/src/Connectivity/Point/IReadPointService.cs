using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point.Composition;

namespace BriviNex.BaseLib.Connectivity.Point
{
	#region Interface IReadPointService

	/// <summary>
	/// Interface to the generic data read point service.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This point service allows implementing a data reader, that is, a class that presents individual
	/// „live“ data from a data source.
	/// </para>
	/// <para>
	/// To allocate a stateful actor interface, use the <see cref="CreateReader"/> method.
	/// </para>
	/// <para>
	/// To allocate a point-based object needed for given point type, use the <see cref="IOperatePointService.GetParametersType"/>
	/// and <see cref="IOperatePointService.GetArgumentsType"/> methods.
	/// </para>
	/// </remarks>
	[CLSCompliant(true), ComVisible(false), InterfaceCompositor(typeof(ReadPointServiceCompositor))]
	public interface IReadPointService : IOperatePointService
	{
		#region Methods

		/// <summary>
		/// Creates a point actor used to perform the read point operation.
		/// </summary>
		[NotNull]
		IPointReader CreateReader();

		#endregion
	}

	#endregion
}
