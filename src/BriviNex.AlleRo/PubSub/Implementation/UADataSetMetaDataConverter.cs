using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    /// <summary>
    /// A type converter for <see cref="UADataSetMetaData"/> structure.
    /// </summary>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UADataSetMetaDataConverter : System.ComponentModel.ExpandableObjectConverter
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
            var convertedValue = value as UADataSetMetaData;
            if ((value != null) && (convertedValue is null))
                throw new System.ArgumentException(
                    $"The value passed to a type converter is not a {nameof(UADataSetMetaData)}, " +
                    $"but a '{value.GetType()}'.", nameof(value)
                ).SetErrorId("BriviNex.{6E1AC574}");

            // We only know how to handle conversion to InstanceDescriptor here...
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                if (value is null)
                    return string.Empty;

                // The descriptor is compared by value with a freshly built default instance. An
                // equal one is written as the parameterless constructor and is marked complete.
                if (convertedValue == new UADataSetMetaData())
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                        typeof(UADataSetMetaData).GetConstructor(System.Type.EmptyTypes)!
                        , null
                    );

                // Only Name is passed to the constructor, and isComplete is false. The designer
                // must therefore write every other property separately.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                    typeof(UADataSetMetaData).GetConstructor(new[] { typeof(string) })!
                    , new[] { convertedValue!.Name }
                    , isComplete: false
                ); 
            }

            // Call the base implementation.
            return base.ConvertTo(context, culture, value!, destinationType);
        }
    }
}
