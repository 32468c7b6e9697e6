using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates
{
    #region Class PkiStoreInfo

    /// <summary>
    /// Provides information about a PKI store.
    /// </summary>
    [CLSCompliant(true)]
    [Designable(false)]
    public class PkiStoreInfo : Object2, IPkiStoreInfo
    {
        #region Private fields

        /// <summary>
        /// Counting private keys walks every certificate, so the result is computed once on first
        /// read and cached for the life of this object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<int> _lazyPrivateKeyCount;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="PkiStoreInfo" /> class.
        /// </summary>
        /// <param name="name">
        /// The name of the PKI store.
        /// </param>
        /// <param name="pkiStore">
        /// The PKI store.
        /// </param>
        public PkiStoreInfo([NotNull] string name, [NotNull] IPkiStore pkiStore)
        {
            // Name and store are both required; every getter below reads Store without a null
            // check.
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(pkiStore, nameof(pkiStore));

            Name = name;
            Store = pkiStore;
            // The lambda reads Store when it first runs, so Store must be assigned before this
            // line. The count is frozen after first use and does not follow later changes to the
            // store.
            _lazyPrivateKeyCount = new Lazy<int>(() => Store.Certificates.Cast<X509Certificate2>().Count(
                certificate2 => certificate2.HasPrivateKey));
        }

        #endregion

        /// <summary>
        /// Obtains a displayable string representation of the current object.
        /// </summary>
        /// <returns>
        /// A displayable string representation of the current object.
        /// </returns>
        public override string ToString()
        {
            // Display text only; it uses the store's own ToString.
            return "Info = " + Store;
        }

        #region Properties

        /// <summary>
        /// Gets the number of certificates in the PKI store.
        /// </summary>
        /// <value>
        /// The number of certificates in the PKI store.
        /// </value>
        /// <seealso cref="CertificateInfos"/>
        [ColumnDisplay(MaximumWidth = 11)]
        [Description("Number of certificates in the PKI store.")]
        [Display(AutoGenerateField = true, Order = 21, ShortName = "Certificate Count")]
        [DisplayName("Certificate Count")]
        public int CertificateCount
        {
            get
            {
                // Live value read from the store each time, unlike PrivateKeyCount, so the two can
                // disagree if the store changes after PrivateKeyCount was first read.
                return Store.Certificates.Count;
            }
        }

        /// <summary>
        /// Gets the collection of certificate infos.
        /// </summary>
        /// <value>
        /// A collection of certificate infos for certificates located in the PKI store.
        /// </value>
        /// <seealso cref="CertificateCount"/>
        [Description("A collection of infos for certificates located in a PKI store.")]
        [Display(AutoGenerateField = false, Order = 25, ShortName = "Certificate Infos")]
        [DisplayName("Certificate Infos")]
        public IEnumerable<IPkiCertificateInfo> CertificateInfos
        {
            get
            {
                return Store.GetCertificateInfos();
            }
        }

        /// <summary>
        /// Gets the number of certificate revocation lists in the PKI store.
        /// </summary>
        /// <value>
        /// The number of certificate revocation lists (CRLs) in the PKI store.
        /// </value>
        /// <seealso cref="CrlInfos"/>
        [ColumnDisplay(MaximumWidth = 10)]
        [Description("Number of certificate revocation lists (CRLs) in the PKI store.")]
        [Display(AutoGenerateField = true, Order = 31, ShortName = "CRL Count")]
        [DisplayName("CRL Count")]
        public int? CrlCount
        {
            get
            {
                // Null rather than zero tells a store without CRL support apart from one that
                // supports CRLs but has none.
                if (!Store.SupportsCrls)
                    return null;
                return Store.Crls.Count;
            }
        }

        /// <summary>
        /// Gets the collection of certificate revocation list (CRL) infos.
        /// </summary>
        /// <value>
        /// A collection of certificate revocation list infos for certificates located in the PKI store.
        /// </value>
        /// <seealso cref="CrlCount"/>
        [Description("A collection of certificate revocation list (CRL) infos for certificates located in a PKI store.")]
        [Display(AutoGenerateField = false, Order = 35, ShortName = "CRL Infos")]
        [DisplayName("CRL Infos")]
        public IEnumerable<IPkiCrlInfo> CrlInfos
        {
            get
            {
                return Store.GetCrlInfos();
            }
        }

        /// <summary>
        /// Gets the name of the PKI store.
        /// </summary>
        /// <value>
        /// The name of the PKI store.
        /// </value>
        [Description("Name of the PKI store.")]
        [Display(AutoGenerateField = true, Order = 1, ShortName = "Name")]
        [DisplayName("Name")]
        public string Name { get; }

        /// <summary>
        /// Gets an exception related to opening the store.
        /// </summary>
        /// <value>
        /// An exception related to opening the store, or <b>null</b> if no exceptions occurred.
        /// </value>
        [Description("An exception related to opening the store.")]
        [Display(AutoGenerateField = false, Order = 40, ShortName = "Open Exception")]
        [DisplayName("Open Exception")]
        public Exception OpenException
        {
            get
            {
                // Passed through on every read; some stores, such as FailingPkiStore, build a new
                // exception on each call.
                return Store.OpenException;
            }
        }

        /// <summary>
        /// Gets an error message related to opening the store.
        /// </summary>
        /// <value>
        /// An error message related to opening the store, or an empty string if no exceptions occurred.
        /// </value>
        [Description("An error message related to opening the store.")]
        [Display(AutoGenerateField = true, Order = 990, ShortName = "Open Error Message")]
        [DisplayName("Open Error Message")]
        public string OpenErrorMessage
        {
            get
            {
                // Never returns null, so grid columns get an empty cell when opening succeeded.
                return OpenException?.Message ?? "";
            }
        }

        /// <summary>
        /// Gets the number of items actually having a private key.
        /// </summary>
        /// <value>
        /// The number of certificates with private key in the PKI store.
        /// </value>
        /// <seealso cref="CertificateInfos"/>
        [ColumnDisplay(MaximumWidth = 10)]
        [Description("Number of certificates with private key in the PKI store.")]
        [Display(AutoGenerateField = true, Order = 22, ShortName = "Private Key Count")]
        [DisplayName("Private Key Count")]
        public int PrivateKeyCount
        {
            get
            {
                // The first read does the full scan and every later read reuses that count.
                return _lazyPrivateKeyCount.Value;
            }
        }

        /// <summary>
        /// Gets a PKI store, where certificates and CRLs are persisted and managed.
        /// </summary>
        /// <value>
        /// The PKI store.
        /// </value>
        [Browsable(false)]
        [Description("Represents a PKI store, where certificates and CRLs are persisted and managed.")]
        [Display(AutoGenerateField = false, Order = 2, ShortName = "Store")]
        [DisplayName("Store")]
        public IPkiStore Store { get; }

        /// <summary>
        /// Gets the type of the PKI store.
        /// </summary>
        /// <value>
        /// The type of the PKI store.
        /// </value>
        [ColumnDisplay(Categorized = true, RefinementRank = 1)]
        [Description("The type of the PKI store.")]
        [Display(AutoGenerateField = false, Order = 3, ShortName = "Store Type")]
        [DisplayName("Store Type")]
        public Type StoreType
        {
            get
            {
                // The runtime type of the store instance, not the declared interface type.
                return Store.GetType();
            }
        }

        /// <summary>
        /// Gets the type name of the PKI store.
        /// </summary>
        /// <value>
        /// The type name of the PKI store.
        /// </value>
        [ColumnDisplay(Categorized = true)]
        [Description("The type name of the PKI store.")]
        [Display(AutoGenerateField = true, Order = 4, ShortName = "Store\nType Name")]
        [DisplayName("Store Type Name")]
        public string StoreTypeName
        {
            get
            {
                // The short type name, without namespace, for display.
                return StoreType.Name;
            }
        }

        /// <summary>
        /// Gets whether the PKI store supports CRLs.
        /// </summary>
        /// <value>
        /// If <b>true</b>, the PKI store supports CRLs, otherwise it does not.
        /// </value>
        [ColumnDisplay(MaximumWidth = 8)]
        [Display(AutoGenerateField = true, Order = 10, ShortName = "Supports CRLs")]
        public bool SupportsCrls
        {
            get
            {
                // Same source that CrlCount uses to decide between null and a number.
                return Store.SupportsCrls;
            }
        }

        #endregion
    }

    #endregion
}
