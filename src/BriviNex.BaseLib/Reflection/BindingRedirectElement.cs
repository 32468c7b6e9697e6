/*
 * Models one binding redirect: a closed range of old assembly versions mapped to a single new
 * version. FromXElement builds an instance from an element's oldVersion and newVersion attributes,
 * and Match tests whether a version falls inside the range. Every constructor path ends in the
 * three-version constructor, which assigns through the property setters, so each version passes
 * Check.PassThroughNonNull before it is stored. Equality, hashing and cloning all work over the
 * same three versions plus whatever the Info base contributes.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Xml.Linq.Extensions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Reflection
{
    /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Class/*"/>
    [DisplayName("Binding Redirect Element")]
    [Designable(false)]
    internal class BindingRedirectElement : Info
    {
        #region Construction

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Constructor[@name='BindingRedirectElement(BindingRedirectElement)']/*"/>
        public BindingRedirectElement([NotNull] BindingRedirectElement bindingRedirectElement) :
            this(Check.PassThroughNonNull(bindingRedirectElement, nameof(bindingRedirectElement)).OldVersionLowerBound.TypedClone(),
                Check.PassThroughNonNull(bindingRedirectElement, nameof(bindingRedirectElement)).OldVersionUpperBound.TypedClone(),
                Check.PassThroughNonNull(bindingRedirectElement, nameof(bindingRedirectElement)).NewVersion.TypedClone())
        {
        }

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Constructor[@name='BindingRedirectElement(Version,Version,Version)']/*"/>
        public BindingRedirectElement([NotNull] Version oldVersionLowerBound, [NotNull] Version oldVersionUpperBound,
            [NotNull] Version newVersion)
        {
            // Assigning through the properties rather than the fields sends each argument through
            // its setter's Check.PassThroughNonNull, the new version first and then the lower and
            // upper bounds.
            NewVersion = newVersion;
            OldVersionLowerBound = oldVersionLowerBound;
            OldVersionUpperBound = oldVersionUpperBound;
        }

        #endregion

        #region Operators

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Operator[@name='Equality' and @overload='1']/*"/>
        public static bool operator ==([CanBeNull] BindingRedirectElement left, [CanBeNull] BindingRedirectElement right)
        {
            // Inside the class this resolves to the static object.Equals, which returns true when
            // both are null, false when only one is, and otherwise calls the Equals(object)
            // override, so == never calls itself.
            return Equals(left, right);
        }

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Operator[@name='Inequality' and @overload='1']/*"/>
        public static bool operator !=([CanBeNull] BindingRedirectElement left, [CanBeNull] BindingRedirectElement right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Methods

        #region FromXElement

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Method[@name='FromXElement(XElement)']/Usage/*"/>
        /// ###
        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Method[@name='FromXElement(XElement)']/Docs/*"/>
        [NotNull]
        public static BindingRedirectElement FromXElement([NotNull] XElement xElement)
        {
            var parts = xElement.AttributeValue("oldVersion").Split(new char[] { '-' }, 2);
            var oldVersionLowerBound = Version.Parse(parts[0]);
            // With a single version the range collapses to that one version, and both bounds refer
            // to the same immutable Version instance.
            var oldVersionUpperBound = parts.Length < 2 ? oldVersionLowerBound : Version.Parse(parts[1]);
            // Version.Parse throws on text that is not a version, so a malformed attribute ends
            // the call before any object is built.
            var newVersion = Version.Parse(xElement.AttributeValue("newVersion"));
            return new BindingRedirectElement(oldVersionLowerBound, oldVersionUpperBound, newVersion);
        }

        #endregion

        #region Equality

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Method[@name='Equals(Object)']/Docs/*"/>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requiring the exact same runtime type means a derived instance never equals a plain
            // BindingRedirectElement, which keeps Equals symmetric in both directions.
            if (!Equals(obj.GetType(), GetType()))
                return false;
            return Equals((BindingRedirectElement) obj);
        }

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Method[@name='GetHashCode()']/Docs/*"/>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                // unchecked lets the multiply wrap on overflow instead of throwing; each step
                // multiplies the running value by 397 and XORs in the next hash, so a running
                // value of 1 and a version hash of 5 give 397 ^ 5 = 392. The fields are mixed in
                // the same order Equals compares them.
                hashCode = ((hashCode * 397) ^ _newVersion.GetHashCode());
                hashCode = ((hashCode * 397) ^ _oldVersionLowerBound.GetHashCode());
                hashCode = ((hashCode * 397) ^ _oldVersionUpperBound.GetHashCode());
                return hashCode;
            }
        }

        #endregion

        #region Matching

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Method[@name='Match(Version)']/Docs/*"/>
        public bool Match([NotNull] Version version)
        {
            return (_oldVersionLowerBound <= version) && (version <= OldVersionUpperBound);
        }

        #endregion

        #region Cloning

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Method[@name='Clone()']/Docs/*"/>
        public override object Clone()
        {
            // Returns a new instance built by the copy constructor, which passes each of the
            // source's three versions through TypedClone.
            return DeepClone();
        }

        #endregion

        #endregion

        #region Properties

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Property[@name='NewVersion']/Usage/*"/>
        [DisplayName("New Version")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Version NewVersion
        {
            get { return _newVersion; }
            // The setter hands the value to Check.PassThroughNonNull before storing it; the
            // InvalidValue attribute declares that null here is expected to raise
            // ArgumentNullException.
            set { _newVersion = Check.PassThroughNonNull(value, nameof(value)); }
        }

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Property[@name='OldVersionLowerBound']/Usage/*"/>
        [DisplayName("Old Version Lower Bound")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Version OldVersionLowerBound
        {
            get { return _oldVersionLowerBound; }
            set { _oldVersionLowerBound = Check.PassThroughNonNull(value, nameof(value)); }
        }

        /// <included source="doc/Reflection/BindingRedirectElement.xml" path="Documentation/Property[@name='OldVersionUpperBound']/Usage/*"/>
        [DisplayName("Old Version Upper Bound")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Version OldVersionUpperBound
        {
            get { return _oldVersionUpperBound; }
            set { _oldVersionUpperBound = Check.PassThroughNonNull(value, nameof(value)); }
        }

        #endregion

        #region Private Members

        #region Fields

        /// <summary>
        /// new Version() is 0.0; both constructors end by replacing all three initial values
        /// through the setters, so these hold only until construction finishes.
        /// </summary>
        [NotNull]
        private Version _newVersion = new Version();

        [NotNull]
        private Version _oldVersionLowerBound = new Version();

        [NotNull]
        private Version _oldVersionUpperBound = new Version();

        #endregion

        #region Equality

        /// <summary>
        /// Tells whether this object is equal to another object.
        /// </summary>
        /// <param name="other">
        /// The object to compare this object to.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the objects are equal; <see langword="false"/> otherwise.
        /// </returns>
        protected bool Equals([NotNull] BindingRedirectElement other)
        {
            // Compares the same three fields that GetHashCode mixes, so objects equal here also
            // get equal field contributions to the hash. The caller has already ruled out null and
            // a different runtime type.
            return base.Equals(other) && _newVersion.Equals(other._newVersion)
                   && _oldVersionLowerBound.Equals(other._oldVersionLowerBound)
                   && _oldVersionUpperBound.Equals(other._oldVersionUpperBound);
        }

        #endregion

        #region Cloning

        [NotNull]
        private BindingRedirectElement DeepClone()
        {
            return new BindingRedirectElement(this);
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// UsedImplicitly tells JetBrains analysis not to flag this private method as unused,
        /// although nothing in this class calls it.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #endregion
    }
}
