using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Runtime.InteropServices;


// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// <para>
    /// Provides a COM security initialization.
    /// </para>
    /// </summary>
    internal class OpcComSecurityInitialization
    {
        [NotNull]
        private readonly ComManagement _comManagement;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="comManagement">The COM management.</param>
        public OpcComSecurityInitialization([NotNull] ComManagement comManagement)
        {
            this._comManagement = comManagement;
        }

        /// <overloads>
        /// <summary>
        /// Assures the initialization.
        /// </summary>
        /// </overloads>
        /// <summary>
        ///  Assures the initialization.
        /// </summary>
        /// <param name="requestor">The requestor.</param>
        /// <param name="serverDescriptors">The server descriptors.</param>
        public void AssureInitialization([NotNull] object requestor, [NotNull] IEnumerable<ServerDescriptor> serverDescriptors)
        {
            // Only servers with the DA flag need COM security; with an empty sequence, or none
            // flagged, nothing is initialized.
            if (serverDescriptors.Any(descriptor => descriptor.Technology.HasFlag(OpcTechnologies.Da)))
            {
                this.Assure(requestor);
            }
        }

        /// <summary>
        ///  Assures the initialization.
        /// </summary>
        /// <param name="requestor">The requestor.</param>
        /// <param name="technologies">The technologies.</param>
        public void AssureInitialization([NotNull] object requestor, OpcTechnologies technologies)
        {
            // HasFlag also holds when other technologies are combined with DA.
            if (technologies.HasFlag(OpcTechnologies.Da))
            {
                this.Assure(requestor);
            }
        }

        /// <summary>
        ///  Assures the initialization.
        /// </summary>
        /// <param name="requestor">The requestor.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        public void AssureInitialization([NotNull] object requestor, [NotNull] ServerDescriptor serverDescriptor)
        {
            // This delegates to the technologies overload, so the same DA check applies.
            this.AssureInitialization(requestor, serverDescriptor.Technology);
        }

        /// <summary>
        /// Assures the specified requestor.
        /// </summary>
        /// <param name="requestor">The requestor.</param>
        private void Assure([NotNull] object requestor)
        {
            // Only the requestor's type name is passed on, not the requestor itself.
            this._comManagement.AssureSecurityInitialization(requestor.GetType().Name);
        }
    }
}
