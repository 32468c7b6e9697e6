/*
 * Declares Code Contracts conditions for _UANodeArguments implementations: Clone and both
 * descriptor getters must return non-null, and both descriptor setters reject null. The member
 * bodies only state these conditions; their default return values are not real results.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	[ContractClassFor(typeof(_UANodeArguments))]
	internal abstract class _UANodeArgumentsContract : _UANodeArguments
	{
		/// <summary>
		/// Abstract members such as this one carry no conditions.
		/// </summary>
		public abstract string DisplayString { get; }

		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();

			return default(object);
		}

		public UAEndpointDescriptor EndpointDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();

				return default(UAEndpointDescriptor);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		public UANodeDescriptor NodeDescriptor
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();

				return default(UANodeDescriptor);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		public abstract object State { get; set; }

		public abstract void SetState(object state);

		/// <summary>
		/// Forwards to the inherited object.GetType, which yields the runtime type.
		/// </summary>
		Type _UANodeArguments.GetType()
		{
			return GetType();
		}
	}
}
