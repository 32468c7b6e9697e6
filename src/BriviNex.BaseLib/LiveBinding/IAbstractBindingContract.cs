/*
 * Contract for IAbstractBinding. ValueTarget and the three description methods must return
 * non-null values. format and formatProvider carry no precondition, so this contract does not
 * reject null arguments.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.ComponentModel.Referencing;

namespace BriviNex.BaseLib.LiveBinding
{
	[ContractClassFor(typeof(IAbstractBinding))]
	abstract class IAbstractBindingContract : IAbstractBinding
	{
		public ValueTarget ValueTarget
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<ValueTarget>();
				return default!;
			}
		}

		/// <summary>
		/// The mapping, source and target descriptions all share this same non-null postcondition.
		/// </summary>
		public string GetMappingDescription(string format, IFormatProvider formatProvider)
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}

		public string GetSourceDescription(string format, IFormatProvider formatProvider)
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}

		public string GetTargetDescription(string format, IFormatProvider formatProvider)
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return default!;
		}
	}
}
