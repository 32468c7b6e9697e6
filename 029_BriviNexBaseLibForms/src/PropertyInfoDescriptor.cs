/*
 * Presents a reflected property as a PropertyDescriptor for property grids, calling its public
 * accessors through reflection. The constructor gives the base class the property name plus its
 * own attributes merged with extra ones, and a read-only flag fixed at construction blocks writes.
 * Reset relies on the property's constant default value. CanResetValue probes for that value, and
 * ResetValue writes it through SetValue, so the read-only flag applies to resets too.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Testing;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// PropertyDescriptor that represents a <see cref="PropertyInfo"/> object.
    /// </summary>
    internal class PropertyInfoDescriptor : PropertyDescriptor
    {
        #region Private fields

        [NotNull]
        private readonly PropertyInfo _propertyInfo;
        /// <summary>
        /// When true, SetValue returns without writing and IsReadOnly reports true.
        /// </summary>
        private readonly bool _asReadOnly;

        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal PropertyInfoDescriptor([NotNull] PropertyInfo propertyInfo, [CanBeNull] Attribute[] addedAttributes,
            bool setReadOnly)
            : base(propertyInfo.Name, ((Attribute[])propertyInfo.GetCustomAttributes(typeof(Attribute), true)).
                AddAttributes(addedAttributes))
        {
            ContractUtils.RequiresNotNull(propertyInfo, nameof(propertyInfo));
            _propertyInfo = propertyInfo;
            _asReadOnly = setReadOnly;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Equality and the hash both depend only on the wrapped PropertyInfo; attributes and the
        /// read-only flag are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            PropertyInfoDescriptor propertyInfo = obj as PropertyInfoDescriptor;
            return (propertyInfo != null) && propertyInfo._propertyInfo.Equals(_propertyInfo);
        }

        public override int GetHashCode()
        {
            return _propertyInfo.GetHashCode();
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override bool CanResetValue(object component)
        {
            // Read-only descriptors are never resettable, which keeps ResetValue from trying a
            // write that SetValue would drop.
            if (IsReadOnly)
                return false;

            try
            {
                // GetConstantValue throws InvalidOperationException when the property has no
                // constant default; the value itself is discarded, because only its presence
                // matters here.
                _propertyInfo.GetConstantValue();
            }
            catch (InvalidOperationException)
            {
                return false;
            }

            return true;
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override object GetValue(object component)
        {
            // GetGetMethod without arguments returns only a public getter, so a write-only
            // property, or one with a non-public getter, reads as null instead of throwing.
            MethodInfo getMethodInfo = _propertyInfo.GetGetMethod();
            if (getMethodInfo == null)
                return null;
            // ReSharper disable once AssignNullToNotNullAttribute
            return getMethodInfo.Invoke(getMethodInfo.IsStatic ? null : component, null);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override void ResetValue(object component)
        {
            try
            {
                // The InvalidOperationException for a missing default is swallowed, so ResetValue
                // on such a property does nothing.
                SetValue(component, _propertyInfo.GetConstantValue());
            }
            catch (InvalidOperationException)
            {
            }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override void SetValue(object component, [CanBeNull] object value)
        {
            if (_asReadOnly)
                return;

            // Only a public setter is used, and without one the write is dropped silently; unlike
            // FieldInfoDescriptor, no ValueChanged is raised after writing.
            MethodInfo setMethodInfo = _propertyInfo.GetSetMethod();
            if (setMethodInfo == null)
                return;
            // ReSharper disable once AssignNullToNotNullAttribute
            setMethodInfo.Invoke(setMethodInfo.IsStatic ? null : component, new[] {value});
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        [CanBeNull]
        public override Type ComponentType
        {
            // ComponentType is always null here, unlike FieldInfoDescriptor, which reports the
            // declaring type.
            get { return null; }
        }

        public override bool IsReadOnly
        {
            // Matches SetValue: the property is read-only when it has no public setter or the flag
            // is set.
            get { return _propertyInfo.GetSetMethod() == null || _asReadOnly; }
        }

        [CanBeNull]
        public override Type PropertyType
        {
            get { return _propertyInfo.GetReturnedType(); }
        }

        #endregion

        #region Contracts

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_propertyInfo != null);
        }

        #endregion
    }
}
