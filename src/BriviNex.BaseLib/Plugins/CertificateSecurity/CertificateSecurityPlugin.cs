using System.ComponentModel.Design;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.CommandLine;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Security.Internal.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Plugins.CertificateSecurity;

/// <summary>
/// Certificate security plugin.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class CertificateSecurityPlugin : Plugin<CertificateSecurityParameters>, ICommandLineParticipant
{
	/// <summary>
	/// The three names below identify this participant among the command-line participants;
	/// ConfigureOptions adds the parameter options under it.
	/// </summary>
	public string Description => "Certificate security";
	public string LongName => "CertificateSecurity";
	public string ShortName => "cs";

	public void ConfigureOptions(IConfigureCommandLineOptions configureCommandLineOptions)
	{
		Always.RequiresNotNull(configureCommandLineOptions);

		Parameters.AddToCommandLine(configureCommandLineOptions);
	}

	/// <summary>
	/// Activates the plugin.
	/// </summary>
	/// <param name="serviceProvider">
	/// Service provider.
	/// </param>
	/// <param name="serviceContainer">
	/// Service container.
	/// </param>
	public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
	{
		// Both arguments are checked before base.Activate so a null fails here rather than inside
		// the base class.
		Always.RequiresNotNull(serviceProvider);
		Always.RequiresNotNull(serviceContainer);

		// The base class runs first; Parameters and GetMandatoryService are used only after it.
		base.Activate(serviceProvider, serviceContainer);

		// --- Obtain the accumulator ---
		// ReSharper disable once InconsistentNaming
		if (GetMandatoryService<IAccumulate<ICertificateSecurityProvider>>(serviceProvider) is not {} certificateSecurityAccumulator)
			return;

		// --- Create required service providers and register them ---

		AddStaticCertificateSecurityProvider(serviceContainer, certificateSecurityAccumulator);
		// The order of these calls is the order in which the providers enter the accumulator:
		// static, then handler, then interaction.
		AddHandlerCertificateSecurityProvider(serviceContainer, certificateSecurityAccumulator);
		// The service container is passed where an IServiceProvider is expected, so the
		// interaction provider is looked up in the container.
		AddInteractionCertificateSecurityProvider(serviceContainer, certificateSecurityAccumulator);

		// --- Register the command line participant ---
		var commandLineParticipantAccumulator = serviceProvider.GetService<IAccumulate<ICommandLineParticipant>>();
		// The command-line accumulator is optional; without it the plugin still works but adds no
		// command-line options.
		commandLineParticipantAccumulator?.Add(this);
	}

	/// <summary>
	/// The handler is registered as a service even when AllowHandler is false; only the provider's
	/// answer depends on the flag.
	/// </summary>
	private void AddHandlerCertificateSecurityProvider(
		[NotNull] IServiceContainer serviceContainer,
		[NotNull] IAccumulate<ICertificateSecurityProvider> certificateSecurityAccumulator)
	{
		// --- Create ---

		var handler = new CertificateSecurityHandler();

		// --- Register ---

		// Register the handler as a publicly addressable service.
		serviceContainer.AddService(typeof(ICertificateSecurityHandler), handler);

		// Create the provider.
		var handlerCertificateSecurityProvider = new HandlerCertificateSecurityProvider(handler);

		// Create the conditional provider.
		var conditionalHandlerCertificateSecurityProvider = new IfThenElseCertificateSecurityProvider(
			() => Parameters.AllowHandler,
			handlerCertificateSecurityProvider,
			EmptyCertificateSecurityProvider.Instance);


		// Accumulate the conditional provider
		certificateSecurityAccumulator.Add(conditionalHandlerCertificateSecurityProvider);
	}

	/// <summary>
	/// Returns without adding anything when the interaction provider or its certificate interaction
	/// is missing, so the accumulator may hold two providers instead of three.
	/// </summary>
	private void AddInteractionCertificateSecurityProvider(
		[NotNull] IServiceProvider serviceProvider,
		[NotNull] IAccumulate<ICertificateSecurityProvider> certificateSecurityAccumulator)
	{
		// --- Obtain the interaction provider ---
		if (GetMandatoryService<IInteractionProvider>(serviceProvider) is not {} interactionProvider)
			return;

		// --- Obtain the interaction implementation ---
		// This is an optional service; don't treat missing service as an error.
		if (interactionProvider.GetService<ICertificateSecurityInteraction>() is not {} certificateSecurityInteraction)
			return;

		// --- Create the conditional provider ---

		var provider = new IfThenElseCertificateSecurityProvider(
			() => Parameters.AllowInteraction,
			CreateInteractionCertificateSecurityProvider(serviceProvider, certificateSecurityInteraction),
			EmptyCertificateSecurityProvider.Instance);

		// --- Accumulate it ---
		certificateSecurityAccumulator.Add(provider);
	}

	private void AddStaticCertificateSecurityProvider(
		[NotNull] IServiceContainer serviceContainer,
		[NotNull] IAccumulate<ICertificateSecurityProvider> certificateSecurityAccumulator)
	{
		// The flag is read through a lambda each time the provider is asked, so later changes to
		// Parameters take effect; when false, the empty provider is used.
		var conditionalProvider = new IfThenElseCertificateSecurityProvider(
			() => Parameters.AllowStatic,
			new StaticCertificateSecurityProvider(Parameters.StaticCertificateSecurityParameters),
			EmptyCertificateSecurityProvider.Instance);
		certificateSecurityAccumulator.Add(conditionalProvider);
	}

	/// <returns>
	/// Internally used certificate security provider.
	/// </returns>
	[NotNull]
	private ICertificateSecurityProvider CreateInteractionCertificateSecurityProvider([NotNull] IServiceProvider serviceProvider,
		[NotNull] ICertificateSecurityInteraction certificateSecurityInteraction)
	{
		// This second static provider is used only to supply local certificates to the interaction
		// provider; it is not added to the accumulator.
		var staticCertificateSecurityProvider = new StaticCertificateSecurityProvider(Parameters.StaticCertificateSecurityParameters);

		// The memoized interaction is wrapped in Synchronize so concurrent validations share one
		// cache without racing on it.
		return new InteractionCertificateSecurityProvider(serviceProvider,
			certificateSecurityInteraction.Memoize().Synchronize(), // this shares the internal state cache among multiple threads.
			staticCertificateSecurityProvider.GetLocalCertificates,
			Parameters.InteractionCertificateSecurityParameters);
	}
}
