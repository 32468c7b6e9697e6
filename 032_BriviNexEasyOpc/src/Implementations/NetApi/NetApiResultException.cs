/*
 * Exception built from an OPC IResult, whose message CreateMessage produces before the base
 * Exception is constructed. It exposes Code, QualifiedName and DiagnosticInfo, each with a private
 * setter, so only this class can assign them. It supports serialization through a protected
 * constructor and a GetObjectData override.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using Opc;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.Implementations.NetApi
{
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class NetApiResultException : Exception
    {
        /// <summary>
        /// Internal, so only code in this assembly can create it from a result. CreateMessage runs
        /// inside the base call, ahead of the null check in the body, and checks the result for
        /// null itself.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecuritySafeCritical]
        internal NetApiResultException([NotNull] IResult result)
            : base(CreateMessage(result))
        {
            ContractUtils.RequiresNotNull(result, nameof(result));
        }

        /// <summary>
        /// Deserialization constructor; info must be non-null.
        /// </summary>
        protected NetApiResultException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        public int Code { get; private set; }

        [CanBeNull]
        public XmlQualifiedName QualifiedName { get; private set; }

        [LocalizationRequired(false)]
        [CanBeNull]
        public string DiagnosticInfo { get; private set; }

        /// <summary>
        /// Requires info to be non-null.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Declared to return a non-null string; EnsuresNotNullResult states that postcondition for
        /// contract checking.
        /// </summary>
        [SecuritySafeCritical]
        [LocalizationRequired(true)]
        [NotNull]
        private static string CreateMessage([NotNull] IResult result)
        {
            ContractUtils.RequiresNotNull(result, nameof(result));
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }
    }
}
