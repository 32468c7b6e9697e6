/*
 * Presents a connectivity's client parameters as a root browse node. Each of its three properties
 * reads and writes straight through to the connectivity's Configuration, so the node keeps no copy
 * and two nodes on one connectivity see the same values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{
    internal class UARootBrowseNodeOnConnectivity : BriviNex.EasyOpc.UA.Browsing.Internal.IUARootBrowseNode
    {
        public UARootBrowseNodeOnConnectivity([NotNull] UAConnectivityCore connectivity)
        {
            _connectivity = connectivity;
        }

        /// <summary>
        /// Held by reference, so a value set through this node is visible to every other user of
        /// the same connectivity.
        /// </summary>
        [NotNull]
        private readonly UAConnectivityCore _connectivity;

        [InvalidValue(null, typeof(ArgumentNullException))]
        public BriviNex.EasyOpc.UA.Engine.EasyUAClientInstanceParameters ClientInstanceParameters
        {
            // Setting any of these parameters changes the connectivity configuration that point
            // readers on the same connectivity react to.
            get { return _connectivity.Configuration.InstanceParameters; }
            set { _connectivity.Configuration.InstanceParameters = value; }
        }

        /// <summary>
        /// The attribute marks null as an invalid value for this property, paired with
        /// ArgumentNullException.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public BriviNex.EasyOpc.UA.Engine.EasyUAClientAdaptableParameters ClientIsolatedParameters
        {
            get { return _connectivity.Configuration.IsolatedParameters; }
            set { _connectivity.Configuration.IsolatedParameters = value; }
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        public BriviNex.EasyOpc.UA.Engine.EasyUAClientSharedParameters ClientSharedParameters
        {
            get { return _connectivity.Configuration.SharedParameters; }
            set { _connectivity.Configuration.SharedParameters = value; }
        }
    }
}
