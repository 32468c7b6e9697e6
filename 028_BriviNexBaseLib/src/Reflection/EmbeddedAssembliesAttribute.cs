using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Reflection
{
    /// <summary>
    /// Indicates that this assembly optionally contains other, embedded assemblies in resources associated
    /// with a defined manifest namespace, and whether the <see cref="AssemblyLoader"/> should
    /// load those embedded assemblies when normal assembly loading fails.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
    public sealed class EmbeddedAssembliesAttribute: Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="manifestNamespace">
        /// Namespace that contains the manifest resources for the embedded assemblies, expressed without the trailing dot.
        /// </param>
        public EmbeddedAssembliesAttribute([NotNull] string manifestNamespace)
        {
            // A null namespace is rejected, but an empty string is accepted and stored.
            ContractUtils.RequiresNotNull(manifestNamespace, "manifestNamespace");
            _manifestNamespace = manifestNamespace;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sourceType">
        /// The base type that identifies the manifest namespace.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EmbeddedAssembliesAttribute([NotNull] Type sourceType)
            : this(sourceType.Namespace ?? "")
        {
            // The chained constructor has already run when this line executes. A null
            // Namespace reaches it as an empty string, and the stored value is the type's namespace.
            ContractUtils.RequiresNotNull(sourceType, "sourceType");
        }

        /// <summary>
        /// Determines whether two specified instances of the <see cref="EmbeddedAssembliesAttribute"/> class have the same value.
        /// </summary>
        /// <param name="left">
        /// An instance of the <see cref="EmbeddedAssembliesAttribute"/> class, or <b>null</b>.
        /// </param>
        /// <param name="right">
        /// An instance of the <see cref="EmbeddedAssembliesAttribute"/> class, or <b>null</b>.
        /// </param>
        /// <returns>
        /// <b>true</b> if the <paramref name="left"/> and <paramref name="right"/> parameters have the same value;
        /// otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] EmbeddedAssembliesAttribute left,
            [CanBeNull] EmbeddedAssembliesAttribute right)
        {
            // The static object.Equals handles null on either side before calling the virtual
            // Equals, so this operator never calls itself.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of the <see cref="EmbeddedAssembliesAttribute"/> class have different values.
        /// </summary>
        /// <param name="left">
        /// An instance of the <see cref="EmbeddedAssembliesAttribute"/> class, or <b>null</b>.
        /// </param>
        /// <param name="right">
        /// An instance of the <see cref="EmbeddedAssembliesAttribute"/> class, or <b>null</b>.
        /// </param>
        /// <returns>
        /// <b>true</b> if the <paramref name="left"/> and <paramref name="right"/> parameters do not have the same value;
        /// otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] EmbeddedAssembliesAttribute left,
            [CanBeNull] EmbeddedAssembliesAttribute right)
        {
            // This is defined through the same Equals call as ==, so the two operators always give
            // opposite answers.
            return !Equals(left, right);
        }

        /// <summary>
        /// Namespace that contains the manifest resources for the embedded assemblies, expressed without
        /// the trailing dot.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private readonly string _manifestNamespace;

        /// <summary>
        /// Namespace that contains the manifest resources for the embedded assemblies, expressed without
        /// the trailing dot.
        /// </summary>
        [NotNull] public string ManifestNamespace
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _manifestNamespace;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is never equal to an instance.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            var other = obj as EmbeddedAssembliesAttribute;
            // This goes through the overloaded ==, which ends in object.Equals and returns at its
            // null check without re-entering this method.
            if (other == null)
                return false;
            return Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this is (base hash × 397) XOR the
            // namespace hash; XOR with 0 leaves the value unchanged.
            return base.GetHashCode() * 397 ^ ManifestNamespace.GetHashCode() ^ 0;
        }

        /// <summary>
        /// Defines object invariants.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_manifestNamespace != null);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="other">The object to compare with the current object. </param>
        private bool Equals([NotNull] EmbeddedAssembliesAttribute other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The comparison is ordinal and case-sensitive, so namespaces differing only in case
            // count as different attributes.
            return String.Equals(ManifestNamespace, other.ManifestNamespace);
        }
    }
}
