using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Designer for <see cref="ResourceDescriptor"/> component property that contains an <b>IP-based</b> URL.
    /// </summary>
    /// <example>
    /// <para>Normally, this designer would be applied when annotating a property using an attribute:</para>
    /// <code language="cs">
    /// [Editor(@"BriviNex.BaseLib.Forms.Design.IPResourceDescriptorDesigner, BriviNex.BaseLibForms, Version=3.11.76.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(UITypeEditor))]
    /// public ResourceDescriptor ResourceDescriptor { get; set; }
    /// </code>
    /// </example>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class IPResourceDescriptorDesigner : ValueDesigner<ResourceDescriptor>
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
                    // A null value yields no verbs at all rather than a disabled ping verb.
                    return null;
                }

                // We create the collection on demand, rather than caching it, so that
                // particular commands (such as "Test Operator Browse") can be conditionally
                // hidden in descendant classes by overriding this property

                var result = new DesignerVerbCollection();
                // The verb is always present, but it is enabled only when the descriptor has a
                // non-empty host.
                var commandVerb = new CommandVerb("Ping Host Test", () => OnPingHostTestClick(resourceDescriptor))
                {
                    Category = "Troubleshooting",
                    Enabled = !string.IsNullOrEmpty(resourceDescriptor.Host),
                    Image = new Icon(Resource1.if_ping_pong_310315, 16, 16).ToBitmap(),
                };
                result.Add(commandVerb);
                return result;
            }
        }

        /// <summary>
        /// Called when "Ping Host Test" is clicked.
        /// </summary>
        /// <param name="resourceDescriptor">The resource descriptor.</param>
        private void OnPingHostTestClick([NotNull] ResourceDescriptor resourceDescriptor)
        {
            var serviceProvider = Component?.Site;
            var interactionProvider = serviceProvider?.GetService<BaseLib.Interaction.IInteractionProvider>();
            if (interactionProvider is null)
            {
                // Without an interaction provider there is nowhere to show the ping result, so the
                // click does nothing.
                return;
            }

            var host = resourceDescriptor.Host;
            PingUtilities.PingTest(interactionProvider, serviceProvider, host, true);
        }
    }
}
