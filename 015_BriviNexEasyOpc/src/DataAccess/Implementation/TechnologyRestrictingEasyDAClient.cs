/*
 * Forwards everything to the inner client but reports only the technologies that are both
 * supported by it and enabled here.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#nullable enable

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
	[Designable(false)]
	[InheritTesters(false)]
	internal class TechnologyRestrictingEasyDAClient : ForwardingEasyDAClient
	{
		public TechnologyRestrictingEasyDAClient(OpcTechnologies enabledTechnologies, [NotNull] IEasyDAClient innerClient)
			:
			base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
		{
			this.EnabledTechnologies = enabledTechnologies;
		}

		public OpcTechnologies EnabledTechnologies { get; }

		public override OpcTechnologies SupportedTechnologies
		{
			// Bitwise intersection. For example, inner Com|Xml with enabled Com gives Com, and
			// enabled None gives None.
			get { return base.SupportedTechnologies & this.EnabledTechnologies; }
		}
	}
}
