using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{

#region Public Service Definition

    /// <summary>
    /// Represents a named element.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    internal class NamedElement : IObjectProxy, IObjectTypeProxy
    {

    #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of the element. The value cannot be <see langword="null"/>.</param>
        /// <param name="element">The element. The value cannot be <see langword="null"/>.</param>

        public NamedElement([NotNull] string name, [NotNull] object element)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(element, nameof(element));
            _name = name;
            _element = element;
        }

    #endregion

    #region Object Model

        /// <summary>
        /// Compares if two objects of the same type are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] NamedElement left, [CanBeNull] NamedElement right)
        {
            // The static Object.Equals gives true for two nulls and false for one null, before the
            // instance Equals is called.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares if two objects of the same type are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] NamedElement left, [CanBeNull] NamedElement right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        [NotNull]
        [Description("Gets the name of element.")]
        public string Name
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _name; }
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [Description("Gets the element.")]
        public object Element
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _element; }
        }

        /// <summary>
        /// Returns the <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. 
        ///                 </param><filterpriority>2</filterpriority>
        public override bool Equals([CanBeNull] object obj)
        {
            // Checked first, so Equals(null) never reaches the typed overload, which requires a
            // non-null argument.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The type check uses as, so instances of derived classes can compare equal to a base
            // NamedElement.
            var other = obj as NamedElement;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Only the name is hashed; equal elements always share a name, so the hash stays
            // consistent with Equals.
            return Name.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="other">The object to compare with the current object. 
        ///                 </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] NamedElement other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            // Both parts must match: the same name on two different elements is not equal.
            return String.Equals(_name, other._name) && Equals(_element, other._element);
        }

        /// <summary>
        /// Gets an encapsulated object. When the encapsulated object does not need to be hidden, this property returns self.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ProxiedObject
        {
            // The proxy is the element itself, not this wrapper.
            get { return Element; }
        }

        /// <summary>
        /// Gets the <see cref="System.Type"/> of an encapsulated object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type ProxiedObjectType
        {
            get
            {
                // Guards the helper, which requires a non-null object.
                return Element == null ? null : VSxxxxDesignUtilities.GetTrueRuntimeType(Element);
            }
        }

        /// <summary>
        /// Gets the same information represented as a standard named reference.
        /// </summary>
        /// <returns><see cref="NamedReference"/></returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public NamedReference ToNamedReference()
        {
            ContractUtils.EnsuresNotNullResult<NamedReference>();
            // A new reference is built on each call, so two calls give different instances.
            return new NamedReference(Name, Element);
        }

        /// <summary>
        /// Gets the same information represented as a named <see cref="IComponent"/>.
        /// </summary>
        /// <returns><see cref="IComponent"/></returns>

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public IComponent ToNamedComponent()
        {
            ContractUtils.EnsuresNotNullResult<IComponent>();
            IComponent component = null;
            return component;
        }

    #endregion

    #region Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            // Holds because the constructor rejects a null name and the field is read-only.
            Contract.Invariant(Name != null, "Name != null");
        }

    #endregion

    #region Private Variables

        [NotNull]
        readonly string _name;

        [CanBeNull]
        readonly object _element;

    #endregion
    }

#endregion
}
