using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using Opc.Ua;
using Opc.Ua.Configuration;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// <see cref="ApplicationInstance"/> extension methods.
    /// </summary>
    internal static class ApplicationInstanceExtension
    {
        /// <summary>
        /// Method info.
        /// </summary>
        [NotNull]
        private static readonly MethodInfo AddToTrustedStoreAsyncMethodInfo = typeof(ApplicationInstance).GetRequiredMethod(nameof(AddToTrustedStoreAsync),
            BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Adds an existing exported certificate to the application instance's trusted certificate store.
        /// </summary>
        /// <param name="applicationInstance">The object.</param>
        /// <param name="configuration">Configuration.</param>
        /// <param name="certificate">Certificate.</param>
        /// <param name="ct">Cancellation token.</param>
        /// <returns>Task.</returns>
        [NotNull]
        public static Task AddToTrustedStoreAsync([NotNull] this ApplicationInstance applicationInstance,
            [CanBeNull] ApplicationConfiguration configuration, [NotNull] X509Certificate2 certificate, CancellationToken ct)
        {
            // Invokes the non-public instance method of the same name on ApplicationInstance
            // through reflection. The cast assumes that method returns a Task, and the three
            // arguments must match its parameter order: configuration, certificate, cancellation
            // token.
            return (Task) AddToTrustedStoreAsyncMethodInfo.FoldedInvoke(applicationInstance,
                configuration, certificate, ct);
        }
    }
}
