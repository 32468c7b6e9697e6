namespace BriviNex.BaseLib.ObjectSpace.Implementation
{
    #region Using directives

    using JetBrains.Annotations;

    using System;
    using System.ComponentModel.Design.Serialization;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Security;

    #endregion

    /// <summary>
    ///   ExpandableObjectConverter for <see cref="BranchFrontEnd"/>.
    /// </summary>
    /// <remarks>
    ///   BranchFrontEnd needs custom converter because it does not have the same name as all
    ///   its constructors.
    /// </remarks>
    internal class BranchFrontEndConverter : ExpandableObjectConverter
    {
        /// <summary>
        ///   Returns whether this converter can convert the object to the specified type.
        /// </summary>
        /// <param name="context">
        ///   An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="destinationType">The <see cref="Type" /> to convert to.
        /// </param>
        /// <returns>
        ///   <b>true</b> if <paramref name="destinationType" /> is
        ///   <see cref="InstanceDescriptor" />; otherwise the
        ///   <b>base class</b> implementation is called.
        /// </returns>
        public override bool CanConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            Type destinationType)
        {
            // Always convertible to InstanceDescriptor.
            if (destinationType == typeof(InstanceDescriptor))
            {
                // Designer code generation asks for InstanceDescriptor to rebuild the value as a
                // constructor call, so this answers yes whatever the context, before the base
                // class is consulted.
                return true;
            }

            // If not, rely on base class.
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        ///   Converts a string to a <see cref="BranchFrontEnd"/>.
        /// </summary>
        /// <param name="context">
        ///   An optional <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="culture">
        /// The <see cref="CultureInfo"/> to use as the current culture.
        /// </param>
        /// <param name="value">
        /// The <see cref="Object"/> to convert.
        /// </param>
        /// <returns>
        ///   An <see cref="Object"/> that represents the converted <paramref name="value"/>.
        /// </returns>
        /// <exception cref="NotSupportedException">
        ///   The conversion could not be performed.
        /// </exception>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            // Unless null,
            string stringValue = value as string;
            // A null value or a non-string value skips this block and goes to the base class,
            // which throws NotSupportedException for types it cannot convert.
            if (stringValue != null)
            {
                // If the string is empty, return the unspecified BranchFrontEnd instance.
                if (string.IsNullOrEmpty(stringValue))
                {
                    // Only the empty string maps to a fresh unspecified instance; any other text
                    // goes to the base class, so a named BranchFrontEnd cannot be parsed back from
                    // its name here.
                    return new BranchFrontEnd();
                }
            }

            // If not, rely on the base class.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        ///   Converts a <see cref="BranchFrontEnd"/> to another type.
        /// </summary>
        /// <param name="context">
        ///   An optional <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="culture">
        ///   An optional <see cref="CultureInfo"/> to use as the current culture.
        /// </param>
        /// <param name="value">
        ///   The value to convert.  This should be of type <see cref="BranchFrontEnd" />.
        /// </param>
        /// <param name="destinationType">
        ///   The type to convert the source object to.  This method handles
        ///   conversions to type <see cref="InstanceDescriptor"/>.  This is the only
        ///   kind of conversion it handles.
        /// </param>
        /// <returns>
        ///   An object representing the value for the property.
        /// </returns>
        /// <exception cref="ArgumentException">
        ///   <b>value</b> is not a <b>BranchFrontEnd</b>.
        /// </exception>
        /// <exception cref="NotSupportedException">
        ///   <b>destinationType</b> is not supported.
        /// </exception>
        /// <seealso cref="ExpandableObjectConverter.ConvertTo(ITypeDescriptorContext, CultureInfo, Object, Type)"/>
        [SecuritySafeCritical]
        public override object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] CultureInfo culture,
            [CanBeNull] object value,
            Type destinationType)
        {
            // If not null, cast
            BranchFrontEnd branchFrontEnd = value as BranchFrontEnd;
            // A null value is let through on purpose and handled per destination type below; only
            // a non-null value of another type is rejected.
            if ((value != null) && (branchFrontEnd == null))
            {
                // The message is formatted with the current culture because it is meant for
                // display, and it carries the actual runtime type of the wrong value.
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Resource1.BranchFrontEndConverter_ConvertTo_NotABranchFrontEnd,
                        value.GetType()),
                    "value");
            }

            // Only process the conversion if the destination type is InstanceDescriptor.
            if (destinationType == typeof(InstanceDescriptor))
            {
                // Check null
                if (value == null)
                {
                    // For a null value the result is an empty string rather than an
                    // InstanceDescriptor, so callers asking for InstanceDescriptor must accept a
                    // string in this case.
                    return string.Empty;
                }

                // If the name is empty, use the default non-parameterized constructor ("new")
                if (string.IsNullOrEmpty(branchFrontEnd.Name))
                {
                    // Both the null name and the empty name select the parameterless constructor,
                    // so they serialize alike and come back as the same unspecified instance.
                    ConstructorInfo emptyConstructorInfo = typeof(BranchFrontEnd).GetConstructor(Type.EmptyTypes);
                    // The argument array must be empty to match the parameterless constructor; a
                    // mismatch in count makes the descriptor unusable.
                    return new InstanceDescriptor(emptyConstructorInfo, new object[] { });
                }

                // Otherwise, use the parameterized constructor.
                ConstructorInfo constructorInfo = typeof(BranchFrontEnd).GetConstructor(new[] { typeof(string) });
                // This relies on a public constructor that takes exactly one string; if it is
                // removed or its signature changes, GetConstructor returns null and the descriptor
                // cannot be built.
                return new InstanceDescriptor(constructorInfo, new object[] { branchFrontEnd.Name });
            }

            // If not InstanceDescriptor, use the base class.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
