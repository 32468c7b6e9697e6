/*
 * Specializes the communication store group so that each of its stores is described by a
 * NetSdkPkiStoreInfo, which exposes the SDK store kind and path. The own, trusted, issuer and
 * rejected stores may each be null and are handed unchanged to the base class.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    #region Using Directives

    using System;
    using System.ComponentModel.DataAnnotations;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Portable;

    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;

    using Opc.Ua;
    using Opc.Ua.Security.Certificates;

    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Extensions;
    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

    #endregion

    internal class NetSdkPkiCommunicationStoreGroup : PkiCommunicationStoreGroup
    {
        public NetSdkPkiCommunicationStoreGroup([CanBeNull] IPkiStore ownStore, [CanBeNull] IPkiStore trustedStore, [CanBeNull] IPkiStore issuerStore, [CanBeNull] IPkiStore rejectedStore)
            : base(ownStore, trustedStore, issuerStore, rejectedStore)
        {
        }

        /// <summary>
        /// Reports the info type that CreateStoreInfo below actually produces.
        /// </summary>
        public override Type StoreInfoType => typeof(NetSdkPkiStoreInfo);

        protected override PkiStoreInfo CreateStoreInfo(string storeName, IPkiStore pkiStore)
        {
            // Both the name and the store go through Check.PassThroughNonNull before the info
            // object is built.
            return new NetSdkPkiStoreInfo(Check.PassThroughNonNull(storeName, nameof(storeName)), Check.PassThroughNonNull(pkiStore, nameof(pkiStore)));
        }
    }
}
