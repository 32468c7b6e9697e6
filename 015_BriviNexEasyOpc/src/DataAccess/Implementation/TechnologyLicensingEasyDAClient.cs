/*
 * Splits the inner client's technologies into licensed and unlicensed ones when the client is
 * built, then acts as a composite of the resulting members. Each of Unknown, Com and Xml that the
 * inner client supports gets its license checked. A technology that fails the check gets its own
 * failing member, which holds the licensing exception. The licensed technologies stay with the
 * inner client. For example, if the inner client supports Com|Xml and Xml is unlicensed, the
 * members are an unlicensed Xml client plus the inner client restricted to Com.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;

#nullable enable

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
	/// <summary>
	/// Makes sure that the technology usage has been licensed and throws exceptions if it has not.
	/// </summary>
	[Designable(false)]
	[InheritTesters(false)]
	internal class TechnologyLicensingEasyDAClient: CompositeEasyDAClient
	{
		[NotNull]
		public IEasyDAClient Instance { get; }

		public TechnologyLicensingEasyDAClient([NotNull] IEasyDAClient innerClient,
			[NotNull] IEasyDAClient instance)
		{
			// This must be set before the loop, because CheckLicense reads Instance's type and
			// value.
			this.Instance = instance;

			OpcTechnologies enabledTechnologies = OpcTechnologies.None;
			OpcTechnologies innerTechnologies = innerClient.SupportedTechnologies;
			foreach (OpcTechnologies opcTechnology in new[] { OpcTechnologies.Unknown, OpcTechnologies.Com, OpcTechnologies.Xml })
			{
				// Skips any technology the inner client does not support, so it is neither checked
				// nor added as unlicensed.
				if ((opcTechnology & innerTechnologies) == 0)
					continue;
				Exception? licensingException = this.CheckLicense(opcTechnology);
				// A null result means the license option validated, so the technology is kept.
				if (licensingException == null)
					enabledTechnologies |= opcTechnology;
				else
					this.Add(new TechnologyUnlicensedEasyDAClient(opcTechnology, licensingException));
			}

			// The inner client is added unwrapped only when every supported technology passed the
			// check. Otherwise it is wrapped, which also happens when all of them failed and the
			// enabled set is None.
			this.Add(enabledTechnologies == innerTechnologies ? innerClient :
					new TechnologyRestrictingEasyDAClient(enabledTechnologies, innerClient));
		}

		[CanBeNull]
		private LicensingException? CheckLicense(OpcTechnologies opcTechnology)
		{
			string? licenseOption;
			switch (opcTechnology)
			{
				case OpcTechnologies.Unknown:
					licenseOption = "OpcUnknown";
					break;
				case OpcTechnologies.Com:
					licenseOption = "OpcCom";
					break;
				case OpcTechnologies.Xml:
					licenseOption = "OpcXml";
					break;
				default:
					// The constructor only passes Unknown, Com or Xml, so this branch is not
					// reached from it.
					licenseOption = "OpcInvalid";
					break;
			}
			return EasyOpcCapabilities.Current.TryValidateLicenseOption(this.Instance.GetType(), this.Instance,
				licenseOption, $"The requested OPC Data Access technology '{opcTechnology}'" +
						$" is not licensed. Check the scheme in server URL string.", "{54DB70AE}");
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Invariant.Require(this.Instance != null);
		}
	}
}
