/*
 * Specializes the application store group so that the stores it describes are reported through
 * NetSdkPkiStoreInfo, which adds the SDK store kind and path. The instance, user and HTTPS
 * communication groups go straight to the base class, and any of them may be null. The constructor
 * is private, so only code inside this class can create instances.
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

    internal class NetSdkPkiApplicationStoreGroup : PkiApplicationStoreGroup
    {
        #region Constructor

        private NetSdkPkiApplicationStoreGroup([CanBeNull] IPkiCommunicationStoreGroup instanceGroup, [CanBeNull] IPkiCommunicationStoreGroup userGroup, [CanBeNull] IPkiCommunicationStoreGroup httpsGroup)
            : base(instanceGroup, userGroup, httpsGroup)
        {
        }

        #endregion

        public override Type StoreInfoType => typeof(NetSdkPkiStoreInfo);

        protected override PkiStoreInfo CreateStoreInfo(string storeName, IPkiStore pkiStore)
        {
            // Each argument passes through Check.PassThroughNonNull before it reaches the
            // NetSdkPkiStoreInfo constructor, and that constructor checks both again the same way.
            return new NetSdkPkiStoreInfo(Check.PassThroughNonNull(storeName, nameof(storeName)), Check.PassThroughNonNull(pkiStore, nameof(pkiStore)));
        }
    }
}
