/*
 * A WebApiClient that checks its HTTP client and base URI for null before passing them to the base
 * class; its Read completes with a null response without sending any request.
 */
using System.Net.Http;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.WebApi
{
    internal class StaticWebApiClient : WebApiClient
    {
        public StaticWebApiClient([NotNull] HttpClient httpClient, [NotNull] string baseRequestUriString)
            : base(Check.PassThroughNonNull(httpClient, nameof(httpClient)),
                Check.PassThroughNonNull(baseRequestUriString, nameof(baseRequestUriString)))
        {
        }

        public override async Task<Opc.Ua.ReadResponse?> Read(Opc.Ua.ReadRequest readRequest)
        {
            return null;
        }
    }
}
