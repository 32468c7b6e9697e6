using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Console.Interaction.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Plugins.ConsoleInteraction
{
    /// <summary>Console-specific interaction plugin.</summary>
    /// ###
    /// <seealso cat="BriviNex.BaseLib.Plugins.UserIntf.UserIntfPlugin"/>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(true), ComVisible(false)]
    public class ConsoleInteractionPlugin : Plugin<ConsoleInteractionParameters>
    {
        #region Overrides

        /// <summary>
        /// Activates the plugin.
        /// </summary>
        /// <param name="serviceProvider">A service provider to use for activating the plugin.</param>
        /// <param name="serviceContainer">A service container to which the plugin will add its services,
        /// if the plugin supports services.</param>
        /// <seealso cat="[Overview - Plug-ins - Services]"/>
        public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));

            // Base activation runs before any service lookup, so the parameters are ready when the
            // provider is created.
            base.Activate(serviceProvider, serviceContainer);

            // Find the Interaction Provider service.
            IAccumulate<IInteractionProvider> interactionProviderCollection =
                GetMandatoryService<IAccumulate<IInteractionProvider>>(serviceProvider);
            // The null check covers the case where the mandatory service lookup yields nothing;
            // activation then ends without adding a provider.
            if (interactionProviderCollection == null)
                return;

            // Add our Interaction Provider to the Interaction Provider collection.
            interactionProviderCollection.Add(CreateInteractionProvider(RichConsole.CurrentInstance));
        }

        #endregion

        /// <summary>
        /// Creates an interaction provider that uses a RichConsole.
        /// </summary>
        /// <param name="richConsole">RichConsole to use for interaction.</param>
        [NotNull]
        protected virtual ConsoleInteractionProvider CreateInteractionProvider([NotNull] IRichConsole richConsole)
        {
            Always.RequiresNotNull(richConsole, nameof(richConsole));

            // The generic interaction and the certificate interaction share one provider, so
            // certificate prompts go to the same console.
            ConsoleInteractionProvider interactionProvider = new(new ConsoleGenericInteraction(richConsole, Parameters));
            interactionProvider.AddService(typeof(ICertificateSecurityInteraction), new ConsoleCertificateSecurityInteraction(interactionProvider));
            return interactionProvider;
        }
    }
}
