/*
 * Pairs a browse type description with a set of node kinds; both properties have private setters
 * that only the constructor assigns. The constructor rejects a null description, and the contract
 * invariant restates that rule, so Description can be dereferenced without a check.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class BrowseTypeDescriptionWithKind
    {
        public BrowseTypeDescriptionWithKind([NotNull] BrowseTypeDescription description, BrowseNodeKinds kinds)
        {
            ContractUtils.RequiresNotNull(description, nameof(description));

            this.Description = description;
            this.Kinds = kinds;
        }

        public BrowseNodeKinds Kinds { get; private set; }

        [NotNull]
        public BrowseTypeDescription Description { get; private set; }

        #region Object overrides

        /// <summary>
        /// Delegates to the description, so two pairs with the same description but different kinds
        /// produce identical text.
        /// </summary>
        [LocalizationRequired(true)]
        public override string ToString() => this.Description.ToString();

        #endregion

        #region Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.Description != null);
        }

        #endregion
    }
}
