using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using Newtonsoft.Json;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// A .NET SDK implementation of a PKI store group for use by an application.
/// </summary>
[System.ComponentModel.Description("A .NET SDK implementation of a PKI store group for use by an application.")]
[Designable(true)]
[System.ComponentModel.DisplayName(".NET SDK PKI Application Store Group")]
[SurfacesPublicly(typeof(IPkiApplicationStoreGroup))]
internal class NetSdkPkiApplicationStoreGroup: PkiApplicationStoreGroup
{
    /// <summary>
    /// Private, so instances come only from code inside this class; any of the three groups may be
    /// null.
    /// </summary>
    private NetSdkPkiApplicationStoreGroup(
        [CanBeNull] IPkiCommunicationStoreGroup instanceGroup,
        [CanBeNull] IPkiCommunicationStoreGroup userGroup,
        [CanBeNull] IPkiCommunicationStoreGroup httpsGroup
    )
        : base(instanceGroup, userGroup, httpsGroup)
    {
    }

    /// <summary>
    /// Creates the group from its individual stores: the instance group gets the own, trusted, issuer and rejected
    /// stores; the user and HTTPS groups get their trusted and issuer stores, and are left out when both are null.
    /// </summary>
    internal NetSdkPkiApplicationStoreGroup(
        [CanBeNull] IPkiStore rejectedStore,
        [CanBeNull] IPkiStore instanceOwnStore,
        [CanBeNull] IPkiStore trustedStore,
        [CanBeNull] IPkiStore issuerStore,
        [CanBeNull] IPkiStore userTrustedStore,
        [CanBeNull] IPkiStore userIssuerStore,
        [CanBeNull] IPkiStore httpsTrustedStore,
        [CanBeNull] IPkiStore httpsIssuerStore
    )
        : this(
            new PkiCommunicationStoreGroup(instanceOwnStore, trustedStore, issuerStore, rejectedStore),
            (userTrustedStore ?? userIssuerStore) is null ? null : new PkiCommunicationStoreGroup(null, userTrustedStore, userIssuerStore, null),
            (httpsTrustedStore ?? httpsIssuerStore) is null ? null : new PkiCommunicationStoreGroup(null, httpsTrustedStore, httpsIssuerStore, null))
    {
    }

    #region Declared properties

    /// <summary>
    /// Overridden so the base group knows its store info objects are NetSdkPkiStoreInfo; must agree
    /// with the type CreateStoreInfo returns.
    /// </summary>
    [System.ComponentModel.DefaultValue(typeof(NetSdkPkiStoreInfo))]
    [System.ComponentModel.Description("The type of information object that the store provides about itself.")]
    [System.ComponentModel.DisplayName("Store Info Type")]
    public override Type StoreInfoType => typeof(NetSdkPkiStoreInfo);

    #endregion

    #region Protected methods

    /// <summary>
    /// Rejects a null name or store before building the info, matching the NotNull parameters of
    /// NetSdkPkiStoreInfo.
    /// </summary>
    protected override IPkiStoreInfo CreateStoreInfo(string storeName, IPkiStore pkiStore) =>
        new NetSdkPkiStoreInfo(Check.PassThroughNonNull(storeName, nameof(storeName)), Check.PassThroughNonNull(pkiStore, nameof(pkiStore)));

    #endregion
}
