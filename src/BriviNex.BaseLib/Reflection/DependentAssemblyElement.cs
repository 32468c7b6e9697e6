/*
 * Models one dependent-assembly entry: an assembly identity plus an ordered list of binding
 * redirects. FromXElement reads the assemblyIdentity child and every bindingRedirect child in the
 * asm.v1 namespace, handing each to that element type's own FromXElement. Equality compares the
 * identity and the redirect list in order, hashing uses only the identity, and Clone goes through
 * the copy constructor, which clones the identity and each redirect.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.BaseLib.Xml.Linq.Extensions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Reflection
{
    /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Class/*"/>
    [DisplayName("Dependent Assembly Element")]
    [Designable(false)]
    internal class DependentAssemblyElement : Info
    {
        #region Construction

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Constructor[@name='DependentAssemblyElement()']/*"/>
        public DependentAssemblyElement()
            : this(new AssemblyIdentityElement())
        {
        }

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Constructor[@name='DependentAssemblyElement(AssemblyIdentityElement)']/*"/>
        public DependentAssemblyElement([NotNull] AssemblyIdentityElement assemblyIdentityElement)
        {
            // The field is assigned directly rather than through the property; the default
            // constructor passes a new AssemblyIdentityElement and the copy constructor a
            // TypedClone of the source's identity.
            _assemblyIdentityElement = assemblyIdentityElement;
        }

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Constructor[@name='DependentAssemblyElement(DependentAssemblyElement)']/*"/>
        public DependentAssemblyElement([NotNull] DependentAssemblyElement dependentAssemblyElement) :
            this(Check.PassThroughNonNull(dependentAssemblyElement, nameof(dependentAssemblyElement)).AssemblyIdentityElement.TypedClone())
        {
            // The identity element is cloned, and the redirects are cloned one by one.
            BindingRedirectElementCollection.AddRange(
                dependentAssemblyElement.BindingRedirectElementCollection.Select(
                    element => element.TypedClone()));
        }

        #endregion

        #region Operators

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Operator[@name='Equality' and @overload='1']/*"/>
        public static bool operator ==([CanBeNull] DependentAssemblyElement left, [CanBeNull] DependentAssemblyElement right)
        {
            // Resolves to the static object.Equals, which deals with null on either side before
            // calling the Equals(object) override, so == never recurses into itself.
            return Equals(left, right);
        }

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Operator[@name='Inequality' and @overload='1']/*"/>
        public static bool operator !=([CanBeNull] DependentAssemblyElement left, [CanBeNull] DependentAssemblyElement right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Methods

        #region FromXElement

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Method[@name='FromXElement(XElement)']/Usage/*"/>
        /// ###
        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Method[@name='FromXElement(XElement)']/Docs/*"/>
        [NotNull]
        public static DependentAssemblyElement FromXElement([NotNull] XElement xElement)
        {
            // Names are qualified with the asm.v1 namespace, so elements written without that
            // namespace do not match.
            XElement assemblyIdentityXElement = xElement.FirstElement(
                XName.Get("assemblyIdentity", AssemblyUtilities2.AsmV1NamespaceName));

            DependentAssemblyElement dependentAssemblyElement = new DependentAssemblyElement(
                AssemblyIdentityElement.FromXElement(assemblyIdentityXElement));

            dependentAssemblyElement.BindingRedirectElementCollection.AddRange(
                xElement.Elements(XName.Get("bindingRedirect", AssemblyUtilities2.AsmV1NamespaceName))
                    .Select(BindingRedirectElement.FromXElement));

            return dependentAssemblyElement;
        }

        #endregion

        #region Equality

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Method[@name='Equals(Object)']/Docs/*"/>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime-type match keeps the comparison symmetric between this class and
            // any derived class.
            if (!Equals(obj.GetType(), GetType()))
                return false;
            return Equals((DependentAssemblyElement) obj);
        }

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Method[@name='GetHashCode()']/Docs/*"/>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                hashCode = ((hashCode * 397) ^ _assemblyIdentityElement.GetHashCode());
                // Only the base hash and the identity are mixed in, not the redirect list; entries
                // that differ only in their redirects therefore share a hash while comparing
                // unequal, which keeps hashing consistent with Equals.
                return hashCode;
            }
        }

        #endregion

        #region Cloning

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Method[@name='Clone()']/Docs/*"/>
        public override object Clone()
        {
            // Builds the result with the copy constructor, which gives the clone its own redirect
            // collection filled with the TypedClone result of each redirect.
            return DeepClone();
        }

        #endregion

        #endregion

        #region Properties

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Property[@name='AssemblyIdentityElement']/Usage/*"/>
        [DisplayName("Assembly Identity Element")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public AssemblyIdentityElement AssemblyIdentityElement
        {
            get { return _assemblyIdentityElement; }
            // Unlike the constructors, the setter routes the value through
            // Check.PassThroughNonNull before storing it.
            set { _assemblyIdentityElement = Check.PassThroughNonNull(value, nameof(value)); }
        }

        /// <included source="doc/Reflection/DependentAssemblyElement.xml" path="Documentation/Property[@name='BindingRedirectElementCollection']/Usage/*"/>
        [DisplayName("Binding Redirect Element Collection")]
        [NotNull, ItemNotNull]
        public Collection<BindingRedirectElement> BindingRedirectElementCollection { get; } =
            new Collection<BindingRedirectElement>();

        #endregion

        #region Private Members

        #region Fields

        /// <summary>
        /// Not readonly because the AssemblyIdentityElement setter can replace it after
        /// construction.
        /// </summary>
        [NotNull]
        private AssemblyIdentityElement _assemblyIdentityElement;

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
        protected bool Equals([NotNull] DependentAssemblyElement other)
        {
            // SequenceEqual compares redirects pairwise in order, so the same redirects in a
            // different order, or one extra redirect, make the entries unequal; two empty lists
            // compare equal.
            return base.Equals(other) && _assemblyIdentityElement.Equals(other._assemblyIdentityElement) &&
                   BindingRedirectElementCollection.SequenceEqual(other.BindingRedirectElementCollection);
        }

        #endregion

        #region Cloning

        [NotNull]
        private DependentAssemblyElement DeepClone()
        {
            return new DependentAssemblyElement(this);
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// As in BindingRedirectElement, UsedImplicitly keeps JetBrains analysis from reporting
        /// this uncalled private method.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #endregion
    }
}
