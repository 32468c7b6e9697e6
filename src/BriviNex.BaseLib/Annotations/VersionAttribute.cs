using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Specifies which version a given type or member belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.GenericParameter, AllowMultiple = true)]
    [ComVisible(false)]
    public sealed class VersionAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="version">
        /// The version in textual form.
        /// </param>
        public VersionAttribute([NotNull] string version)
        {
            // Version is declared NotNull, and nothing else assigns it, so this check at
            // construction is what keeps it non-null. Equals and GetHashCode read it without a
            // null test.
            Always.RequiresNotNull(version, nameof(version));

            Version = version;
        }

        /// <summary>
        /// Compares two instances.
        /// </summary>
        /// <param name="left">
        /// The first instance to compare, or a null reference.
        /// </param>
        /// <param name="right">
        /// The second instance to compare, or a null reference.
        /// </param>
        /// <returns>
        /// True if both <paramref name="left"/> and <paramref name="right"/> are equal, otherwise false.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The method returns true if both instances compared are null references, or both point to the same object. Otherwise,
        /// they must be non-null references and both must point to objects of the same type; the comparison is then performed by the
        /// corresponding override of the <see cref="object.Equals(object)"/> method.
        /// </para>
        /// </remarks>
        public static bool operator ==([CanBeNull] VersionAttribute left, [CanBeNull] VersionAttribute right)
        {
            // This binds to the static object.Equals(object, object), which handles null and
            // same-reference cases itself before calling the Equals override. Two null operands
            // compare equal.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two instances.
        /// </summary>
        /// <param name="left">
        /// The first instance to compare, or a null reference.
        /// </param>
        /// <param name="right">
        /// The second instance to compare, or a null reference.
        /// </param>
        /// <returns>
        /// False if both <paramref name="left"/> and <paramref name="right"/> are equal, otherwise true.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The method returns false if both instances compared are null references, or both point to the same object. Otherwise,
        /// they must be non-null references and both must point to objects of the same type; the comparison is then performed by the
        /// corresponding override of the <see cref="object.Equals(object)"/> method.
        /// </para>
        /// </remarks>
        public static bool operator !=([CanBeNull] VersionAttribute left, [CanBeNull] VersionAttribute right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the version string.
        /// </summary>
        [NotNull]
        public string Version { get; }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <returns>
        /// True if the specified object is equal to this instance, otherwise false.
        /// </returns>
        /// <param name="obj">
        /// The <see cref="System.Object"/> to compare with this instance, or null.
        /// </param>
        /// <remarks>
        /// <para>
        /// The method returns true if <paramref name="obj"/> and this instance are the same object, and
        /// if <paramref name="obj"/> is also of type <see cref="VersionAttribute"/> and all of its non-static
        /// members have values equal to those of this instance; otherwise, the return value is false.
        /// </para>
        /// </remarks>
        public override bool Equals([CanBeNull] object obj)
        {
            // The null test must come first, so that the typed overload below never receives null.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Because other is typed VersionAttribute, this binds to the private overload rather
            // than recursing into this override.
            return obj is VersionAttribute other && Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Equal instances have equal Version strings, so the Version term agrees for them. The
            // multiplication runs unchecked by default, so an overflow wraps instead of throwing.
            return (base.GetHashCode() * 397 ^ Version.GetHashCode()) ^ 0;
        }

        /// <summary>
        /// The precondition is that other is non-null and already known to be a VersionAttribute.
        /// The only caller shown guarantees this through the type test. base.Equals applies
        /// Attribute's own type-and-field comparison before the Version texts are compared.
        /// </summary>
        private bool Equals([NotNull] VersionAttribute other)
        {
            return base.Equals(other) && Version == other.Version;
        }
    }
}
