using System.ComponentModel.Design;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.InformationResources;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Designer for <see cref="ResourceDescriptor"/> component property that represents a stream resource.
    /// </summary>
    /// <example>
    /// <para>Normally, this designer would be applied when annotating a property using an attribute:</para>
    /// <code language="cs">
    /// [Editor(@"BriviNex.BaseLib.Forms.Design.StreamResourceDescriptorDesigner, BriviNex.BaseLibForms, Version=3.11.76.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(UITypeEditor))]
    /// public ResourceDescriptor ResourceDescriptor { get; set; }
    /// </code>
    /// </example>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class StreamResourceDescriptorDesigner : ValueDesigner<ResourceDescriptor>
    {
        /// <summary>
        /// Allow the <b>Resource Existence Test</b> command.
        /// </summary>
        /// <value><c>true</c> if allow; otherwise, <c>false</c>.</value>
        public bool AllowResourceExistenceTest { get; set; } = true;

        /// <summary>
        /// Gets the verbs that the component designer wants to make available.
        /// </summary>
        /// <value>The designer verbs.</value>
        [CanBeNull]
        public override DesignerVerbCollection Verbs
        {
            get
            {
                var resourceDescriptor = Value;
                if (resourceDescriptor is null)
                {
                    return null;
                }

                // The URL is read once here, and the Enabled state reflects it as it was when the
                // verbs were built.
                var url = resourceDescriptor.Url;

                // We create the collection on demand, rather than caching it, so that
                // particular commands (such as "Test Operator Browse") can be conditionally
                // hidden in descendant classes by overriding this property

                var result = new DesignerVerbCollection();
                if (AllowResourceExistenceTest)
                {
                    // The verb is enabled only when there is a URL that the common stream handler
                    // can handle.
                    result.Add(new CommandVerb("&Resource Existence Test", () => OnResourceExistenceTestClick(resourceDescriptor))
                    {
                        Category = "Troubleshooting",
                        Enabled = (url is not null && CommonStreamResourceHandler.Instance.CanHandle(url)),
                    });
                }
                return result;
            }
        }

        /// <summary>
        /// Called when "Resource Existence Test" is clicked.
        /// </summary>
        /// <param name="resourceDescriptor">The resource descriptor.</param>
        private void OnResourceExistenceTestClick([NotNull] ResourceDescriptor resourceDescriptor)
        {
            var serviceProvider = Component?.Site;
            var interactionProvider = serviceProvider?.GetService<BaseLib.Interaction.IInteractionProvider>();
            if (interactionProvider is null)
            {
                // Without an interaction provider there is nowhere to show the result, so the
                // click does nothing.
                return;
            }

            // The URL is read again and re-checked, because the descriptor may have changed since
            // the verbs were built.
            var url = resourceDescriptor.Url;
            if (url is null || (!CommonStreamResourceHandler.Instance.CanHandle(url)))
            {
                return;
            }
            InformationResourceHandlerUtilities.ResourceExistenceTest(
                interactionProvider, serviceProvider, CommonStreamResourceHandler.Instance, url, true);
        }
    }
}
