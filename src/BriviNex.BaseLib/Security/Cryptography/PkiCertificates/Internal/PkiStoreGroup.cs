using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal
{
    #region Class PkiStoreGroup

    /// <summary>
    /// Implements a group of PKI stores.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Implements a group of PKI stores.")]
    [Designable(true)]
    [DisplayName2("PKI Store Group")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class PkiStoreGroup : DisposableObject, IPkiStoreGroup
    {
        #region Private fields

        /// <summary>
        /// Store names are compared ignoring case, so "Own" and "OWN" are the same key and a second
        /// add of that name does not create a separate entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<string, IPkiStore> _readWriteStoreDictionary = new(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Overrides

        /// <summary>
        /// Obtains a displayable string representation of the current object.
        /// </summary>
        public override string ToString()
        {
            // Display text only; the count reflects stores added so far and drops to zero after
            // disposal clears the dictionary.
            return $"{this.GetType().Name}; Store count: {this.StoreDictionary.Count}";
        }

        #endregion

        #region Public properties

        /// <summary>
        /// A dictionary of PKI stores in this group, keyed by PKI store name.
        /// </summary>
        [Description("A dictionary of PKI stores in this group, keyed by PKI store name.")]
        [DisplayName("Store Dictionary")]
        [ElementsNotNull]
        public IReadOnlyDictionary<string, IPkiStore> StoreDictionary
        {
            get
            {
                // Hands out the live dictionary through a read-only interface, so callers see
                // later additions.
                return _readWriteStoreDictionary;
            }
        }

        /// <summary>
        /// The type of information object that the store provides about itself.
        /// </summary>
        /// <value>
        /// The type of information object that the store provides about itself.
        /// </value>
        [Description("The type of information object that the store provides about itself.")]
        [DisplayName("Store Info Type")]
        public virtual Type StoreInfoType
        {
            get
            {
                // Derived groups that build a different info type in CreateStoreInfo should
                // override this to match.
                return typeof(PkiStoreInfo);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Obtains information about the specified store.
        /// </summary>
        /// <param name="storeName">
        /// Name of the store for which to obtain information.
        /// The matching is case-insensitive.
        /// </param>
        /// <returns>
        /// Store info.
        /// </returns>
        /// <exception cref="ObjectDisposedException">
        /// <note>This exception instance is not caught within this method.
        /// It is a normal behavior of this method that the exception propagates.</note>
        /// </exception>
        [Description("Obtains information about the specified store.")]
        [DisplayName("Get Store Info")]
        [Throws(typeof(ObjectDisposedException))]
        public IPkiStoreInfo GetStoreInfo(string storeName)
        {
            // The name is checked before the dispose guard, so a null name fails even on a
            // disposed group.
            Always.RequiresNotNull(storeName, nameof(storeName));

            // Runs inside the dispose guard, so a lookup on a disposed group raises
            // ObjectDisposedException.
            return DisposeGuardNotNull(() =>
            {
                // Lookup uses the same case-insensitive key rules as the dictionary.
                IPkiStore pkiStore = this.GetStore(storeName);
                // The caller's spelling of the name is stored in the info, not the key as it was
                // registered.
                return CreateStoreInfo(storeName, pkiStore);
            });
        }

        #endregion

        #region Protected and private methods

        /// <summary>
        /// Adds a PKI store group to be owned by this instance of <b>PkiStoreGroup</b>.
        /// </summary>
        protected void AddNestedGroup([NotNull] string groupName, [NotNull] IPkiStoreGroup pkiStoreGroup)
        {
            Always.RequiresNotNull(groupName, nameof(groupName));
            Always.RequiresNotNull(pkiStoreGroup, nameof(pkiStoreGroup));

            // The nested group's current stores are copied in once; stores added to it later do
            // not appear here.
            foreach (var (storeName, store) in pkiStoreGroup.StoreDictionary)
            {
                // Prefixed as "Group.Store" so stores from different nested groups stay separate,
                // for example "User.Trusted".
                AddStore(groupName + "." + storeName, store);
            }
        }

        /// <summary>
        /// Adds a PKI store to the store dictionary.
        /// </summary>
        /// <param name="storeName">
        /// Name of the PKI store.
        /// </param>
        /// <param name="pkiStore">
        /// The PKI store.
        /// </param>
        protected void AddStore([NotNull] string storeName, [NotNull] IPkiStore pkiStore)
        {
            // Goes through AddNew, so the behaviour on a duplicate name is decided there.
            _readWriteStoreDictionary.AddNew(
                Always.PassThroughNonNull(storeName, nameof(storeName)),
                Always.PassThroughNonNull(pkiStore, nameof(pkiStore)));
        }

        /// <summary>
        /// Returns the store info.
        /// </summary>
        /// <param name="storeName">
        /// Name of the store.
        /// </param>
        /// <param name="pkiStore">
        /// The PKI store.
        /// </param>
        [NotNull]
        protected virtual IPkiStoreInfo CreateStoreInfo([NotNull] string storeName, [NotNull] IPkiStore pkiStore)
        {
            // Derived groups can override this to return a richer info type; StoreInfoType should
            // stay in step.
            return new PkiStoreInfo(Always.PassThroughNonNull(storeName, nameof(storeName)),
                Always.PassThroughNonNull(pkiStore, nameof(pkiStore)));
        }

        /// <summary>
        /// Frees the managed resources the component has allocated.
        /// </summary>
        protected override void FreeManagedObjects()
        {
            // Disposes every store held by this group, including stores taken in from nested
            // groups. A store listed under several keys is disposed once per key, so store Dispose
            // has to tolerate repeat calls.
            _readWriteStoreDictionary.Values.ForAll(store => store.Dispose());
            // Cleared after disposing, so later reads see an empty group rather than disposed
            // stores.
            _readWriteStoreDictionary.Clear();
        }

        #endregion

        #region Serialization support

#pragma warning disable IDE0051

        private bool ShouldSerializeStoreDictionary()
        {
            return StoreDictionary.Count != 0;
        }

        private bool ShouldSerializeStoreInfoType()
        {
            // Written out only when a derived group reports a type other than the default.
            return StoreInfoType != typeof(PkiStoreInfo);
        }

#pragma warning restore IDE0051

        #endregion
    }

    #endregion
}
