using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// An OPC .NET API operation result that indicates failure, as an exception.
    /// </summary>
    /// <remarks>
    /// <see cref="ExternalException.ErrorCode"/> holds the HRESULT of the result ID (or -1 when the result ID has
    /// no code; the error harmonization then sets it from the <see cref="QualifiedName"/>).
    /// </remarks>
    [Serializable]
    [ComVisible(false)]
    public class NetApiResultException : ExternalException
    {
        /// <summary>
        /// Creates the exception for an operation result.
        /// </summary>
        internal NetApiResultException([NotNull] Opc.IResult result)
            : this(CreateMessage(result), result.ResultID, null)
        {
            DiagnosticInfo = result.DiagnosticInfo;
        }

        /// <summary>
        /// Creates the exception for a result ID, with the given message.
        /// </summary>
        internal NetApiResultException([NotNull] string message, Opc.ResultID resultID, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            QualifiedName = resultID.Name;
            HResult = resultID.Code == 0 && resultID.Name != null ? -1 : resultID.Code;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        protected NetApiResultException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The qualified name of the result ID.
        /// </summary>
        [CanBeNull]
        public XmlQualifiedName QualifiedName { get; }

        /// <summary>
        /// Vendor-specific diagnostic information of the result, if any.
        /// </summary>
        [CanBeNull]
        public string DiagnosticInfo { get; }

        [NotNull]
        private static string CreateMessage([NotNull] Opc.IResult result)
        {
            string name = result.ResultID.Name?.Name;
            string message = string.IsNullOrEmpty(name) ? "OPC NET API error" : "OPC NET API error - result ID: " + name;
            return string.IsNullOrEmpty(result.DiagnosticInfo) ? message : message + "; " + result.DiagnosticInfo;
        }
    }
}
