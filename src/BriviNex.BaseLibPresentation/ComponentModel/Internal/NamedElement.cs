/*
 * Pairs a name with an arbitrary element object, exposes that element as a proxied object with its
 * runtime type, and converts the pair into a NamedReference or an IComponent. Two instances are
 * equal when their names match and, outside design mode, when their elements are also equal. The
 * hash code uses only the name, so it stays consistent with that equality. Converting to a
 * component prefers the element itself when it is an IComponent whose site name can be made to
 * match, and falls back to a NamedReference otherwise.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Named element.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    internal class NamedElement : IObjectProxy, IObjectTypeProxy
    {
        private readonly string _name;
        private readonly object _element;

        /// <summary>
        /// Constructor.
        /// </summary>
        public NamedElement([NotNull] string name, [NotNull] object element)
        {
            _name = name;
            _element = element;
        }

        /// <summary>
        /// Both operators go through static object.Equals, which handles null and same-reference
        /// cases before calling the Equals override.
        /// </summary>
        public static bool operator ==([CanBeNull] NamedElement left, [CanBeNull] NamedElement right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] NamedElement left, [CanBeNull] NamedElement right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the name of element.
        /// </summary>
        [NotNull]
        [Description("Gets the name of element.")]
        public string Name
        {
            [Pure]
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
            [Pure]
            get { return _element; }
        }


        [MustUseReturnValue]
        public override string ToString()
        {
            return Name;
        }

        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Instances of NamedElement or a subclass reach the typed Equals, and any other type
            // is unequal.
            var other = obj as NamedElement;
            return other != null && Equals(other);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Hashing only the name is consistent with Equals, because equal instances always have
            // equal names, including in design mode, where elements are ignored.
            return Name.GetHashCode();
        }

        [SuppressMessage("ReSharper", "BaseObjectEqualsIsObjectEquals")]
        protected bool Equals([NotNull] NamedElement other)
        {
            if (ReferenceEquals(this, other))
                return true;

            // In design mode only the names are compared, so two instances named "ok" are equal
            // whatever elements they hold.
            return Equals(other.Name, Name) &&
                   // Both are null (after UI refresh) or equal
                   (NameScopeHelper.IsDesignMode() || Equals(other.Element, Element));
        }

        #region IObjectProxy Members

        /// <summary>
        /// Gets the proxy object itself.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ProxiedObject
        {
            get { return Element; }
        }

        /// <summary>
        /// Gets the type of the object proxied by this object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type ProxiedObjectType
        {
            // Returns null when there is no element; otherwise it returns whatever
            // VSxxxxDesignUtilities.GetTrueRuntimeType reports for the element.
            get { return Element != null ? VSxxxxDesignUtilities.GetTrueRuntimeType(Element) : null; }
        }

        #endregion

        [NotNull]
        public NamedReference ToNamedReference()
        {
            // The reference wraps this NamedElement, not the bare element.
            return new NamedReference(Name, this);
        }

        [NotNull]
        public IComponent ToNamedComponent()
        {
            // For a sited component, an empty site name is first filled in with Name, and the
            // component is returned only if its site name then equals Name. For example, a site
            // already named "btnA" with Name "btnB" falls through to a NamedReference. An unsited
            // component is named through WpfSiteUtilities and returned.
            var component = Element as IComponent;
            if (component != null)
            {
                if (component.Site != null)
                {
                    // This changes the existing site's name in place.
                    if (string.IsNullOrEmpty(component.Site.Name))
                        component.Site.Name = Name;
                    if (string.Equals(Name, component.Site.Name))
                        return component;
                }
                else
                {
                    WpfSiteUtilities.SetName(component, Name);
                    return component;
                }
            }

            // Use the name of the element if possible
            return Element != null ? new NamedReference(Name, this) : new NamedReference(Name);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
