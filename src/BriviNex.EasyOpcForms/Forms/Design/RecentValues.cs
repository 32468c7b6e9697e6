/*
 * Keeps the most recently used server descriptor for design-time dialogs, along with its location,
 * object ID and server program parts, so those parts survive when no descriptor is held. While a
 * descriptor is stored, each part property reads and writes through it. Otherwise each part uses
 * its own backing value, and the location is kept in the base library's shared recent computer
 * name.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.EasyOpc.Forms.Design
{
    /// <summary>
    /// A repository for "recently used" values in the Toolkit's design-time user interface.
    /// </summary>
    [ComVisible(false)]
    public static class RecentValues
    {
        /// <summary>
        /// Fallback object ID, used only while no server descriptor is held.
        /// </summary>
        [CanBeNull]
        private static string _objectId;
        [CanBeNull]
        private static string _serverProgram;

        /// <summary>
        /// Gets or sets the location part of recently used server descriptor.
        /// </summary>
        [CanBeNull]
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        public static string Location
        {
            // When a descriptor is present, its location wins; otherwise the shared computer name
            // is returned.
            get => (_serverDescriptor is object) ? ((ObjectDescriptor)_serverDescriptor).Location : LocationKeeper;
            set
            {
                // Assigning null to any part drops the whole descriptor, not just this part. The
                // other parts then come from their own backing values, which are not refreshed
                // from the dropped descriptor.
                if (value is null)
                {
                    _serverDescriptor = null;
                    LocationKeeper = null;
                }
                else
                {
                    if (_serverDescriptor is object)
                        ((ObjectDescriptor)_serverDescriptor).Location = value;
                    else
                        LocationKeeper = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the object ID part of recently used server descriptor.
        /// </summary>
        [CanBeNull]
        public static string ObjectId
        {
            get => (_serverDescriptor is object) ? ((ObjectDescriptor)_serverDescriptor).ObjectId : _objectId;
            set
            {
                if (value is null)
                {
                    _serverDescriptor = null;
                    _objectId = null;
                }
                else
                {
                    if (_serverDescriptor is object)
                        ((ObjectDescriptor)_serverDescriptor).ObjectId = value;
                    else
                        _objectId = value;
                }
            }
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ServerDescriptor _serverDescriptor;

        /// <summary>
        /// Gets or sets the server descriptor.
        /// </summary>
        [CanBeNull]
        public static ServerDescriptor ServerDescriptor
        {
            get => _serverDescriptor;
            set
            {
                // Clearing a held descriptor first copies its location and server program into the
                // fallbacks, so those parts still read the same values afterwards; the object ID
                // is not copied.
                if (value is null && _serverDescriptor is object)
                {
                    LocationKeeper = ((ObjectDescriptor)_serverDescriptor).Location;
                    _serverProgram = _serverDescriptor.ServerProgram;
                }

                // A new descriptor built from the value is stored, so later part setters modify
                // this instance rather than the caller's object.
                _serverDescriptor = (value is null) ? null : new ServerDescriptor(value);
            }
        }

        /// <summary>
        /// Gets or sets the server program part of recently used server descriptor.
        /// </summary>
        [CanBeNull]
        public static string ServerProgram
        {
            get => (_serverDescriptor is object) ? _serverDescriptor.ServerProgram : _serverProgram;
            set
            {
                if (value is null)
                {
                    _serverDescriptor = null;
                    _serverProgram = null;
                }
                else
                {
                    if (_serverDescriptor is object)
                        _serverDescriptor.ServerProgram = value;
                    else
                        _serverProgram = value;
                }
            }
        }

        /// <summary>
        /// Delegates to the base library's recent computer name, so this location shares storage
        /// with every other recent-value store that uses that property.
        /// </summary>
        [CanBeNull]
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        private static string LocationKeeper
        {
            get => BriviNex.BaseLib.Forms.Design.RecentValues.ComputerName;
            set => BriviNex.BaseLib.Forms.Design.RecentValues.ComputerName = value;
        }
    }
}
