using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// Type converter for the <see cref="ToolStripMenuItem"/> class.
    /// </summary>
    internal class ToolStripMenuItemConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">A <see cref="ITypeDescriptorContext"/> object that provides a format  context.</param>
        /// <param name="destinationType">A <see cref="Type"/> that represents the type you  want to convert to.</param>
        /// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting InstanceDescriptor as a target lets the designer serializer emit
            // constructor code for a menu item.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> object that specifies the format context.</param>
        /// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="Object"/> to convert.</param>
        /// <returns>A new <see cref="ToolStripMenuItem"/> for an empty string; otherwise, the result of the base conversion.</returns>
        public override Object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, Object value)
        {
            string? stringValue = value as string;
            if (stringValue != null)
            {
                // Only the exact empty string yields a new item. Whitespace, other text and other
                // types go to the base converter, which throws NotSupportedException for strings.
                if (stringValue == "")
                {
                    return new ToolStripMenuItem();
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">Provided a <see cref="ITypeDescriptorContext"/> for additional context information.</param>
        /// <param name="culture">A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="Object"/> to convert.</param>
        /// <param name="destinationType">The target type.</param>
        /// <returns>An <see cref="Object"/> that represents the converted value.</returns>
        [SecuritySafeCritical] // i.e. not security critical
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Double.ToString(System.String,System.IFormatProvider)", Justification = "String concatenation with literal strings is OK.")]
        public override Object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo? culture, [CanBeNull] Object value, Type destinationType)
        {
            // See what the object is
            ToolStripMenuItem? toolStripMenuItem = value as ToolStripMenuItem;
            // Null passes through, but any non-null value of another type throws
            // ArgumentException.
            if (value != null && toolStripMenuItem == null)
            {
                throw new ArgumentException(
                    String.Format(CultureInfo.CurrentCulture, Resource1.ToolStripMenuItemConverter_ConvertTo_NotAToolStripMenuItem, value.GetType()),
                    nameof(value)).SetErrorId("BriviNex.{4073376F}");
            }

            // Handle conversion to InstanceDescriptor
            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    return String.Empty;
                }
                // The descriptor names the parameterless constructor with no arguments. Because
                // isComplete is false, the serializer still writes the item's properties
                // separately after the constructor call.
                var instanceConstructorInfo = typeof(ToolStripMenuItem).GetConstructor(Type.EmptyTypes);
                return new InstanceDescriptor(instanceConstructorInfo, new object[] {}, false);
            }

            // Other targets, string included, are handled by ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
