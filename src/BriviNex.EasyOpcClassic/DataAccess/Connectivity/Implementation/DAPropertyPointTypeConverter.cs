namespace BriviNex.EasyOpc.DataAccess.Connectivity.Implementation
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;
    using System.Security;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Extensions.Internal;

    #endregion

    /// <summary>
    /// Type converter for <see cref="DAPropertyPoint"/>.
    /// </summary>
    /// 
    internal class DAPropertyPointTypeConverter : ExpandableObjectConverter
    {
        #region Public Methods

        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context. 
        /// </summary>
        /// 
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context. </param>
        ///
        /// <param name="destinationType">A <see cref="T:System.Type" /> that represents the type you want to convert to.</param>
        ///
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// 
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Claiming InstanceDescriptor support lets the designer serializer ask this converter
            // how to emit construction code for the value.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            // Any other destination type falls back to the expandable object converter, which
            // shows the members as child rows in a property grid.
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// 
        /// <returns>
        /// An <see cref="T:System.Object" /> that represents the converted value.
        /// </returns>
        /// 
        /// <param name="context">
        /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
        /// </param>
        /// 
        /// <param name="culture">
        /// The <see cref="T:System.Globalization.CultureInfo" /> to use as the current culture.
        /// </param>
        /// 
        /// <param name="value">
        /// The <see cref="T:System.Object" /> to convert.
        /// </param>
        /// 
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // An empty string, as tested by IsEmpty, yields a fresh default instance for a cleared
            // grid entry.
            var valueAsString = value as String;
            if (valueAsString != null && valueAsString.IsEmpty())
                return new DAPropertyPoint();

            // Non-empty strings and other source types go to the base converter, which is expected
            // to reject them.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// 
        /// <returns>
        /// An <see cref="T:System.Object" /> that represents the converted value.
        /// </returns>
        /// 
        /// <param name="context">
        /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
        /// </param>
        /// 
        /// <param name="culture">
        /// A <see cref="T:System.Globalization.CultureInfo" />. If null is passed, the current culture is assumed.
        /// </param>
        /// 
        /// <param name="value">
        /// The <see cref="T:System.Object" /> to convert.
        /// </param>
        /// 
        /// <param name="destinationType">
        /// The <see cref="T:System.Type" /> to convert the value parameter to.
        /// </param>
        /// 
        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // A non-null value of any other type is rejected with an ArgumentException before the
            // destination type is looked at.
            var valueAsT = value as DAPropertyPoint;
            if (value != null && valueAsT == null)
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.DAPropertyPointTypeConverter_ConvertTo_DAPropertyPoint, value.GetType()), "value").SetErrorId("BriviNex.{A0A22112}");

            // The generated code always calls the parameterless constructor with no arguments.
            // Member values are not passed through it and must be serialized separately.
            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value yields an empty string rather than a descriptor, so no construction
                // code is produced for it.
                if (value == null)
                    return String.Empty;
                var defaultCtor = typeof(DAPropertyPoint).GetConstructor(Type.EmptyTypes);
                // The false flag marks the descriptor as incomplete, so the serializer also writes
                // out the remaining property values.
                return new InstanceDescriptor(defaultCtor, Array.Empty<object>(), false);
            }

            // Null or a value of the expected type reaches the base conversion for every
            // destination other than InstanceDescriptor.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
