using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Internal
{

/// <summary>
/// Wraps an inner <see cref="IEasyDAClient"/> instance to make some of its supported technologies unsupported.
/// </summary>
/// <remarks>
/// This class may serve as a defense against the technologies that the "inner" client supports, but should not be used
/// due to various reasons.
/// </remarks>
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
public class TechnologyRestrictingEasyDAClient : ForwardingEasyDAClient
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="enabledTechnologies">The technologies to enable.</param>
	/// <param name="innerClient">The inner client.</param>
	public TechnologyRestrictingEasyDAClient(OpcTechnologies enabledTechnologies, [NotNull] IEasyDAClient innerClient) : base(Always.PassThroughNonNull<IEasyDAClient>(innerClient, nameof(innerClient)))
	{
		// EnabledTechnologies is a mask that only narrows what is supported; it never adds
		// technologies the inner client lacks.
		EnabledTechnologies = enabledTechnologies;
	}

	/// <summary>
	/// Gets the OPC technologies to enable.
	/// </summary>
	public OpcTechnologies EnabledTechnologies { get; }

	/// <summary>
	/// Gets the OPC technologies supported.
	/// </summary>
	public override OpcTechnologies SupportedTechnologies => base.SupportedTechnologies & EnabledTechnologies;
}

}
