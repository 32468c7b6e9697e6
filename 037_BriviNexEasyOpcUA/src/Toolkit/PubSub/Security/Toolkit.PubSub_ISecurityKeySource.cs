/*
 * Requests a count of keys from a starting token ID. The Exception is returned, not thrown, and it
 * may be null. The results come through out parameters, with one byte array per key plus timing
 * values.
 */
using System;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Security
{

interface ISecurityKeySource
{
    [return: Annotations.CanBeNull]
    Exception GetSecurityKeys(Int64 startingTokenId, Int64 requestedKeyCount, [Annotations.CanBeNull] out string securityPolicyUriString,
        out Int64 firstTokenId, [Annotations.CanBeNull] out byte[][] keys,
        out double timeToNextKey, out double keyLifetime);
}

}
