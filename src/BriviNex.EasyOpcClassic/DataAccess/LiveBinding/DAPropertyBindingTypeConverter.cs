/*
 * Converts a DAPropertyBinding into a BaseLib PointBinding that reads a DAPropertyPoint built from
 * its server, node and property descriptors. ConvertTo rejects values that are not
 * DAPropertyBinding, returns null for null, and maps the binding's mapping kind, group, converter
 * settings, get event source, string format and value target onto the point binding. The result is
 * always read-only: subscribe and write are off in the group and absent from the operation flags.
 * CanConvertTo lets callers ask for PointBinding; ConvertFrom turns an empty string into a new
 * default DAPropertyBinding.
 */
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
    [System.Obsolete("This class is only made available to assist in migrating older code.")]
#pragma warning disable 618
    internal class DAPropertyBindingTypeConverter : System.ComponentModel.ExpandableObjectConverter
#pragma warning restore 618
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo(
            [JetBrains.Annotations.CanBeNull] System.ComponentModel.ITypeDescriptorContext context,
            System.Type destinationType
            )
        {
            // Can we convert this object to destinationType?

            if (destinationType == typeof (BaseLib.LiveBinding.PointBinding))
                return true;

            // Other target types are answered by the base converter.
            return base.CanConvertTo(context, destinationType);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(
            System.ComponentModel.ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value
            )
        {
            // Is string empty?

            string valueAsString = value as string;
            // Only the exact empty string yields a new DAPropertyBinding; other input goes to the
            // base converter.
            if (valueAsString != null && valueAsString == string.Empty)
            {
                return new DAPropertyBinding();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [System.Security.SecuritySafeCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo(
            [JetBrains.Annotations.CanBeNull]System.ComponentModel.ITypeDescriptorContext context,
            [JetBrains.Annotations.CanBeNull]System.Globalization.CultureInfo culture,
            [JetBrains.Annotations.CanBeNull]object value,
            System.Type destinationType
            )
        {
            // Is the passed object an instance of DAPropertyBinding, or null?

            var specificValue = value as DAPropertyBinding;
            // Null passes through to the per-target handling below; a non-null value of another
            // type raises ArgumentException with its runtime type in the message.
            if (value != null && specificValue == null)
            {
                var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, "The value passed to a type converter is not DAPropertyPointSubscribeParameters, but a '{0}'.",
                    value.GetType());
                throw new System.ArgumentException(message, "value");
            }

            // Aren't we converting back to a point?

            if (destinationType == typeof(BaseLib.LiveBinding.PointBinding))
            {
                // Is value null?

                if (value == null)
                    return null;

                // Create a point binding corresponding to the extended properties binding.
                var pointBinding = (specificValue.Container == null) ?
                   new BaseLib.LiveBinding.PointBinding() :
                    new BaseLib.LiveBinding.PointBinding(specificValue.Container);
                // The point combines a new ServerDescriptor built from the binding's descriptor
                // with TypedClone copies of the node and property descriptors.
                pointBinding.Point = new Connectivity.DAPropertyPoint(new ServerDescriptor(specificValue.ServerDescriptor), specificValue.NodeDescriptor.TypedClone(), specificValue.PropertyDescriptor.TypedClone());
                // Only six property mapping kinds have a path, each named as the kind, e.g.
                // ErrorCode gives "ErrorCode"; any other kind gives an empty path.
                pointBinding.ArgumentsPath = (specificValue.MappingKind == DataAccess.LiveMapping.DAPropertyMappingKind.Result ? "Result" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAPropertyMappingKind.ErrorCode ? "ErrorCode" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAPropertyMappingKind.Exception ? "Exception" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAPropertyMappingKind.ErrorMessage ? "ErrorMessage" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAPropertyMappingKind.StatusInfo ? "StatusInfo" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAPropertyMappingKind.Value ? "Value" : "");
                var bindingGroup = specificValue.BindingGroup;
                // The property binding's "get" settings become the group's read settings: AutoGet
                // sets AutoRead and GetEventSource sets ReadEventSource, while AutoSubscribe and
                // AutoWrite are fixed to false.
                if (bindingGroup != null)
                {
                    pointBinding.BindingGroup = new BaseLib.LiveBinding.PointBindingGroup()
                    {
                        AutoRead = bindingGroup.AutoGet,
                        AutoSubscribe = false,
                        AutoWrite = false,
                        ReadEventSource = bindingGroup.GetEventSource,
                    };
                }
                pointBinding.Converter = specificValue.Converter;
                // ConverterParameter passes through ObjectUtilities.WeakClone; Converter and
                // Culture are assigned directly.
                pointBinding.ConverterParameter = BaseLib.Utilities.Internal.ObjectUtilities.WeakClone(specificValue.ConverterParameter);
                pointBinding.Culture = specificValue.Culture;
                // The operation flags are always Read alone, whatever the source binding holds.
                pointBinding.BindingOperations = BaseLib.LiveBinding.PointBindingOperations.Read;
                // The binding's get event source becomes the point binding's read event source,
                // passed through TypedClone.
                pointBinding.ReadEventSource = specificValue.GetEventSource.TypedClone();
                pointBinding.StringFormat = specificValue.StringFormat;
                pointBinding.ValueTarget = specificValue.ValueTarget.TypedClone();
                return pointBinding;
            }

            // Target types other than PointBinding are left to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
