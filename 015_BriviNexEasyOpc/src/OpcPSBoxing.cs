using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Configuration;
using BriviNex.EasyOpc.Boxing.Redistributables;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Manages the OPC Proxy/Stub boxing.
    /// </summary>
    static class OpcPSBoxing
    {
        //==================================================================================================
        // private part
        #region private

        #region Fields

        [CanBeNull]
        private static OpcCorePSBoxer _opcCorePSBoxer = null;

        /// <summary>
        /// Receives whatever Box returned on the single attempt. A failure is kept here instead of
        /// being thrown, so AssureBoxing returns normally either way.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private static Exception _opcCorePSBoxingException = null;

        #endregion

        #endregion

        //==================================================================================================
        // public part
        #region public

        /// <summary>
        /// Determines whether the OPC Proxy/Stub boxing should take place (if not already done),
        /// based on a set of <see cref="ServerDescriptor"/> objects, then carries it out if needed.
        /// </summary>
        /// <param name="serverDescriptors">
        /// A set of <see cref="ServerDescriptor"/> objects that may contains information about
        /// the OPC technologies that will be needed.
        /// </param>
        public static void AssureBoxing([NotNull] IEnumerable<ServerDescriptor> serverDescriptors)
        {
            if (serverDescriptors is null)
                throw new ArgumentNullException(nameof(serverDescriptors));
            // Any stops at the first descriptor whose Technology includes Classic. An empty set,
            // or one with no classic descriptor, does no boxing.
            if (serverDescriptors.Any(descriptor => descriptor.Technology.HasFlag(OpcTechnologies.Classic)))
                AssureBoxing();
        }

        /// <summary>
        /// Determines whether the OPC Proxy/Stub boxing should take place (if not already done),
        /// based on a information about the OPC technologies that will be needed,
        /// then carries it out if needed.
        /// </summary>
        /// <param name="technologies">
        /// Collection of OPC technologies that will be needed.
        /// </param>
        public static void AssureBoxing(OpcTechnologies technologies)
        {
            // HasFlag needs every bit of Classic set, so a combined value such as Classic plus
            // other technologies still triggers boxing.
            if (technologies.HasFlag(OpcTechnologies.Classic))
                AssureBoxing();
        }

        /// <summary>
        /// Determines whether the OPC Proxy/Stub boxing should take place (if not already done),
        /// based on a <see cref="ServerDescriptor"/> object, then carries it out if needed.
        /// </summary>
        /// <param name="serverDescriptor">
        /// A <see cref="ServerDescriptor"/> object that may contains information about
        /// the OPC technologies that will be needed.
        /// </param>
        public static void AssureBoxing([NotNull] ServerDescriptor serverDescriptor)
        {
            if (serverDescriptor is null)
                throw new ArgumentNullException(nameof(serverDescriptor));
            AssureBoxing(serverDescriptor.Technology);
        }

        #endregion

        //==================================================================================================
        // inside helpers
        #region helpers

        private static void AssureBoxing()
        {
            // The key is the full type name plus ".EnableOpcCorePSBoxer". An absent setting counts
            // as true, so only an explicit false turns boxing off. It is read on every call.
            if (ConfigurationManagerUtilities.GetBooleanSetting(typeof(OpcPSBoxing).FullName + ".EnableOpcCorePSBoxer", true))
            {
                // Only the first enabled call creates the boxer. Later calls skip Box even if it
                // returned an exception, so there is no retry.
                if (_opcCorePSBoxer is null)
                {
                    _opcCorePSBoxer = new OpcCorePSBoxer();
                    _opcCorePSBoxingException = _opcCorePSBoxer.Box();
                }
            }
        }
        #endregion
    }
}
