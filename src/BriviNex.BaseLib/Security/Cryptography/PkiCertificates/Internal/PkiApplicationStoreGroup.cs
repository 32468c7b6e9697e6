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
    #region Class PkiApplicationStoreGroup

    /// <summary>
    /// An implementation of a PKI store group for use by an application.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("An implementation of a PKI store group for use by an application.")]
    [Designable(true)]
    [DisplayName("PKI Application Store Group")]
    public class PkiApplicationStoreGroup : PkiStoreGroup, IPkiApplicationStoreGroup
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="PkiApplicationStoreGroup"/> class.
        /// </summary>
        /// <param name="instanceGroup">
        /// Group of PKI stores to be treated as instance certificate stores.
        /// </param>
        /// <param name="userGroup">
        /// Group of PKI stores to be treated as user certificate stores.
        /// </param>
        /// <param name="httpsGroup">
        /// Group of PKI stores to be treated as HTTPS certificate stores.
        /// </param>
        public PkiApplicationStoreGroup(
            [CanBeNull] IPkiCommunicationStoreGroup instanceGroup,
            [CanBeNull] IPkiCommunicationStoreGroup userGroup,
            [CanBeNull] IPkiCommunicationStoreGroup httpsGroup)
            // Do not dispose group objects passed as parameters.
        {
            // The group properties keep the arguments as given, including null; only the non-null
            // ones are added as nested groups below.
            HttpsGroup = httpsGroup;
            InstanceGroup = instanceGroup;
            UserGroup = userGroup;
            // Nested store names take the group name as a prefix, for example "Https.Own". Adding
            // the same group under two names stores the same store objects under several keys.
            if (HttpsGroup != null)
                AddNestedGroup("Https", HttpsGroup);
            if (InstanceGroup != null)
                AddNestedGroup("Instance", InstanceGroup);
            if (UserGroup != null)
                AddNestedGroup("User", UserGroup);
        }

        #endregion

        #region Factory methods

        /// <summary>
        /// Creates a PKI application store group that fails all its operations.
        /// </summary>
        /// <param name="createExceptionFunction">
        /// The function that creates an exception to be returned when the original stores were not specified.
        /// </param>
        [NotNull]
        public static PkiApplicationStoreGroup CreateFailing([NotNull] Func<Exception> createExceptionFunction)
        {
            // The factory needs an exception source, because every store built from it fails with
            // whatever this function returns.
            Always.RequiresNotNull(createExceptionFunction, nameof(createExceptionFunction));

            // One failing group is reused for all three roles, so the nine dictionary entries all
            // point to a single FailingPkiStore.
            PkiCommunicationStoreGroup failingPkiGroup = PkiCommunicationStoreGroup.CreateFailing(
                createExceptionFunction);
            // Do not dispose the failingPkiGroup, as it is not owned by anyone.
            return new PkiApplicationStoreGroup(failingPkiGroup, failingPkiGroup, failingPkiGroup);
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
                // Re-exposes the base dictionary to satisfy the interface; it is the same
                // read-only view.
                return base.StoreDictionary;
            }
        }

        /// <summary>
        /// Gets the PKI application store group for HTTPS certificates.
        /// </summary>
        /// <value>
        /// The PKI application store group for HTTPS certificates.
        /// </value>
        [DefaultValue((string)null)]
        [Description("The PKI application store group for HTTPS certificates.")]
        [DisplayName("HTTPS Group")]
        public IPkiCommunicationStoreGroup HttpsGroup { get; }

        /// <summary>
        /// Gets the PKI application store group for instance certificates.
        /// </summary>
        /// <value>
        /// The PKI application store group for instance certificates.
        /// </value>
        [DefaultValue((string)null)]
        [Description("The PKI application store group for instance certificates.")]
        [DisplayName("Instance Group")]
        public IPkiCommunicationStoreGroup InstanceGroup { get; }

        /// <summary>
        /// Gets the PKI application store group for user certificates.
        /// </summary>
        /// <value>
        /// The PKI application store group for user certificates.
        /// </value>
        [DefaultValue((string)null)]
        [Description("The PKI application store group for user certificates.")]
        [DisplayName("User Group")]
        public IPkiCommunicationStoreGroup UserGroup { get; }

        /// <summary>
        /// Gets the PKI application store for temporary certificates.
        /// </summary>
        /// <value>
        /// The PKI application store for temporary certificates.
        /// </value>
        [DefaultValue((string)null)]
        [Description("The PKI application store for temporary certificates.")]
        [DisplayName("Temporary Store")]
        public IPkiStore TemporaryStore
        {
            get
            {
                // This group never has a temporary store, so the property always returns null.
                return null;
            }
        }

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
