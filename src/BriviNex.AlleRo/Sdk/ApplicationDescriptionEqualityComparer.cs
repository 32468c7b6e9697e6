/*
 * Decides whether two OPC UA application descriptions are equal by comparing their URIs,
 * application type and name, delegating the localized name to LocalizedTextEqualityComparer and
 * the discovery URL list to StringCollectionEqualityComparer, and exposes a shared Default
 * instance.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk
{
    internal class ApplicationDescriptionEqualityComparer : IEqualityComparer<Opc.Ua.ApplicationDescription>
    {
        public bool Equals(Opc.Ua.ApplicationDescription x, Opc.Ua.ApplicationDescription y)
        {
            // Two nulls are equal, while a null and a non-null are not, so the field checks below
            // see two non-null descriptions.
            if (x == null || y == null)
                return x == y;
            return
                x.ApplicationUri == y.ApplicationUri &&
                x.ProductUri == y.ProductUri &&
                LocalizedTextEqualityComparer.Default.Equals(x.ApplicationName, y.ApplicationName) &&
                x.ApplicationType == y.ApplicationType &&
                x.GatewayServerUri == y.GatewayServerUri &&
                x.DiscoveryProfileUri == y.DiscoveryProfileUri &&
                StringCollectionEqualityComparer.Default.Equals(x.DiscoveryUrls, y.DiscoveryUrls);
        }

        public int GetHashCode(Opc.Ua.ApplicationDescription obj)
        {
            // Hashes only ApplicationUri, which every equal pair shares, and a null URI hashes to
            // 0.
            return obj.ApplicationUri?.GetHashCode() ?? 0;
        }

        [NotNull]
        public static readonly ApplicationDescriptionEqualityComparer Default = new ApplicationDescriptionEqualityComparer();
    }
}
