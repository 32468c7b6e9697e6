/*
 * Declares Code Contracts conditions for _AEConditionState implementers. Clone must not return
 * null, and neither may the getters of StandardName, SubconditionElements, AttributeValues,
 * Quality, AcknowledgerId and Comment. The setters of StandardName, SubconditionElements,
 * AttributeValues and Quality reject null, so a value assigned through them fits the non-null
 * promise when it is read back. The flags, the times and ActiveSubcondition stay abstract with no
 * conditions.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
	using System;
	using System.Diagnostics.Contracts;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
	using BriviNex.EasyOpc.DataAccess;

	#region _AEConditionState contract class

	/// <summary>
	///  Contract class for interface <see cref="_AEConditionState">_AEConditionState</see>.
	/// </summary>
	[ContractClassFor(typeof (_AEConditionState))]
	internal abstract class _AEConditionStateContract : _AEConditionState
	{
		#region Object

		/// <inheritdoc />
		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			// The default return only lets the body compile; implementations supply the actual
			// clone.
			return default(object);
		}

		/// <inheritdoc />
		public abstract string DisplayString { get; }

		#endregion

		#region _AEConditionState

		/// <inheritdoc />
		Type _AEConditionState.GetType()
		{
			// Within this explicit implementation the call binds to Object.GetType and yields the
			// runtime type, so it does not call itself.
			return GetType();
		}

		/// <inheritdoc />
		public string StandardName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return default(string);
			}
			// Null is rejected on assignment, which matches the getter's non-null postcondition.
			set { ContractUtils.RequiresNotNull(value, "value"); }

		}

		/// <inheritdoc />
		public AESubconditionElementCollection SubconditionElements
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AESubconditionElementCollection>();
				return default(AESubconditionElementCollection);
			}
			set { ContractUtils.RequiresNotNull(value, "value"); }
		}

		/// <inheritdoc />
		public AEAttributeValueDictionary AttributeValues
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<AEAttributeValueDictionary>();
				return default(AEAttributeValueDictionary);
			}
			set { ContractUtils.RequiresNotNull(value, "value"); }
		}

		/// <inheritdoc />
		public abstract AESubconditionElement ActiveSubcondition { get; set; }

		/// <inheritdoc />
		public abstract bool Enabled { get; set; }

		/// <inheritdoc />
		public abstract bool Active { get; set; }

		/// <inheritdoc />
		public abstract bool Acknowledged { get; set; }

		/// <inheritdoc />
		public DAQuality Quality
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DAQuality>();
				// As in the other getters, this default only satisfies the compiler; the class is
				// abstract, so callers get values from implementations.
				return default(DAQuality);
			}
			set { ContractUtils.RequiresNotNull(value, "value"); }
		}

		/// <inheritdoc />
		public abstract DateTime ActiveTime { get; set; }

		/// <inheritdoc />
		public abstract DateTime ActiveTimeLocal { get; set; }

		/// <inheritdoc />
		public abstract DateTime SubconditionActiveTime { get; set; }

		/// <inheritdoc />
		public abstract DateTime SubconditionActiveTimeLocal { get; set; }

		/// <inheritdoc />
		public abstract DateTime InactiveTime { get; set; }

		/// <inheritdoc />
		public abstract DateTime InactiveTimeLocal { get; set; }

		/// <inheritdoc />
		public abstract DateTime AcknowledgeTime { get; set; }

		/// <inheritdoc />
		public abstract DateTime AcknowledgeTimeLocal { get; set; }

		/// <inheritdoc />
		public string AcknowledgerId
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return default(string);
			}
			// The setter places no condition on the assigned value; only the getter carries a
			// postcondition.
			set { }
		}

		/// <inheritdoc />
		public string Comment
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return default(string);
			}
			// Same pattern as AcknowledgerId: a non-null result is promised and assignment is
			// unconstrained.
			set { }
		}

		#endregion
	}

	#endregion
}
