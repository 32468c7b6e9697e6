namespace BriviNex.BaseLib.LiveMapping
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    /// <summary>
    /// Indicates a member of a class used (or target object type of a <see cref="AbstractMapping"/> object)
    /// as a meta-member.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Meta-members are "hidden" members used by the <see cref="AbstractMapping"/> mechanism so that class information
    /// is not asked in raw reflection format. In general, the mapping object (and this mapping mechanisms) works
    /// with any class/member information normally supported by .NET Framework reflection, so the decision to use
    /// a member still resides with the programmer, whether (the reflection-based information) or this
    /// "plugged-in" MetaMemberAttribute ("plugged-in" hardcoded information).
    /// </para>
    /// <para>
    /// Meta-member names are referenced through the <see cref="MetaName"/> class.
    /// </para>
    /// </remarks>
    /// <seealso cref="MetaName"/>
    [AttributeUsage(
        AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method,
         AllowMultiple = false)]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [MeansImplicitUse]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class MetaMemberAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MetaMemberAttribute"/> class.
        /// </summary>
        /// <param name="name">The name of the member.</param>
        public MetaMemberAttribute([NotNull] string name)
        {
            // Rejects both null and the empty string. AllowMultiple is false, so each member
            // carries at most one meta name, such as "Mappings" or "Parent" on MappedObject.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(name), "The meta-member name must not be null or an empty string.");
            Name = name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [NotNull]
        public string Name { get; private set; }

        /// <summary>
        /// Name has a private setter that only the constructor assigns, so this invariant follows
        /// from the constructor precondition. It holds for the attribute's whole lifetime, and
        /// readers of Name never need a null or empty check.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(!String.IsNullOrEmpty(Name), "The meta-member name must not be null or an empty string.");
        }
    }
}
