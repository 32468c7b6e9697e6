/*
 * Acts as the code contract class for the _EasyMachineParameters interface, so its conditions
 * apply to every implementation. Clone must return a non-null object, and the
 * MachineReconnectDelay setter requires a value of zero or more. The other members are abstract
 * and add no conditions.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Engine.ComTypes
{
	/// <exclude/>
	[ContractClassFor(typeof(_EasyMachineParameters))]
	internal abstract class EasyMachineParametersContract : _EasyMachineParameters
	{
		public abstract string DisplayString {
			get;
		}

		public abstract string StandardName {
			get;
			set;
		}

		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			return default(object);
		}

		#region Entries

		/// <exclude/>
		public abstract int ExecutionContext {
			get;
			set;
		}

		/// <exclude/>
		public int MachineReconnectDelay {
			// A value of 0 passes, while -1 fails with ArgumentOutOfRangeException.
			set { Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0); }
		}

		/// <exclude/>
		public abstract bool TurnOffActivationSecurity {
			get;
			set;
		}

		/// <exclude/>
		public abstract bool UseCustomSecurity {
			get;
			set;
		}

		/// <exclude/>
		public abstract bool TurnOffCallSecurity {
			get;
			set;
		}

		/// <exclude/>
		public abstract bool BrowseViaCategories {
			get;
			set;
		}

		/// <exclude/>
		public abstract bool BrowseFromRegistry {
			get;
			set;
		}
		#endregion

		System.Type _EasyMachineParameters.GetType()
		{
			// Resolves to object.GetType, so the explicit interface member reports the runtime
			// type.
			return GetType();
		}
	}
}
