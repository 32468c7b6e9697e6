/*
 * Contract class for the _DAPropertyArguments interface under Code Contracts. Nothing here is
 * meant to run as real logic: the default returns are placeholders, and the contract tools attach
 * the stated conditions to implementations of the interface.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.OperationModel {
[ContractClassFor(typeof(_DAPropertyArguments))]
internal abstract class DAPropertyArgumentsContract : _DAPropertyArguments
{
	/// <summary>
	/// The three descriptor properties share one rule: getters never return null, and setters
	/// refuse null.
	/// </summary>
	public DANodeDescriptor NodeDescriptor { get {ContractUtils.EnsuresNotNullResult<DANodeDescriptor>(); return default(DANodeDescriptor);} set {ContractUtils.RequiresNotNull(value, "value");} }

	public ServerDescriptor ServerDescriptor { get {ContractUtils.EnsuresNotNullResult<ServerDescriptor>(); return default(ServerDescriptor);} set {ContractUtils.RequiresNotNull(value, "value");} }

	public DAPropertyDescriptor PropertyDescriptor { get {ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>(); return default(DAPropertyDescriptor);} set {ContractUtils.RequiresNotNull(value, "value");} }

	/// <summary>
	/// Left abstract with no contract, so implementations face no extra condition here.
	/// </summary>
	public abstract string DisplayString { get; }

	public abstract object State { get; set; }
	
	#region Interface _DAPropertyArguments
	
	/// <summary>
	/// Explicit member: the call below binds to Object.GetType, so it does not recurse.
	/// </summary>
	Type _DAPropertyArguments.GetType()
	{
		return this.GetType();
	}
	#endregion
}
}
