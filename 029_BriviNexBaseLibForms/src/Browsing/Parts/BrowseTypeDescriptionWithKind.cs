using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// A pair of <see cref="BrowseTypeDescription"/> and <see cref="BrowseNodeKinds"/>.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class BrowseTypeDescriptionWithKind
    {
        /// <summary>
        /// The description must not be null; kinds is stored as given, with no check on its value.
        /// </summary>
        public BrowseTypeDescriptionWithKind([NotNull] BrowseTypeDescription description, BrowseNodeKinds kinds)
        {
            ContractUtils.RequiresNotNull(description, nameof(description));
            Description = description;
            Kinds = kinds;
        }

        /// <summary>
        /// Kinds of the nodes.
        /// </summary>
        public BrowseNodeKinds Kinds
        {
            get;
            private set;
        }

        /// <summary>
        /// The element.
        /// </summary>
        [NotNull]
        public BrowseTypeDescription Description
        {
            get;
            private set;
        }

        /// <summary>
        /// Provides a string that represents this instance.
        /// </summary>
        /// <returns>A string that represents this instance.</returns>
        [LocalizationRequired(true)]
        public override string ToString()
        {
            // Display text comes entirely from the description, so two pairs with the same
            // description but different kinds show the same text.
            return Description.ToString();
        }

        /// <summary>
        /// Checked by the code contracts rewriter; the private setters mean only the constructor
        /// can break this rule, and it rejects null first.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            // Code contracts
            Contract.Invariant(Description != null);
        }
    }
}
