/*
 * Groups up to four PKI stores (own, trusted, issuer and rejected) for one kind of communication
 * and ties them to the .NET SDK store info type. The constructor hands the stores straight to the
 * base group. CreateStoreInfo builds a NetSdkPkiStoreInfo for a given name and store, which is the
 * type that StoreInfoType reports.
 */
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
/// A .NET SDK implementation group of PKI stores for communication.
/// </summary>
[System.ComponentModel.Description("A .NET SDK implementation group of PKI stores for communication.")]
[Designable(true)]
[System.ComponentModel.DisplayName(".NET SDK PKI Communication Store Group")]
[SurfacesPublicly(typeof(IPkiCommunicationStoreGroup))]
internal class NetSdkPkiCommunicationStoreGroup: PkiCommunicationStoreGroup
{
    /// <summary>
    /// Any of the stores may be null and is passed to the base unchanged, so a group can hold, for
    /// example, only trusted and issuer stores.
    /// </summary>
    public NetSdkPkiCommunicationStoreGroup(
        [CanBeNull] IPkiStore ownStore,
        [CanBeNull] IPkiStore trustedStore,
        [CanBeNull] IPkiStore issuerStore,
        [CanBeNull] IPkiStore rejectedStore
    )
        : base(ownStore, trustedStore, issuerStore, rejectedStore)
    {
    }

    #region Declared properties

    /// <summary>
    /// The reported type must match the concrete type that CreateStoreInfo builds, so change the
    /// two together.
    /// </summary>
    [System.ComponentModel.DefaultValue(typeof(NetSdkPkiStoreInfo))]
    [System.ComponentModel.Description("The type of information object that the store provides about itself.")]
    [System.ComponentModel.DisplayName("Store Info Type")]
    public override Type StoreInfoType => typeof(NetSdkPkiStoreInfo);

    #endregion

    #region Protected methods

    /// <summary>
    /// Both arguments go through a non-null check before the info object is built, and the
    /// NetSdkPkiStoreInfo constructor checks them again.
    /// </summary>
    protected override IPkiStoreInfo CreateStoreInfo(string storeName, IPkiStore pkiStore) =>
        new NetSdkPkiStoreInfo(Check.PassThroughNonNull(storeName, nameof(storeName)), Check.PassThroughNonNull(pkiStore, nameof(pkiStore)));

    #endregion
}
