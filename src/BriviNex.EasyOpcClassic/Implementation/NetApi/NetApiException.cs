using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// An error detected in the OPC .NET API layer (an unexpected reply of the API, a bad server status).
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class NetApiException : Exception
    {
        /// <summary>
        /// Creates the exception with the given message.
        /// </summary>
        public NetApiException([NotNull] string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates the exception with the given message and inner exception.
        /// </summary>
        public NetApiException([NotNull] string message, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        protected NetApiException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
