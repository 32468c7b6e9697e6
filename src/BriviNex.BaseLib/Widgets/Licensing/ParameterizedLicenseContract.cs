using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Widgets.Licensing
{
	/// <summary>
	/// Contract class for the <see cref="ParameterizedLicense"/> class.
	/// </summary>
	// ReSharper disable once CheckNamespace
	[ContractClassFor(typeof(ParameterizedLicense))]  // To support Code Contracts
	internal abstract class ParameterizedLicenseContract : ParameterizedLicense
	{
		#region Public interface

		/// <exclude/>
		public override bool IsOptionAllowed(string optionName)
		{
			// Every override inherits this non-null precondition on the option name.
			ContractUtils.RequiresNotNull(optionName, nameof(optionName));

			return default(bool);
		}

		#endregion
	}
}
