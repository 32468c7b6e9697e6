/*
 * Wraps another type converter and forwards each conversion, instance-creation and standard-value
 * call to it unchanged. The one exception is GetProperties, which swaps in read-only descriptors
 * for properties whose names are in the supplied name list. Equality, hash code and ToString also
 * come from the wrapped converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Design
{
    internal class ReadOnlyPropertiesTypeConverter : TypeConverter
    {
        /// <summary>
        /// Receives every forwarded call; GetProperties also starts from its result.
        /// </summary>
        [NotNull]
        private readonly TypeConverter _originalTypeConverter;

        /// <summary>
        /// Enumerated again by Contains for each property in every GetProperties call. Contains
        /// uses the collection's own lookup when it implements ICollection&lt;string&gt;, otherwise
        /// default string equality.
        /// </summary>
        [NotNull]
        private readonly System.Collections.Generic.IEnumerable<string> _readOnlyPropertyNames;

        public ReadOnlyPropertiesTypeConverter([NotNull] TypeConverter originalTypeConverter,
            [NotNull] System.Collections.Generic.IEnumerable<string> readOnlyPropertyNames)
        {
            _originalTypeConverter = originalTypeConverter;
            _readOnlyPropertyNames = readOnlyPropertyNames;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return _originalTypeConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return _originalTypeConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return _originalTypeConverter.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            return _originalTypeConverter.ConvertTo(context, culture, value, destinationType);
        }

        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return _originalTypeConverter.CreateInstance(context, propertyValues);
        }

        /// <summary>
        /// Equality and hash code both come from the wrapped converter, so the two stay consistent
        /// with each other.
        /// </summary>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            return _originalTypeConverter.Equals(obj);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return _originalTypeConverter.GetCreateInstanceSupported(context);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            return _originalTypeConverter.GetHashCode();
        }

        [ItemNotNull]
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
            object value, [CanBeNull][ItemNotNull] Attribute[] attributes)
        {
            // Set once any descriptor is replaced, so an untouched result can be returned as the
            // original collection instance.
            bool someChange = false;

            var originalResult = _originalTypeConverter.GetProperties(context, value, attributes);
            // A null result from the wrapped converter is passed through unchanged.
            if (originalResult == null)
                return null;

            // Copied into a list so matching entries can be replaced in place, keeping the count
            // and order of the original descriptors.
            var resultList = originalResult.Cast<PropertyDescriptor>().ToList();
            for (int i = 0; i < resultList.Count; i++)
            {
                if (_readOnlyPropertyNames.Contains(resultList[i].Name))
                {
                    // The replacement wraps the original descriptor and passes the owning value
                    // plus the context's descriptor, if any, as the parent. For example, with
                    // names {"Size"} and properties Name and Size, only Size becomes read-only.
                    resultList[i] = new ReadOnlyPropertyDescriptor(resultList[i], value, context?.PropertyDescriptor,
                        isReadOnly: true, int32AsHex: false);
                    someChange = true;
                }
            }

            // With no name matched, the wrapped converter's own collection is returned as is.
            if (!someChange)
                return originalResult;

            // A new collection is built only when at least one property became read-only.
            return new PropertyDescriptorCollection(resultList.ToArray());
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return _originalTypeConverter.GetPropertiesSupported(context);
        }

        [ItemNotNull]
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return _originalTypeConverter.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return _originalTypeConverter.GetStandardValuesExclusive(context);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return _originalTypeConverter.GetStandardValuesSupported(context);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return _originalTypeConverter.IsValid(context, value);
        }

        /// <summary>
        /// Returns the wrapped converter's text, so the wrapper shows the same name wherever it is
        /// displayed.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            return _originalTypeConverter.ToString();
        }

        /// <summary>
        /// Object invariant check.
        /// This method is conditionally called by the infrastructure.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
