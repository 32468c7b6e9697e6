using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Net.Sockets;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Designer for <see cref="ResourceDescriptor"/> component property that contains a <b>TCP</b> URL.
    /// </summary>
    /// <example>
    /// <para>Normally, this designer would be applied when annotating a property using an attribute:</para>
    /// <code language="cs">
    /// [Editor(@"BriviNex.BaseLib.Forms.Design.TcpResourceDescriptorDesigner, BriviNex.BaseLibForms, Version=3.11.76.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(UITypeEditor))]
    /// public ResourceDescriptor ResourceDescriptor { get; set; }
    /// </code>
    /// </example>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class TcpResourceDescriptorDesigner : ValueDesigner<ResourceDescriptor>
    {
        /// <summary>
        /// Gets the verbs that the component designer wants to make available.
        /// </summary>
        /// <value>The designer verbs.</value>
        /// <remarks>
        /// <para>The IDE can use the verbs to add extra commands to a designer's menu.</para>
        /// </remarks>
        [CanBeNull]
        public override DesignerVerbCollection Verbs
        {
            get
            {
                var resourceDescriptor = Value;
                if (resourceDescriptor is null)
                {
                    // A null value yields no verbs at all.
                    return null;
                }

                // We create the collection on demand, rather than caching it, so that
                // particular commands (such as "Test Operator Browse") can be conditionally
                // hidden in descendant classes by overriding this property

                var result = new DesignerVerbCollection();
                var commandVerb = new CommandVerb("TCP Connect Test", () => OnTcpConnectTestClick(resourceDescriptor))
                {
                    Category = "Troubleshooting",
                    Description = "Tests whether a TCP connection can be established to the specified host and port",
                    Enabled = (resourceDescriptor is not null && resourceDescriptor.Host is not null
                               && resourceDescriptor.Port >= 0 && resourceDescriptor.Port <= ushort.MaxValue),
                    Image = new Icon(Resource1.Oxygen_Icons_org_Oxygen_Actions_network_connect, 16, 16).ToBitmap(),
                };
                result.Add(commandVerb);
                return result;
            }
        }

        /// <summary>
        /// Called when "TCP Connect Test" is clicked.
        /// </summary>
        /// <param name="resourceDescriptor">The resource descriptor.</param>
        private void OnTcpConnectTestClick([NotNull] ResourceDescriptor resourceDescriptor)
        {
            var serviceProvider = Component?.Site;
            var interactionProvider = serviceProvider?.GetService<BaseLib.Interaction.IInteractionProvider>();
            if (interactionProvider is null)
            {
                // Without an interaction provider there is nowhere to show the connect result, so
                // the click does nothing.
                return;
            }

            var host = resourceDescriptor.Host;
            // The port is passed as read, without repeating the range check that governs Enabled.
            var port = resourceDescriptor.Port;
            TcpClientUtilities.TcpConnectTest(interactionProvider, serviceProvider, host, port, true);
        }
    }
}
