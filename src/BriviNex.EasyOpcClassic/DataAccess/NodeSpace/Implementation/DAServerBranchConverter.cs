using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation
{
    #region Class DAServerBranchConverter

    /// <summary>
    /// Lets the designer edit a branch as an expandable object and write it into generated code as
    /// a constructor call.
    /// </summary>
    internal class DAServerBranchConverter : ExpandableObjectConverter
    {
        #region Overridden Methods

        /// <summary>
        /// Returns whether the converter can convert the object to the specified type,
        /// using the specified context.
        /// </summary>
        /// <param name="context">
        /// A context for the converter; provides information such as a container for a property.
        /// </param>
        /// <param name="destinationType">
        /// The destination type.
        /// </param>
        /// <returns>
        /// True is the converter can convert the object to the specified type, given the context.
        /// </returns>
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor support lets designer serialization emit a constructor call for
            // the branch.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">
        /// A context for the converter; provides information such as a container for a property.
        /// </param>
        /// <param name="culture">
        /// Provides culture-specific formatting information.
        /// </param>
        /// <param name="value">
        /// The object to convert.
        /// </param>
        /// <returns>
        /// The object that represents the converted value.
        /// </returns>
        /// <remarks>
        /// This method only converts an empty string.
        /// </remarks>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only an empty string creates a new, unnamed branch; any other value, including a
            // non-empty string, goes to the base converter.
            var valueAsString = value as string;
            if (valueAsString != null && string.IsNullOrEmpty(valueAsString))
                return new DAServerBranch();
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that provides a context for the converter; provides information such as a container for a property.
        /// </param>
        /// <param name="culture">
        /// A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed.
        /// </param>
        /// <param name="value">
        /// The <see cref="object"/> to convert.
        /// </param>
        /// <param name="destinationType">
        /// The <see cref="Type"/> to convert the value parameter to.
        /// </param>
        /// <returns>
        /// An instance of <see cref="object"/> that represents the converted value.
        /// </returns>
        /// <remarks>
        /// Converts to <see cref="System.ComponentModel.Design.Serialization.InstanceDescriptor"/> if
        /// <paramref name="destinationType"/> is <see cref="System.ComponentModel.Design.Serialization.InstanceDescriptor"/>;
        /// other conversions are left to the base class.
        /// </remarks>
        [System.Security.SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // A null value is allowed and handled below; any other non-branch value throws.
            var obj = value as DAServerBranch;
            if (value != null && obj == null)
            {
                throw new ArgumentException($"The value passed to a type converter is not a DAServerBranch, but a '{value.GetType()}'.", nameof(value))
                    .SetErrorId("BriviNex.{4E0C40D4}");
            }
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                // A null branch becomes an empty string rather than an InstanceDescriptor.
                if (value == null)
                {
                    return string.Empty;
                }
                // The null-forgiving operator holds because a non-null value that is not a branch
                // has already thrown.
                if (string.IsNullOrEmpty(obj!.Name))
                {
                    // An unnamed branch is described by the parameterless constructor.
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                        typeof(DAServerBranch).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
                }
                else
                {
                    // A named branch is described by the constructor that takes a string, which
                    // must exist for this to work.
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(
                        typeof(DAServerBranch).GetConstructor(new[] { typeof(string) }),
                        new object[] { obj.Name });
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion // Overridden Methods
    }

    #endregion // Class DAServerBranchConverter
}
