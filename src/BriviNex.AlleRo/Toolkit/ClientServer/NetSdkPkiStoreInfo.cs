/*
 * Describes one named store of a PKI store group for display, and adds the .NET SDK store's kind
 * and path to the base info. Both values fall back to an empty string when the wrapped store is
 * not a NetSdkPkiStore, so they are never null.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

internal class NetSdkPkiStoreInfo : PkiStoreInfo
{
    public NetSdkPkiStoreInfo([NotNull] string name, [NotNull] IPkiStore pkiStore)
        : base(Check.PassThroughNonNull(name, nameof(name)), Check.PassThroughNonNull(pkiStore, nameof(pkiStore)))
    {
    }

    #region Declared properties

    /// <summary>
    /// The cast with as yields null for any other IPkiStore implementation instead of throwing.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [Display(AutoGenerateField = false, Order = 100, ShortName = ".NET SDK Store")]
    [DisplayName(".NET SDK Store")]
    public NetSdkPkiStore? NetSdkStore => Store as NetSdkPkiStore;

    /// <summary>
    /// Reading this does not open the store, because the kind comes from the SDK store's class
    /// name.
    /// </summary>
    [ColumnDisplay(Categorized = true)]
    [Display(AutoGenerateField = true, Order = 110, ShortName = "Store\nKind")]
    [DisplayName("Store Kind")]
    [NotNull]
    public string StoreKind => NetSdkStore?.StoreKind ?? "";

    /// <summary>
    /// The path to the certificate store.
    /// </summary>
    [Display(AutoGenerateField = true, Order = 120, ShortName = "Store Path")]
    [DisplayName("Store Path")]
    [NotNull]
    public string StorePath => NetSdkStore?.StorePath ?? "";

    #endregion
}
