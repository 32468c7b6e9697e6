/*
 * Gives each inner service of DAConnectivity a back-reference to its owning connectivity. The
 * reference is set once in the constructor, must not be null, and is checked again by the contract
 * invariant; the services use it to reach templates, clients and other shared state.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Diagnostics.Contracts;

public sealed partial class DAConnectivity
	{
		[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
		private abstract class InnerService
		{
			protected InnerService([NotNull] DAConnectivity connectivity)
			{
				ContractUtils.RequiresNotNull(connectivity, "connectivity");
				Connectivity = connectivity;
			}

			[NotNull]
			protected DAConnectivity Connectivity { get; private set; }

			[System.Diagnostics.Contracts.ContractInvariantMethod]
			[UsedImplicitly]
			private void ObjectInvariant()
			{
				System.Diagnostics.Contracts.Contract.Invariant((object)Connectivity != null);
			}
		}
	}
}
