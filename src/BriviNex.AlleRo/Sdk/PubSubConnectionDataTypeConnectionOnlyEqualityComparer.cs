/*
 * Treats two PubSub connection configurations as equal when they are fully equal, or when their
 * connection-level fields match: transport profile, address, connection properties and transport
 * settings. Any other difference between the two objects is then ignored. The hash XORs the
 * address body's network interface and its URL, each contributing 0 when the address, its body or
 * the property is null, or when the body is of another type.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk
{
    internal class PubSubConnectionDataTypeConnectionOnlyEqualityComparer : IEqualityComparer<Opc.Ua.PubSubConnectionDataType>
    {
        /// <inheritdoc />
        public bool Equals(Opc.Ua.PubSubConnectionDataType x, Opc.Ua.PubSubConnectionDataType y)
        {
            // Both null are equal, and a single null is not.
            if (x == null || y == null)
                return x == y;

            // Full equality short-circuits, and the connection-level fields are checked one by one
            // only when it fails.
            if (x.IsEqual(y))
                return true;

            // The comparison here covers all fields that contain connection-only information.

            if (x.TransportProfileUri != y.TransportProfileUri)
                return false;

            if (!Opc.Ua.Utils.IsEqual(x.Address, y.Address))
                return false;

            if (!Opc.Ua.Utils.IsEqual(x.ConnectionProperties, y.ConnectionProperties))
                return false;

            if (!Opc.Ua.Utils.IsEqual(x.TransportSettings, y.TransportSettings))
                return false;

            return true;
        }

        /// <inheritdoc />
        public int GetHashCode(Opc.Ua.PubSubConnectionDataType obj)
        {
            // WARN: Very simplistic, just mixing some properties that seem to be important for connection-only reference counting
            return
                ((obj.Address?.Body as Opc.Ua.NetworkAddressDataType)?.NetworkInterface?.GetHashCode() ?? 0) ^
                ((obj.Address?.Body as Opc.Ua.NetworkAddressUrlDataType)?.Url?.GetHashCode() ?? 0);
        }

        [NotNull]
        public static readonly PubSubConnectionDataTypeConnectionOnlyEqualityComparer Default = new PubSubConnectionDataTypeConnectionOnlyEqualityComparer();
    }
}
