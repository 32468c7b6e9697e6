/*
 * Compares OPC UA endpoint descriptions and returns false at the first field that differs. Three
 * constructor flags decide whether the server description and certificate are compared and whether
 * user token policies must match in order. Server descriptions are compared by
 * ApplicationDescriptionEqualityComparer, and token policies by the policy collection comparer or
 * the single-policy comparer.
 */
using System;
using System.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk
{
    internal class EndpointDescriptionEqualityComparer : IEqualityComparer<Opc.Ua.EndpointDescription>
    {
        private readonly bool _includeServer;
        private readonly bool _includeServerCertificate;
        private readonly bool _orderedUserIdentityTokens;

        /// <summary>
        /// Compares every field, with user token policies matched in order.
        /// </summary>
        public EndpointDescriptionEqualityComparer()
            : this(true, true, true)
        {
        }

        public EndpointDescriptionEqualityComparer(bool includeServer, bool includeServerCertificate, bool orderedUserIdentityTokens)
        {
            _includeServer = includeServer;
            _includeServerCertificate = includeServerCertificate;
            _orderedUserIdentityTokens = orderedUserIdentityTokens;
        }


        public bool Equals(Opc.Ua.EndpointDescription x, Opc.Ua.EndpointDescription y)
        {
            if (x == null || y == null)
                return x == y;
            if (x.EndpointUrl != y.EndpointUrl)
                return false;
            if (_includeServer && ! ApplicationDescriptionEqualityComparer.Default.Equals(x.Server, y.Server))
                return false;
            // Certificate bytes are compared as a sequence, and only when the certificate flag is
            // set.
            if (_includeServerCertificate && ! EnumerableUtilities.SequenceEqual(x.ServerCertificate, y.ServerCertificate))
                return false;
            if (x.SecurityMode != y.SecurityMode)
                return false;
            if (x.SecurityPolicyUri != y.SecurityPolicyUri)
                return false;
            // Ordered mode needs the same policies at the same positions. Unordered mode compares
            // the distinct policies as sets and treats null as empty. So [A, B] matches [B, A] and
            // [A, A] matches [A] in unordered mode, whereas in ordered mode neither pair matches
            // and null never matches an empty collection.
            if (_orderedUserIdentityTokens ? !UserTokenPolicyCollectionEqualityComparer.Default.Equals(x.UserIdentityTokens, y.UserIdentityTokens) :
                    !new HashSet<Opc.Ua.UserTokenPolicy>(x.UserIdentityTokens ?? Array.Empty<Opc.Ua.UserTokenPolicy>(),
                        UserTokenPolicyEqualityComparer.Default).SetEquals(y.UserIdentityTokens ?? Array.Empty<Opc.Ua.UserTokenPolicy>()))
                return false;
            if (x.TransportProfileUri != y.TransportProfileUri)
                return false;
            if (x.SecurityLevel != y.SecurityLevel)
                return false;

            return true;
        }

        public int GetHashCode(Opc.Ua.EndpointDescription obj)
        {
            // Hashes only EndpointUrl, the one field compared under every flag setting, so equal
            // endpoints always hash alike; a null URL gives 0.
            return obj.EndpointUrl?.GetHashCode() ?? 0;
        }
    }
}
