using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Widgets.Licensing
{
	// ReSharper disable once CheckNamespace

	/// <exclude/>
	[ContractClass(typeof(ParameterizedLicenseContract))]  // To support Code Contracts
	[ComVisible(false)]
	public abstract class ParameterizedLicense : License
	{
		/// <exclude/>
		public abstract bool IsOptionAllowed([NotNull] string optionName);
	}
}
