using System;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Interaction;

/// <summary>
/// An interaction provider that combines the interaction providers added to it.
/// </summary>
/// <remarks>
/// Services are looked up in the members, in the order they were added, and then in the service provider given to
/// the compositor. The generic interaction is the one of the first member that can interact (or of the first member,
/// when none can).
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
public class InteractionProviderCompositor : InterfaceCompositorBase<IInteractionProvider>, IInteractionProvider
{
	/// <summary>
	/// Initializes a new instance of the <see cref="InteractionProviderCompositor"/> class.
	/// </summary>
	/// <param name="serviceProvider">The service provider asked for services that no member provides.</param>
	public InteractionProviderCompositor([NotNull] IServiceProvider serviceProvider)
	{
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

		_serviceProvider = serviceProvider;
	}

	#region IServiceProvider Members

	/// <inheritdoc />
	public object GetService(Type serviceType)
	{
		Always.RequiresNotNull(serviceType, nameof(serviceType));

		foreach (IInteractionProvider interactionProvider in Interfaces)
		{
			object service = interactionProvider.GetService(serviceType);
			if (service is not null)
				return service;
		}

		return _serviceProvider.GetService(serviceType);
	}

	#endregion

	#region IInteractionProvider Members

	/// <inheritdoc />
	public IGenericInteraction GenericInteraction
	{
		get
		{
			IInteractionProvider interactionProvider = Interfaces.FirstOrDefault(provider => provider.CanInteract())
				?? Interfaces.FirstOrDefault();
			if (interactionProvider is not null)
				return interactionProvider.GenericInteraction;

			return _serviceProvider.GetService(typeof(IGenericInteraction)) as IGenericInteraction
				?? throw new InvalidOperationException("The interaction provider compositor has no generic interaction.");
		}
	}

	/// <inheritdoc />
	public bool SilenceOtherConsole => Interfaces.Any(provider => provider.SilenceOtherConsole);

	/// <inheritdoc />
	public bool SilenceOtherWindows => Interfaces.Any(provider => provider.SilenceOtherWindows);

	/// <inheritdoc />
	public bool CanInteract() => Interfaces.Any(provider => provider.CanInteract());

	#endregion

	[NotNull]
	private readonly IServiceProvider _serviceProvider;
}
