using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.Boxing.Redistributables;

namespace BriviNex.EasyOpc.Internal
{
	/// <summary>
	/// Performs controlled boxing of OPC Core Components Proxy-Stub marshalling interoperability assemblies.
	/// </summary>
	internal static class OpcPSBoxing
	{
		/// <summary>
		/// One lock guards both the cached setting and the boxer instance, so the setting is read
		/// once and boxing is attempted at most once.
		/// </summary>
		[NotNull]
		private static readonly object Serialize = new object();
		// Individual boxed redistributables
		[CanBeNull]
		private static OpcCorePSBoxer _opcCorePSBoxer;

		#region AssureBoxing Methods
		/// <summary>
		/// If any of the technologies specified in the <paramref name="serverDescriptors"/> is COM,
		/// performs controlled boxing of all related OPC Core Component assemblies.
		/// </summary>
		/// <param name="serverDescriptors">A sequence of descriptors of servers to assure the boxing for.</param>
		public static void AssureBoxing([NotNull] IEnumerable<ServerDescriptor> serverDescriptors)
		{
			ContractUtils.RequiresNotNull(serverDescriptors, "serverDescriptors");
		}

		/// <summary>
		/// If the specified <paramref name="technologies"/> has COM, performs controlled boxing of all
		/// related OPC Core Component assemblies.
		/// </summary>
		/// <param name="technologies">An OPC Technologies value.</param>
		public static void AssureBoxing(OpcTechnologies technologies)
		{
			// HasFlag also matches combined values that include COM.
			if (technologies.HasFlag(OpcTechnologies.Com))
			{
				AssureBoxing();
			}
		}

		/// <summary>
		/// If the technology of the specified <paramref name="serverDescriptor"/> is COM, performs controlled boxing
		/// of all related OPC Core Component assemblies.
		/// </summary>
		/// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> instance.</param>
		public static void AssureBoxing([NotNull] ServerDescriptor serverDescriptor)
		{
			ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Stays null until the first read and then caches the configuration value.
		/// </summary>
		private static bool? _enableOpcCorePSBoxer;

		private static bool EnableOpcCorePSBoxer
		{
			get
			{
				lock (Serialize)
				{
					if (!_enableOpcCorePSBoxer.HasValue)
					{
						// The setting key is the full type name plus ".EnableOpcCorePSBoxer". When
						// the setting is absent, boxing is enabled.
						bool value = ConfigurationManagerUtilities.GetBooleanSetting(typeof(OpcPSBoxing).FullName + ".EnableOpcCorePSBoxer", true);
						_enableOpcCorePSBoxer = value;
					}
					return _enableOpcCorePSBoxer.Value;
				}
			}
		}
		#endregion

		private static void AssureBoxing()
		{
			lock (Serialize)
			{
				// The getter takes Serialize again while it is already held here. Monitor locks
				// are reentrant, so this does not deadlock.
				if (EnableOpcCorePSBoxer
					&& _opcCorePSBoxer == null)
				{
					// The boxer is stored before Box runs, so a failed attempt is not repeated.
					// The exception that Box returns is kept instead.
					_opcCorePSBoxer = new OpcCorePSBoxer();
					_opcCorePSBoxingException = _opcCorePSBoxer.Box();
				}
			}
		}

		/// <summary>
		/// A <b>Exception</b> instance containing an exception caught during boxing
		/// of OPC Core Components assemblies. If no exception was raised during boxing, reports <b>null</b>.
		/// </summary>
		[CanBeNull]
		[SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
		private static Exception _opcCorePSBoxingException;

		#region Class Support


		/// <summary>
		/// Validates the internal consistency of this class.
		/// </summary>
		[ContractInvariantMethod, UsedImplicitly]
		private static void ClassInvariant()
		{
			Contract.Invariant(Serialize != null);
		}
		#endregion
	}
}
