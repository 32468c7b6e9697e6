using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    /// <summary>
    /// Provides data for a tag subscription.
    /// </summary>
    internal class SubscriptionData
    {
        #region Public Properties

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Pc
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                return this._Pc;
            }
            set
            {
                Contract.Requires(value != null);
                this._Pc = value;
            }
        }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Opc
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                return this._Opc;
            }
            set
            {
                Contract.Requires(value != null);
                this._Opc = value;
            }
        }

        /// <summary>
        /// OPC server item ID.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ItemId
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                return this._ItemId;
            }
            set
            {
                Contract.Requires(value != null);
                this._ItemId = value;
            }
        }

        /// <summary>
        /// User-defined tag.
        /// </summary>
        [CanBeNull]
        public object Tag
        {
            get { return this._Tag; }
            set { this._Tag = value; }
        }

        #endregion

        #region Private Fields

        private string _Pc;
        private string _Opc;
        private string _ItemId;
        private object _Tag;

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;

            SubscriptionData other = (SubscriptionData) obj;
            return this.Pc == other.Pc && this.Opc == other.Opc && this.ItemId == other.ItemId && this.Tag == other.Tag;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return this.Pc.GetHashCode() ^ this.Opc.GetHashCode() ^ this.ItemId.GetHashCode() ^ ObjectUtilities.GetHashCode(this.Tag);
        }

        #endregion

        #region Contract Invariant Methods

#if CONTRACTS_FULL

        /// <summary>
        /// Contract invariant object.
        /// </summary>
        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        private void ObjectInvariant()
        {
            Contract.Invariant(this._Pc != null);
            Contract.Invariant(this._Opc != null);
            Contract.Invariant(this._ItemId != null);
        }

#endif

        #endregion
    }
}
