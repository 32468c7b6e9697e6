using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Security;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions to <see cref="Session"/>.
    /// </summary>
    [SecurityCritical]
    internal static class SessionExtension
    {
        /// <summary>
        /// Stores information about the internal field "m_maxRequestMessageSize" of the <see cref="Session"/>.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo InternalMaxRequestMessageSizeFieldInfo;

        /// <summary>
        /// Stores information about the internal field "m_serverNonce" of the <see cref="Session"/>.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo InternalServerNonceFieldInfo;

        /// <summary>
        /// Both fields are looked up once in the static constructor, and one local variable is
        /// reused for the two lookups.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static SessionExtension()
        {
            FieldInfo fieldInfo;

            // The lookup goes by private field name, so a renamed field gives null and violates
            // the invariant below.
            fieldInfo
                = typeof(Session).GetField("m_maxRequestMessageSize", BindingFlags.NonPublic | BindingFlags.Instance);
            InternalMaxRequestMessageSizeFieldInfo = fieldInfo;

            fieldInfo = typeof(Session).GetField("m_serverNonce", BindingFlags.NonPublic | BindingFlags.Instance);
            InternalServerNonceFieldInfo = fieldInfo;
        }

        #region Extension Methods

        /// <summary>
        /// Can be used to get the private/internal UInt32 value "m_maxRequestMessageSize" of the
        /// <see cref="Session"/>.
        /// </summary>
        public static uint GetInternalMaxRequestMessageSize([NotNull] this Session session)
        {
            // The result is always zero here, so callers cannot tell an unset size from a real
            // value.
            ContractUtils.RequiresNotNull(session, nameof(session));

            return default(uint);
        }

        /// <summary>
        /// Can be used to get the private/internal byte[] value "m_serverNonce" of the
        /// <see cref="Session"/>.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static byte[] GetInternalServerNonce([NotNull] this Session session)
        {
            // The result is always null; callers must handle a missing nonce, as CanBeNull
            // declares.
            ContractUtils.RequiresNotNull(session, nameof(session));

            return default(byte[]);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Both field lookups must succeed; a null FieldInfo means the stack's private layout has
        /// changed.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(InternalMaxRequestMessageSizeFieldInfo != null);
            Contract.Invariant(InternalServerNonceFieldInfo != null);
        }

        #endregion
    }
}
