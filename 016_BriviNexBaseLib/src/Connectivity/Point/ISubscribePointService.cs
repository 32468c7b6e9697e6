using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point.Composition;

namespace BriviNex.BaseLib.Connectivity.Point
{
	#region Interface ISubscribePointService

	/// <summary>
	/// Interface to the generic data subscribe point service.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This point service allows implementing a data reader supporting „subscribing“ to the data.
	/// </para>
	/// <para>
	/// To allocate a stateful actor interface, use the <see cref="CreateSubscriber"/> method.
	/// </para>
	/// <para>
	/// To allocate a point-based object needed for given point type, use the <see cref="IOperatePointService.GetParametersType"/>
	/// and <see cref="IOperatePointService.GetArgumentsType"/> methods.
	/// </para>
	/// </remarks>
	[CLSCompliant(true), ComVisible(false), InterfaceCompositor(typeof(SubscribePointServiceCompositor))]
	public interface ISubscribePointService : IOperatePointService
	{
		#region Methods

		/// <summary>
		/// Creates a point actor used to perform the subscribe point operation.
		/// </summary>
		[NotNull]
		IPointSubscriber CreateSubscriber();

		#endregion
	}

	#endregion
}
