using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal
{
    #region Class PkiCommunicationStoreGroup

    /// <summary>
    /// A group of PKI stores for communication.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("A group of PKI stores for communication.")]
    [Designable(true)]
    [DisplayName("PKI Communication Store Group")]
    public class PkiCommunicationStoreGroup : PkiStoreGroup, IPkiCommunicationStoreGroup
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="PkiCommunicationStoreGroup"/> class.
        /// </summary>
        /// <param name="ownStore">
        /// The own certificate PKI store.
        /// </param>
        /// <param name="trustedStore">
        /// The trusted PKI store.
        /// </param>
        /// <param name="issuerStore">
        /// The issuer PKI store.
        /// </param>
        /// <param name="rejectedStore">
        /// The rejected PKI store.
        /// </param>
        public PkiCommunicationStoreGroup(
            [CanBeNull] IPkiStore ownStore,
            [CanBeNull] IPkiStore trustedStore,
            [CanBeNull] IPkiStore issuerStore,
            [CanBeNull] IPkiStore rejectedStore)
            // Do not dispose store objects passed as parameters.
        {
            // The role properties keep the arguments as given, so a null role reads back as null
            // but is left out of the dictionary.
            OwnStore = ownStore;
            TrustedStore = trustedStore;
            IssuerStore = issuerStore;
            RejectedStore = rejectedStore;
            // Keys are fixed role names; the dictionary ignores case, so "own" also finds the Own
            // store.
            if (ownStore != null)
                AddStore("Own", ownStore);
            if (trustedStore != null)
                AddStore("Trusted", trustedStore);
            if (issuerStore != null)
                AddStore("Issuer", issuerStore);
            if (rejectedStore != null)
                AddStore("Rejected", rejectedStore);
        }

        #endregion

        #region Factory methods

        /// <summary>
        /// Creates a PKI communication store group that fails all its operations (individual PKI stores are failing).
        /// </summary>
        /// <param name="createExceptionFunction">
        /// The function that creates an exception to be returned when the original stores were not specified.
        /// </param>
        [NotNull]
        public static PkiCommunicationStoreGroup CreateFailing([NotNull] Func<Exception> createExceptionFunction)
        {
            // Every store in the group reports the exception this function returns.
            Always.RequiresNotNull(createExceptionFunction, nameof(createExceptionFunction));

            // One store instance fills all four roles; disposing the group disposes that same
            // instance once for each key.
            FailingPkiStore failingPkiStore = new FailingPkiStore(createExceptionFunction);
            // Do not dispose the failingPkiStore, as it is not owned by anyone.
            return new PkiCommunicationStoreGroup(failingPkiStore, failingPkiStore, failingPkiStore, failingPkiStore);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the PKI store dictionary.
        /// </summary>
        /// <value>
        /// A dictionary of PKI stores in this group, keyed by PKI store name.
        /// </value>
        // Requested in the interface.
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        public new IReadOnlyDictionary<string, IPkiStore> StoreDictionary
        {
            get
            {
                // Same dictionary as the base class, re-exposed so the interface member can be
                // satisfied.
                return base.StoreDictionary;
            }
        }

        /// <summary>
        /// Gets the PKI own certificate store.
        /// </summary>
        /// <value>
        /// The PKI own certificate store.
        /// </value>
        /// <remarks>
        /// <para>
        /// By convention, the Own PKI store stores a collection of private keys and corresponding X.509 certificates.
        /// </para>
        /// <para>
        /// These certificates are used to identify the application instance and an associated application that wants
        /// to view or edit the configuration parameters of the application when they are running.
        /// </para>
        /// </remarks>
        [DefaultValue((string)null)]
        [Description("The PKI store for own certificates.")]
        [DisplayName("Own Store")]
        public IPkiStore OwnStore { get; }

        /// <summary>
        /// Gets the PKI trusted issuer certificate store.
        /// </summary>
        /// <value>
        /// The PKI trusted issuer certificate store.
        /// </value>
        /// <remarks>
        /// By convention, the Issuers PKI store stores a collection of X.509 certificates of all certificate
        /// authorities that are trusted.
        /// </remarks>
        [DefaultValue((string)null)]
        [Description("The PKI store for trusted issuer certificates.")]
        [DisplayName("Issuer Store")]
        public IPkiStore IssuerStore { get; }

        /// <summary>
        /// Gets the PKI rejected certificate store.
        /// </summary>
        /// <value>
        /// The PKI rejected certificate store.
        /// </value>
        /// <remarks>
        /// By convention, the Rejected PKI store stores a collection of X.509 certificates that were received by the
        /// application but which are not trusted.
        /// </remarks>
        [DefaultValue((string)null)]
        [Description("The PKI store for certificates rejected by the application.")]
        [DisplayName("Rejected Store")]
        public IPkiStore RejectedStore { get; }

        /// <summary>
        /// Gets the PKI trusted peer certificate store.
        /// </summary>
        /// <value>
        /// The PKI trusted peer certificate store.
        /// </value>
        [DefaultValue((string)null)]
        [Description("The PKI store for trusted peer certificates.")]
        [DisplayName("Trusted Store")]
        public IPkiStore TrustedStore { get; }

        #endregion

        #region Serialization support

#pragma warning disable IDE0051

        private bool ShouldSerializeStoreDictionary()
        {
            // The dictionary is written out only when it holds at least one store.
            return StoreDictionary.Count != 0;
        }

#pragma warning restore IDE0051

        #endregion
    }

    #endregion
}
