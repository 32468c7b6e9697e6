using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Implementation;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Graphs;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="IUAPubSubSecurityKeyService"/> interface.
    /// </summary>

    [ComVisible(false)]
    public static class IUAPubSubSecurityKeyServiceExtension
    {
        /// <summary>
        /// Returns an <see cref="IUAPubSubSecurityKeyService"/> that traces the operations of the given security key service.
        /// </summary>
        [NotNull]
        internal static IUAPubSubSecurityKeyService Trace([NotNull] this IUAPubSubSecurityKeyService pubSubSecurityKeyService)
        {
            // A null service is rejected here, before the tracing wrapper is built, so a wrapper
            // is never created around a missing service.
            return new UATracingPubSubSecurityKeyService(Check.PassThroughNonNull(pubSubSecurityKeyService, nameof(pubSubSecurityKeyService)));
        }
    }
}
