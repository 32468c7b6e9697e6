using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SecuritySafeCritical]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UAClientSessionInfo
    {
            #region // Construction

            // ReSharper disable once SuggestBaseTypeForParameter

            [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
            public UAClientSessionInfo([NotNull] UAClientSessionBase clientSession)
            {
                // Only the argument is validated here; the properties keep their defaults.
                ContractUtils.RequiresNotNull(clientSession, nameof(clientSession));
            }

            #endregion
        

        #region // Public properties

        /// <summary>
        /// Network endpoint where SDK session is, or is going, to be established.
        /// </summary>

        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor
        {
            get; private set;
        }

        /// <summary>
        /// Authentication token (used at the SDK level) for the SDK session.
        /// </summary>

        [CanBeNull]
        public NodeId SdkAuthenticationToken
        {
            get; private set;
        }

        /// <summary>
        /// Identifier of the SDK session.
        /// </summary>

        [CanBeNull]
        public NodeId SdkSessionId
        {
            get; private set;
        }

        /// <summary>
        /// Server nonce as received in the create-session response; may be null.
        /// </summary>
        [CanBeNull]
        public byte[] ServerNonceFromCreateSession
        {
            get; private set;
        }

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The endpoint descriptor must never be null once the object is valid.
            System.Diagnostics.Contracts.Contract.Invariant(
                this.EndpointDescriptor != null);
        }


    }
}
