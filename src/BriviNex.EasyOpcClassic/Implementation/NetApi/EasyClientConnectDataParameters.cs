/*
 * Holds adaptable connection parameters together with two sets of COM instantiation parameters.
 * All three are set once in the constructor and exposed read-only.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
	internal class EasyClientConnectDataParameters
	{
		public EasyClientConnectDataParameters([NotNull] object adaptableParameters,
			[NotNull] ComInstantiationParameters machineEffectiveComInstantiationParameters,
			[NotNull] ComInstantiationParameters clientEffectiveComInstantiationParameters)
		{
			AdaptableParameters = adaptableParameters;
			MachineEffectiveComInstantiationParameters = machineEffectiveComInstantiationParameters;
			ClientEffectiveComInstantiationParameters = clientEffectiveComInstantiationParameters;
		}

		[NotNull]
		public object AdaptableParameters { get; }

		/// <summary>
		/// When browsing COM servers, the machine-effective set configures the server enumerator,
		/// and the client-effective set configures the servers themselves.
		/// </summary>
		[NotNull]
		public ComInstantiationParameters MachineEffectiveComInstantiationParameters { get; }

		[NotNull]
		[Description("Determines the effective COM instantiation parameters.")]
		public ComInstantiationParameters ClientEffectiveComInstantiationParameters { get; }

	} // class EasyClientConnectDataParameters

} // namespace BriviNex.EasyOpc.Implementation.NetApi
