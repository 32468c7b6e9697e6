/*
 * Contract class for the _DAItemArguments interface under Code Contracts: its bodies hold only
 * contract calls and dummy returns, and the contract tools attach these conditions to every
 * implementation of that interface.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel {
[ContractClassFor(typeof(_DAItemArguments))]
internal abstract class DAItemArgumentsContract : _DAItemArguments
{
	/// <summary>
	/// The getter states a non-null result; the setter refuses a null value.
	/// </summary>
	public ServerDescriptor ServerDescriptor { get {ContractUtils.EnsuresNotNullResult<ServerDescriptor>(); return default(ServerDescriptor);} set {ContractUtils.RequiresNotNull(value, "value");} }

	public DAItemDescriptor ItemDescriptor { get {ContractUtils.EnsuresNotNullResult<DAItemDescriptor>(); return default(DAItemDescriptor);} set {ContractUtils.RequiresNotNull(value, "value");} }

	public abstract string DisplayString { get; }

	public abstract object State { get; set; }
	
	#region Interface _DAItemArguments
	
	/// <summary>
	/// Within the class body, GetType() binds to Object.GetType, not this explicit member, so there
	/// is no recursion.
	/// </summary>
	Type _DAItemArguments.GetType()
	{
		return this.GetType();
	}
	#endregion
}
}
