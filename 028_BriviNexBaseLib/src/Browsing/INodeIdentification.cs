namespace BriviNex.BaseLib.Browsing
{
	using System;
#if CONTRACTS_FULL
	using System.Diagnostics.Contracts;
#endif
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	#region Interface INodeIdentification
	[CLSCompliant(true)]
	[ComVisible(false)]
#if CONTRACTS_FULL
	[ContractClass(typeof(INodeIdentificationContract))]
#endif

	public interface INodeIdentification
	{
		[NotNull]
		string GetNodeId([NotNull] object node);

		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
		bool ValidateNodeId([NotNull] string nodeId, [CanBeNull] out string errorMessage);
	}
	#endregion
}
