/*
 * Abstract base for clients that answer OPC UA Read requests. It holds the HTTP client and the
 * base request URI given at construction, which a derived class can use to build and send
 * requests, and leaves Read to derived classes.
 */
using System.Net.Http;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.WebApi
{
    internal abstract class WebApiClient : IGenericClient
    {
        public abstract Task<Opc.Ua.ReadResponse?> Read(Opc.Ua.ReadRequest readRequest);

        [NotNull]
        protected string BaseRequestUriString { get;  }

        [NotNull]
        protected HttpClient HttpClient { get; }

        protected WebApiClient([NotNull] HttpClient httpClient, [NotNull] string baseRequestUriString)
        {
            HttpClient = httpClient;
            BaseRequestUriString = baseRequestUriString;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
