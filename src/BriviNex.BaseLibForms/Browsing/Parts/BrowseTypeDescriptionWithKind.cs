using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Pairs a type description with the node kinds it applies to. ToString defers to the
    /// description, so wherever an instance is listed, the description's text is what users see.
    /// </summary>
    internal class BrowseTypeDescriptionWithKind
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseTypeDescriptionWithKind"/> class.
        /// </summary>
        public BrowseTypeDescriptionWithKind([NotNull] BrowseTypeDescription description, BrowseNodeKinds kinds)
        {
            Description = description;
            Kinds = kinds;
        }

        /// <summary>
        /// Kinds the instance belongs to.
        /// </summary>
        public BrowseNodeKinds Kinds { get; private set; }

        /// <summary>
        /// Description.
        /// </summary>
        [NotNull]
        public BrowseTypeDescription Description { get; }

        /// <summary>
        /// Returns a string that represents the description of the instance.
        /// </summary>
        [LocalizationRequired(true), MustUseReturnValue]
        public override string ToString()
        {
            // The constructor does not check for null, so a null description passed despite the
            // annotation fails here rather than at construction.
            return Description.ToString();
        }

        //// Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
