using System;
#if CONTRACTS_FULL
using System.Diagnostics.Contracts;
#endif
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
	#region Interface IEndpointBrowseNode
	[ComVisible(false)]
#if CONTRACTS_FULL
	[ContractClass(typeof(IEndpointBrowseNodeContract))]
#endif
	public interface IEndpointBrowseNode
	{
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		EndpointDescriptor EndpointDescriptor { get; }

		[CanBeNull]
		string ApplicationName { get; }
	}
	#endregion
}
