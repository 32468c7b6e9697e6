/*
 * Code Contracts contract class for _EasyAEClientConfiguration: its getters promise non-null
 * results, and its setters reject null values.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	#region Using Directives

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	#endregion

	/// <exclude/>
	[ContractClassFor(typeof(_EasyAEClientConfiguration))]
	internal abstract class EasyAEClientConfigurationContract : _EasyAEClientConfiguration
	{
		/// <summary>
		/// Left abstract, so this member and CustomReference carry no contract conditions.
		/// </summary>
		public abstract string DisplayString { get; }


		public abstract string CustomReference { get; set; }


		/// <summary>
		/// The getter promises a non-null result, and the setter requires a non-null value. The
		/// default return only lets the contract body compile.
		/// </summary>
		public global::BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEAdaptableParameters AdaptableParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEAdaptableParameters>();
				return default(global::BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEAdaptableParameters);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		/// <summary>
		/// Read-only, with a non-null postcondition.
		/// </summary>
		public global::BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient SharedInstance
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient>();
				return default(global::BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient);
			}
		}

		public global::BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAESharedParameters SharedParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<global::BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAESharedParameters>();
				return default(global::BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAESharedParameters);
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		/// <summary>
		/// Inside the class, the unqualified GetType call binds to Object.GetType, not to this
		/// explicit implementation, so it returns the runtime type and does not recurse.
		/// </summary>
		System.Type _EasyAEClientConfiguration.GetType()
		{
			return GetType();
		}
	}
}
