using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.EasyOpc.UA.Interaction;

namespace BriviNex.EasyOpc.UA.Forms.Plugins.WindowsFormsInteraction
{
    /// <summary>
    /// The Windows Forms interaction plug-in of the OPC UA client, subscriber and server: it adds a Windows Forms
    /// interaction provider that asks the user about certificates in notification dialogs.
    /// </summary>
    /// <remarks>
    /// The hosts load it by name (<c>http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction</c>), and create it
    /// with the public parameterless constructor.
    /// </remarks>
    [ComVisible(false)]
    [DisplayName("OPC-UA Windows Forms Interaction Plug-in")]
    public class UAWindowsFormsInteractionPlugin : Plugin<WindowsFormsInteractionParameters>
    {
        /// <summary>
        /// Activates the plugin.
        /// </summary>
        /// <param name="serviceProvider">A service provider to use for activating the plugin.</param>
        /// <param name="serviceContainer">A service container to which the plugin will add its services.</param>
        public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));

            base.Activate(serviceProvider, serviceContainer);

            // Find the Interaction Provider service, and add our Interaction Provider to it.
            IAccumulate<IInteractionProvider> interactionProviderCollection =
                GetMandatoryService<IAccumulate<IInteractionProvider>>(serviceProvider);
            if (interactionProviderCollection == null)
                return;

            interactionProviderCollection.Add(CreateInteractionProvider());
        }

        /// <summary>
        /// Creates a Windows Forms interaction provider (with no owner window), with the certificate security and the
        /// OPC UA client-server interactions.
        /// </summary>
        [NotNull]
        protected virtual WindowsFormsInteractionProvider CreateInteractionProvider()
        {
            var interactionProvider = new WindowsFormsInteractionProvider(Parameters, null, null);
            interactionProvider.AddService(typeof(ICertificateSecurityInteraction), new WindowsFormsCertificateSecurityInteraction(interactionProvider));
            interactionProvider.AddService(typeof(IEasyUAClientServerInteraction), new WindowsFormsEasyUAClientInteraction(interactionProvider));
            return interactionProvider;
        }
    }
}
