using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.WebApi
{
    /// <summary>
    /// JSON envelope for a service message. ServiceId names the body's type.
    /// </summary>
    internal class ServiceMessageEnvelope
    {
        /// <summary>
        /// The security token for the request.
        /// </summary>
        [CanBeNull]
        public string? Authentication;

        /// <summary>
        /// The locales to use for any service that refers to localized text.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public List<string>? LocaleIds;

        /// <summary>
        /// The type of the service message encoded in the body.
        /// </summary>
        [CanBeNull]
        public ExpandedNodeId? ServiceId;

        /// <summary>
        /// The service message to encode.
        /// </summary>
        [CanBeNull]
        public IEncodeable? Body;
    }
}
