using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.Connectivity;
using BriviNex.EasyOpc.DataAccess.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
    /// <summary>
    /// Design-time type converter for a data access property binding.
    /// </summary>
    /// <seealso cref="DAPropertyBinding"/>
    [Obsolete("This class is only made available to assist in migrating older code.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class DAPropertyBindingTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Determines whether this converter can convert an object to the specified type.
        /// </summary>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="destinationType"/> is a null reference.</exception>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Only PointBinding is added as a target here; every other destination type, including
            // string, falls through to the expandable-object converter's own rules.
            if (destinationType == typeof(PointBinding))
                return true;

            return base.CanConvertTo(context, destinationType);
        }


        /// <summary>
        /// Converts from the specified value object to an instance of the class that this type converter is designed for.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. </param>
        /// <param name="culture">The culture to use. If a null reference, defaults to <see cref="CultureInfo.CurrentCulture"/>. </param>
        /// <param name="value">The object value to convert. If a null reference and if your converter deals with reference types, then the null reference is returned.</param>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // An empty string is the designer's way of asking for a default value, so it maps to a
            // fresh binding instead of a parse failure.
            string valueAsString = value as string;
            if (valueAsString != null && valueAsString == "")
            {
                return new DAPropertyBinding();
            }

            // Any non-empty string or other source type is left to the base converter, which
            // throws for sources it cannot handle.
            return base.ConvertFrom(context, culture, value);
        }


        /// <summary>
        /// Converts from an object to a specified class.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. </param>
        /// <param name="culture">The culture to use. If a null reference, defaults to <see cref="CultureInfo.CurrentCulture"/>. </param>
        /// <param name="value">The object to convert.</param>
        /// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert the value to.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
        /// <exception cref="ArgumentException">Value is not of type DAPropertyPointSubscribeParameters.</exception>
        /// <exception cref="ArgumentNullException">The <paramref name="destinationType"/> parameter is a null reference.</exception>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // The type check comes before the destination check, so a wrong value type throws even
            // when the base converter would have handled the destination.
            DAPropertyBinding typedValue = value as DAPropertyBinding;
            if (value != null && typedValue == null)
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "The value passed to a type converter is not DAPropertyPointSubscribeParameters, but a '{0}'.", value.GetType()), nameof(value));

            if (destinationType == typeof(PointBinding))
            {
                // A null binding converts to a null point binding instead of an empty one.
                if (value == null)
                    return null;
                // The new binding keeps the old binding's container when it has one, so it ends up
                // in the same component container.
                var result = (typedValue.Container == null) ? new PointBinding() : new PointBinding(typedValue.Container);

                // The descriptors are cloned so that the new point never shares mutable descriptor
                // objects with the legacy binding.
                result.Point = new DAPropertyPoint(typedValue.ServerDescriptor.Clone(), typedValue.NodeDescriptor.Clone(), typedValue.PropertyDescriptor.Clone());
                string argumentsPath;
                // Each mapping kind becomes an arguments path with the same name as that member of
                // the read result; an unknown kind gives an empty path.
                switch (typedValue.MappingKind)
                {
                    case DAPropertyMappingKind.Result:
                        argumentsPath = "Result";
                        break;
                    case DAPropertyMappingKind.ErrorCode:
                        argumentsPath = "ErrorCode";
                        break;
                    case DAPropertyMappingKind.Exception:
                        argumentsPath = "Exception";
                        break;
                    case DAPropertyMappingKind.ErrorMessage:
                        argumentsPath = "ErrorMessage";
                        break;
                    case DAPropertyMappingKind.StatusInfo:
                        argumentsPath = "StatusInfo";
                        break;
                    case DAPropertyMappingKind.Value:
                        argumentsPath = "Value";
                        break;
                    default:
                        argumentsPath = "";
                        break;
                }
                result.ArgumentsPath = argumentsPath;
                var typedBindingGroup = typedValue.BindingGroup;
                if (typedBindingGroup != null)
                {
                    // A legacy group could only get values, so the new group reads automatically
                    // as the old one did and never subscribes or writes.
                    result.BindingGroup = new PointBindingGroup
                        {
                            AutoRead = typedBindingGroup.AutoGet,
                            AutoSubscribe = false,
                            AutoWrite = false,
                            ReadEventSource = typedBindingGroup.GetEventSource,
                        };
                }
                result.Converter = typedValue.Converter;
                // The converter parameter is copied with WeakClone, while the converter and
                // culture are passed through as references.
                result.ConverterParameter = ObjectUtilities.WeakClone(typedValue.ConverterParameter);
                result.Culture = typedValue.Culture;
                // Legacy property bindings only read values, so the converted binding is limited
                // to read operations.
                result.BindingOperations = PointBindingOperations.ReadOnly;
                result.ReadEventSource = typedValue.GetEventSource.Clone();
                result.StringFormat = typedValue.StringFormat;
                result.ValueTarget = typedValue.ValueTarget.Clone();
                return result;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
