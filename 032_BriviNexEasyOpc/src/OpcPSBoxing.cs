/*
 * A static, process-wide switch that sets up OpcCore proxy/stub boxing lazily, at most once per
 * process through the first qualifying call. Only the OpcTechnologies overload can start the work:
 * when its flags include Da, it calls the private worker. The worker reads an application setting
 * and creates and boxes once. The ServerDescriptor overloads only check their argument for null.
 * The two static fields are the shared state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.Boxing.Redistributables;

namespace BriviNex.EasyOpc
{
    internal static class OpcPSBoxing
    {
        /// <summary>
        /// Stays null until the first enabled boxing run; once set, it stops later calls from
        /// boxing again.
        /// </summary>
        [CanBeNull] private static OpcCorePSBoxer _opcCorePSBoxer;

        /// <summary>
        /// Holds the Exception that Box returned, if any; nothing in this class reads it or
        /// rethrows it.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private static Exception _opcCorePSBoxingException;

        public static void AssureBoxing([NotNull] IEnumerable<ServerDescriptor> serverDescriptors)
        {
            ContractUtils.RequiresNotNull(serverDescriptors, "serverDescriptors");
        }

        /// <summary>
        /// HasFlag tests a bit, so any combined value whose bits include Da also starts boxing; a
        /// value without Da does nothing.
        /// </summary>
        public static void AssureBoxing(OpcTechnologies technologies)
        {
            if (technologies.HasFlag(OpcTechnologies.Da))
                AssureBoxing();
        }

        public static void AssureBoxing([NotNull] ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        }

        private static void AssureBoxing()
        {
            // The setting key is the full type name plus ".EnableOpcCorePSBoxer". It defaults to
            // true when absent, so boxing is on unless configuration turns it off.
            bool enableOpcCorePSBoxer = ConfigurationManagerUtilities.GetBooleanSetting(typeof(OpcPSBoxing).FullName + ".EnableOpcCorePSBoxer", true);
            if (enableOpcCorePSBoxer && _opcCorePSBoxer == null)
            {
                // Box OpcCore proxy/stub...
                _opcCorePSBoxer = new OpcCorePSBoxer();
                // A failure from Box comes back as a return value and is stored, so this call does
                // not rethrow it.
                _opcCorePSBoxingException = _opcCorePSBoxer.Box();
            }
        }
    }
}
