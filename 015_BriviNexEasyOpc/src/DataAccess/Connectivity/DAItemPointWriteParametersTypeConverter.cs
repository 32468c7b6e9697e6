/*
 * Lets component-model tooling turn DAItemPointWriteParameters values into InstanceDescriptor
 * objects, and turn empty strings back into instances, while ExpandableObjectConverter shows the
 * object's properties as expandable. CanConvertTo reports InstanceDescriptor as a target so
 * callers reach the descriptor branch of ConvertTo. That branch describes a non-null instance by
 * its parameterless constructor and a null value by an empty string, which ConvertFrom turns back
 * into a new default instance.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    internal class DAItemPointWriteParametersTypeConverter : System.ComponentModel.ExpandableObjectConverter
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo(
            [JetBrains.Annotations.CanBeNull] System.ComponentModel.ITypeDescriptorContext context,
            System.Type destinationType
            )
        {
            // Can we convert this object to destinationType?

            if (destinationType == typeof (System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return true;

            // For targets other than InstanceDescriptor, the base converter decides.
            return base.CanConvertTo(context, destinationType);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(
            System.ComponentModel.ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value
            )
        {
            // Is string empty?

            string valueAsString = value as string;
            // An exact empty string gives a new default DAItemPointWriteParameters, so a null
            // written out as "" by ConvertTo reads back as a default instance rather than null.
            if (valueAsString != null && valueAsString == string.Empty)
            {
                return new DAItemPointWriteParameters();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [System.Security.SecuritySafeCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo(
            [JetBrains.Annotations.CanBeNull]System.ComponentModel.ITypeDescriptorContext context,
            [JetBrains.Annotations.CanBeNull]System.Globalization.CultureInfo culture,
            [JetBrains.Annotations.CanBeNull]object value,
            System.Type destinationType
            )
        {
            // Is the passed object an instance of DAItemPointWriteParameters, or null?

            var specificValue = value as DAItemPointWriteParameters;
            // The type check lets null through and rejects any other non-null type with
            // ArgumentException naming that type.
            if (value != null && specificValue == null)
            {
                var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.DAItemPointWriteParametersTypeConverter_ConvertTo_DAItemPointWriteParameters,
                    value.GetType());
                throw new System.ArgumentException(message, "value");
            }

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                // The descriptor names the parameterless constructor with no arguments and is
                // flagged incomplete, so a serializer using it also has to emit the property
                // values.
                return (value == null)
                    ? (object)string.Empty
                    : new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(DAItemPointWriteParameters).GetConstructor(System.Type.EmptyTypes), new object[] { }, false);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
