using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Represents a group of PKI stores.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Description("A group of PKI stores.")]
[DisplayName2("PKI Store Group Interface")]
public interface IPkiStoreGroup: IDisposable
{
    /// <summary>
    /// A dictionary of PKI stores in this group, keyed by PKI store name.
    /// </summary>
    [Description("A dictionary of PKI stores in this group, keyed by PKI store name.")]
    [DisplayName("Store Dictionary")]
    [ElementsNotNull]
    [NotNull]
    IReadOnlyDictionary<string, IPkiStore> StoreDictionary
    {
        // Keys are store names, and GetStoreInfo takes the same names; the elements are never
        // null, but a group may hold no stores.
        get;
    }

    /// <summary>
    /// The type of information object that the store provides about itself.
    /// </summary>
    [Description("The type of information object that the store provides about itself.")]
    [DisplayName("Store Info Type")]
    [NotNull]
    Type StoreInfoType
    {
        // Tools can use this to build columns for IPkiStoreInfo before any store is queried.
        get;
    }

    /// <summary>
    /// Obtains information about the specified store.
    /// </summary>
    /// <returns>Information about the store.</returns>
    /// <param name="storeName">The name of the store.</param>
    [Description("Obtains information about the specified store.")]
    [DisplayName("Get Store Info")]
    [NotNull]
    [Throws(typeof(CryptographicException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    IPkiStoreInfo GetStoreInfo([NotNull] string storeName);
}
