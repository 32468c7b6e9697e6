/*
 * Describes a named PKI store for display. When the store is a NetSdkPkiStore, it also exposes
 * that store's kind and path. The display attributes decide which members appear as generated
 * fields and in what order.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    #region Using Directives

    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;

    using JetBrains.Annotations;
    using Opc.Ua;
    using Opc.Ua.Security.Certificates;

    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Extensions;
    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

    #endregion

    internal class NetSdkPkiStoreInfo : PkiStoreInfo
    {
        public NetSdkPkiStoreInfo([NotNull] string name, [NotNull] IPkiStore pkiStore)
            : base(Check.PassThroughNonNull(name, nameof(name)), Check.PassThroughNonNull(pkiStore, nameof(pkiStore)))
        {
        }

        /// <summary>
        /// Null when the described store is not a NetSdkPkiStore. It is hidden from generated
        /// fields and browsing, and serves only as the source for the two properties below.
        /// </summary>
        [Browsable(false), CanBeNull, Display(AutoGenerateField = false, Order = 100, ShortName = ".NET SDK Store"), DisplayName(".NET SDK Store")]
        public NetSdkPkiStore NetSdkStore => Store as NetSdkPkiStore;

        [Display(AutoGenerateField = true, Order = 110, ShortName = "Store Kind"), DisplayName("Store Kind"), NotNull]
        public string StoreKind => NetSdkStore?.StoreKind ?? "";

        [Display(AutoGenerateField = true, Order = 120, ShortName = "Store Path"), DisplayName("Store Path"), NotNull]
        public string StorePath => NetSdkStore?.StorePath ?? "";
    }
}
