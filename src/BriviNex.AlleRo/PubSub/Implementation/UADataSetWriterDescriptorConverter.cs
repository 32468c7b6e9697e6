using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    /// <summary>
    /// A type converter for <see cref="UADataSetWriterDescriptor"/> structure.
    /// </summary>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UADataSetWriterDescriptorConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="T:System.Type"></see> that represents the type you want to convert to.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        public override bool CanConvertTo
            ([CanBeNull] System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
        {
            // Note that we need the following code even though this might seem to be redundant with
            // the base implementation, because if we can _convert_ to an InstanceDescriptor (why, if
            // we are a string?), we can also _convert_ to strings.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the specified value object to the specified type using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"></see> that specifies the culture to which to convert.</param>
        /// <param name="value">The value to convert to.</param>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted <paramref name="value"></paramref>.
        /// </returns>
        public override object ConvertFrom
            ([CanBeNull] System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the specified value object to the specified type using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"></see> that specifies the culture to which to convert.</param>
        /// <param name="value">The value to convert to.</param>
        /// <param name="destinationType">The type to convert the value parameter to.</param>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted <paramref name="value"></paramref>.
        /// </returns>
        public override object ConvertTo(
            [CanBeNull] System.ComponentModel.ITypeDescriptorContext context,
            [CanBeNull] System.Globalization.CultureInfo culture,
            [CanBeNull] object value,
            System.Type destinationType
        )
        {
            // A null value is allowed through. Any non-null value of another type is rejected with
            // an ArgumentException.
            var convertedValue = value as UADataSetWriterDescriptor;
            if ((value != null) && (convertedValue is null))
                throw new System.ArgumentException(
                    $"The value passed to a type converter is not a {nameof(UADataSetWriterDescriptor)}, " +
                    $"but a '{value.GetType()}'.", nameof(value)
                ).SetErrorId("BriviNex.{CC3C1E5C}");

            // We only know how to handle conversion to InstanceDescriptor here...
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                if (value is null)
                    return string.Empty;

                // A null descriptor is written as a reference to the static Null property.
                if (convertedValue!.IsNull)
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                        typeof(UADataSetWriterDescriptor).GetProperty(nameof(UADataSetWriterDescriptor.Null))!
                        , null
                    );
                
                // The descriptor is marked complete only when it has no custom properties. If it
                // has some, the designer writes them after the constructor call.
                var isEmptyReliable = !convertedValue.HasCustomProperties; // C# limitation
                // These branches choose among four constructors based on whether the name and the
                // writer ID are set. A member that is not set is never passed as an argument.
                if (!convertedValue.HasName && !convertedValue.HasDataSetWriterId)
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                        typeof(UADataSetWriterDescriptor).GetConstructor(System.Type.EmptyTypes)!
                        , null
                        , isEmptyReliable
                    );
                if (convertedValue.HasName && !convertedValue.HasDataSetWriterId)
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                        typeof(UADataSetWriterDescriptor).GetConstructor(new[] { typeof(string) })!
                        , new[] { convertedValue.Name }
                        , isEmptyReliable
                    );
                if (!convertedValue.HasName && convertedValue.HasDataSetWriterId)
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                        typeof(UADataSetWriterDescriptor).GetConstructor(new[] { typeof(int) })!
                        , new[] { convertedValue.DataSetWriterId }
                        , isEmptyReliable
                    );

                // When both the name and the writer ID are set, the arguments go in the order
                // string, then int, to match the constructor signature.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                    typeof(UADataSetWriterDescriptor).GetConstructor(new[] { typeof(string), typeof(int) })!
                    , new object[] { convertedValue.Name, convertedValue.DataSetWriterId }
                    , isEmptyReliable
                ); 
            }

            // Call the base implementation.
            return base.ConvertTo(context, culture, value!, destinationType);
        }
    }
}
