/*
 * Reads the HttpClient held in the private m_client field of the SDK's HttpsTransportChannel,
 * locating that field by reflection on first use.
 */
using System.Net.Http;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua.Bindings;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable 1591
    internal static class HttpsTransportChannelExtension
    {
        [CanBeNull]
        private static FieldInfo _clientFieldInfo;
        [NotNull]
        private static FieldInfo ClientFieldInfo
        {
            get
            {
                // The lookup runs on the first access and its result is kept. If GetField finds no
                // such field it returns null, so the lookup repeats on later accesses.
                if (_clientFieldInfo == null)
                    _clientFieldInfo = typeof(HttpsTransportChannel).GetField("m_client",
                        BindingFlags.Instance | BindingFlags.NonPublic);
                return _clientFieldInfo;
            }
        }

        #region Public extension methods

        [CanBeNull]
        public static HttpClient GetClient([NotNull] this HttpsTransportChannel monitoredItemStatus)
        {
            return (HttpClient) ClientFieldInfo.GetValue(Check.PassThroughNonNull(monitoredItemStatus, nameof(monitoredItemStatus)));
        }
        #endregion
    }
#pragma warning restore 1591
}
