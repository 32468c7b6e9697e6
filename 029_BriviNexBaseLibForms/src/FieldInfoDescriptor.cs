/*
 * Exposes a reflected field as a PropertyDescriptor, so a property grid can read and write it like
 * a property. The constructor gives the base class the field name plus the field's own attributes
 * merged with any extra ones. Every later call reads or writes through the stored FieldInfo,
 * passing a null target for static fields. A read-only flag fixed at construction blocks writes,
 * and the descriptor never offers reset or serialization.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

using BriviNex.BaseLib.Forms.Testing;

namespace BriviNex.BaseLib.Forms
{
    #region Class FieldInfoDescriptor

    /// <summary>
    /// PropertyDescriptor that represents a <see cref="FieldInfo"/> object.
    /// </summary>
    [ComVisible(false)]
    public class FieldInfoDescriptor : PropertyDescriptor
    {
        #region Private fields

        [NotNull]
        private readonly FieldInfo _fieldInfo;
        /// <summary>
        /// When true, SetValue does nothing and IsReadOnly reports true, whatever the field itself
        /// allows.
        /// </summary>
        private readonly bool _asReadOnly;

        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public FieldInfoDescriptor([NotNull] FieldInfo fieldInfo, [CanBeNull] Attribute[] addedAttributes,
            bool setReadOnly)
            : base(fieldInfo.Name, ((Attribute[])fieldInfo.GetCustomAttributes(typeof(Attribute), true)).
                AddAttributes(addedAttributes))
        {
            ContractUtils.RequiresNotNull(fieldInfo, nameof(fieldInfo));
            _fieldInfo = fieldInfo;
            _asReadOnly = setReadOnly;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Two descriptors are equal when they wrap equal FieldInfo objects, so attributes and the
        /// read-only flag play no part; GetHashCode hashes the same FieldInfo to stay consistent
        /// with this.
        /// </summary>
        public override bool Equals(object obj)
        {
            FieldInfoDescriptor fieldInfo = obj as FieldInfoDescriptor;
            return (fieldInfo != null) && fieldInfo._fieldInfo.Equals(_fieldInfo);
        }

        public override int GetHashCode()
        {
            return _fieldInfo.GetHashCode();
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// For a static field the component is ignored and null is passed, so any object yields the
        /// static value.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override object GetValue(object component)
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return _fieldInfo.GetValue(_fieldInfo.IsStatic ? null : component);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override void ResetValue(object component)
        {
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override void SetValue(object component, [CanBeNull] object value)
        {
            // A read-only descriptor drops the write silently rather than throwing, and raises no
            // ValueChanged.
            if (_asReadOnly)
                return;

            _fieldInfo.SetValue(_fieldInfo.IsStatic ? null : component, value);
            // Handlers registered through AddValueChanged for this component are notified only
            // after the field has actually been written.
            OnValueChanged(component, EventArgs.Empty);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        [CanBeNull]
        public override Type ComponentType
        {
            // Reports the type that declares the field, which can be a base class of the inspected
            // object.
            get { return _fieldInfo.DeclaringType; }
        }

        public override bool IsReadOnly
        {
            // A field counts as read-only when GetIsConstant reports it constant or the descriptor
            // was built read-only.
            get { return _fieldInfo.GetIsConstant() || _asReadOnly; }
        }

        [NotNull]
        public override Type PropertyType
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Type>();
                Type result = _fieldInfo.FieldType;
                return result;
            }
        }

        #endregion

        #region Contracts

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_fieldInfo != null);
        }

        #endregion
    }

    #endregion
}
