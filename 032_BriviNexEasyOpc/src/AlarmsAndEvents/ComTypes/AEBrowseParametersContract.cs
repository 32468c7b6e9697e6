/*
 * Declares Code Contracts postconditions for _AEBrowseParameters implementers: Clone and the
 * VendorFilter getter must not return null, and the other members carry no conditions.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
	using System;
	using System.Diagnostics.Contracts;
	using BriviNex.BaseLib.Diagnostics.Contracts;

	#region _AEBrowseParameters contract class

	/// <summary>
	///  Contract class for interface <see cref="_AEBrowseParameters">_AEBrowseParameters</see>.
	/// </summary>
	[ContractClassFor(typeof (_AEBrowseParameters))]
	internal abstract class AEBrowseParametersContract : _AEBrowseParameters
	{
		#region _AEBrowseParameters

		/// <inheritdoc />
		public object Clone()
		{
			ContractUtils.EnsuresNotNullResult<object>();
			// The default return only lets the body compile; implementations supply the real
			// values.
			return default(object);
		}

		/// <inheritdoc />
		public abstract string DisplayString { get; }

		/// <inheritdoc />
		Type _AEBrowseParameters.GetType()
		{
			// Here the name resolves to Object.GetType, which gives the runtime type without
			// recursing into this member.
			return GetType();
		}

		/// <inheritdoc />
		public abstract string StandardName { get; set; }

		/// <inheritdoc />
		public abstract AEBrowseFilter BrowseFilter { get; set; }

		/// <inheritdoc />
		public string VendorFilter
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return default(string);
			}
			set { }
		}

		#endregion
	}

	#endregion
}
