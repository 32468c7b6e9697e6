/*
 * Keeps the most recently used UA endpoint descriptor and node descriptor for design-time dialogs.
 * The host property reads and writes through the stored endpoint when one exists. Otherwise it
 * uses the base library's shared recent computer name, which also receives the host when the
 * endpoint is cleared.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking.ValueDomains;

namespace BriviNex.EasyOpc.UA.Forms.Design
{
    /// <summary>
    /// A repository for "recently used" values in the Toolkit's design-time user interface.
    /// </summary>
    [ComVisible(false)]
    public static class RecentValues
    {
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static UAEndpointDescriptor _endpointDescriptor;

        /// <summary>
        /// Gets or sets the UA server endpoint descriptor.
        /// </summary>
        [CanBeNull]
        public static UAEndpointDescriptor EndpointDescriptor
        {
            get => _endpointDescriptor;
            set
            {
                // Clearing a held endpoint saves its host first, so Host keeps returning the same
                // name afterwards.
                if (value is null && _endpointDescriptor is object)
                {
                    HostKeeper = _endpointDescriptor.Host;
                }

                // Stores a new descriptor built from the value rather than the caller's instance.
                _endpointDescriptor = (value is null) ? null : new UAEndpointDescriptor(value);
            }
        }

        /// <summary>
        /// Gets or sets the host/computer name part of an endpoint.
        /// </summary>
        [CanBeNull]
        [ValueDomain(typeof(DnsComputerNameValueDomain))]
        public static string Host
        {
            get => (_endpointDescriptor is object) ? _endpointDescriptor.Host : HostKeeper;
            set
            {
                // A null host drops the whole endpoint as well as the saved host name.
                if (value is null)
                {
                    _endpointDescriptor = null;
                    HostKeeper = null;
                }
                else
                {
                    if (_endpointDescriptor is object)
                        _endpointDescriptor.Host = value;
                    else
                        HostKeeper = value;
                }
            }
        }

        /// <summary>
        /// This is the same storage as the location fallback of the general server recent values,
        /// so a host set here can appear as the recent location there, and the reverse.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ValueDomain(typeof(DnsComputerNameValueDomain))]
        private static string HostKeeper
        {
            get => BriviNex.BaseLib.Forms.Design.RecentValues.ComputerName;
            set => BriviNex.BaseLib.Forms.Design.RecentValues.ComputerName = value;
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static UANodeDescriptor _nodeDescriptor;

        /// <summary>
        /// Gets the node descriptor.
        /// </summary>
        [CanBeNull]
        public static UANodeDescriptor NodeDescriptor
        {
            get => _nodeDescriptor;
            // Only code in the same assembly can set the node descriptor; null clears it.
            internal set
            {
                _nodeDescriptor = (value is null) ? null : new UANodeDescriptor(value);
            }
        }
    }
}
