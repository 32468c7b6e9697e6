namespace BriviNex.BaseLib.LiveMapping
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    /// <summary>
    /// Indicates a member of a class used (or context operation attribute) as tag in mapping definition attribute.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Event,
         AllowMultiple = true)]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [MeansImplicitUse]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class MappingTagAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MappingTagAttribute"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        public MappingTagAttribute([NotNull] string tag)
        {
            // Rejects both null and the empty string. AllowMultiple is true, so one member may
            // carry several tags, each checked here.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(tag), "The mapping tag must not be null or an empty string.");
            Tag = tag;
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>
        /// The tag.
        /// </value>
        [NotNull]
        public string Tag { get; private set; }

        /// <summary>
        /// Tag has a private setter that only the constructor assigns, so the invariant follows
        /// from the precondition above.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(!String.IsNullOrEmpty(Tag), "The mapping tag must not be null or an empty string.");
        }
    }
}
