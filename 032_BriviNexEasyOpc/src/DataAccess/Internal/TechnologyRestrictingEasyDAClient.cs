using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.ObjectModel;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Diagnostics;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.ObjectSpace;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.ObjectSpace;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
	/// <summary>
	/// For its EasyDA functionality, delegates the access to a base client.
	/// </summary>
	[Designable(false)]
	[InheritTesters(false)]
	internal class TechnologyRestrictingEasyDAClient : DelegatingEasyDAClient
	{
		#region Construction and destruction

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public TechnologyRestrictingEasyDAClient(
			OpcTechnologies enabledTechnologies, [NotNull] IEasyDAClient baseClient)
			: base(baseClient)
		{
			// Runs after base(baseClient), so the base constructor receives the client before this
			// null check.
			ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));

			EnabledTechnologies = enabledTechnologies;
		}

		#endregion

		/// <summary>
		/// The technologies enabled by this client.
		/// </summary>
		public OpcTechnologies EnabledTechnologies { get; }

		/// <summary>
		/// Gets the OPC technologies supported, restricted to the enabled technologies.
		/// </summary>
		public override OpcTechnologies SupportedTechnologies
		{
			get
			{
				// A bitwise AND: if the base supports Com | Xml and only Com is enabled, Com is
				// reported; enabling nothing reports no technologies.
				return base.SupportedTechnologies & EnabledTechnologies;
			}
		}
	}
}
