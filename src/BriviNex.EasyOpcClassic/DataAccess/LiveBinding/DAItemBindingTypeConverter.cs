/*
 * Converts a DAItemBinding into a BaseLib PointBinding by building a DAItemPoint from its server
 * and item descriptors and translating its mapping kind, binding group, operation flags, event
 * sources, value target and parameters into point-binding equivalents. CanConvertTo reports
 * PointBinding as a target so callers reach that branch of ConvertTo. ConvertFrom only turns an
 * empty string into a new default DAItemBinding. ConvertTo rejects non-DAItemBinding values,
 * returns null for a null value, and passes every other target type to ExpandableObjectConverter.
 */
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
    [System.Obsolete("This class is only made available to assist in migrating older code.")]
#pragma warning disable 618
    internal class DAItemBindingTypeConverter : System.ComponentModel.ExpandableObjectConverter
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

            // Targets other than PointBinding fall to the base converter.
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
            // Only an exact empty string is handled, giving a new DAItemBinding; anything else
            // goes to the base converter.
            if (valueAsString != null && valueAsString == string.Empty)
            {
                return new DAItemBinding();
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
            // Is the passed object an instance of DAItemBinding, or null?

            DAItemBinding specificValue = value as DAItemBinding;
            // After this check, a non-null value is always a DAItemBinding, which is what lets the
            // PointBinding branch below use specificValue without its own null test once value has
            // been checked for null.
            if (value != null && specificValue == null)
            {
                var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, "The value passed to a type converter is not DAItemPointSubscribeParameters, but a '{0}'.",
                    value.GetType());
                throw new System.ArgumentException(message, "value");
            }

            // Aren't we converting back to a point?

            if (destinationType == typeof (BaseLib.LiveBinding.PointBinding))
            {
                // Is value null?

                if (value == null)
                    return null;

                // Create a point binding corresponding to the extended item binding.
                var pointBinding = (specificValue.Container == null) ?
                   new BaseLib.LiveBinding.PointBinding() :
                    new BaseLib.LiveBinding.PointBinding(specificValue.Container);
                // The point is built from a new ServerDescriptor made from the binding's
                // descriptor and from TypedClone of the item descriptor, rather than from the
                // binding's own descriptor objects.
                pointBinding.Point = new Connectivity.DAItemPoint(new ServerDescriptor(specificValue.ServerDescriptor), specificValue.ItemDescriptor.TypedClone());
                // Each listed MappingKind maps to a path string of the same name, e.g.
                // DAItemMappingKind.TimestampLocal gives "TimestampLocal"; a kind not in this
                // chain gives an empty path.
                pointBinding.ArgumentsPath = (specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.Result ? "Result" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.ErrorCode ? "ErrorCode" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.Exception ? "Exception" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.ErrorMessage ? "ErrorMessage" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.StatusInfo ? "StatusInfo" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.Vtq ? "Vtq" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.Value ? "Value" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.Timestamp ? "Timestamp" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.TimestampLocal ? "TimestampLocal" :
                    specificValue.MappingKind == DataAccess.LiveMapping.DAItemMappingKind.Quality ? "Quality" : "");
                var bindingGroup = specificValue.BindingGroup;
                // With no binding group on the source, the point binding's BindingGroup keeps
                // whatever its constructor set; otherwise all five group settings are carried over
                // one by one.
                if (bindingGroup != null)
                {
                    pointBinding.BindingGroup = new BaseLib.LiveBinding.PointBindingGroup()
                    {
                        AutoRead = bindingGroup.AutoRead,
                        AutoSubscribe = bindingGroup.AutoSubscribe,
                        AutoWrite = bindingGroup.AutoWrite,
                        ReadEventSource = bindingGroup.ReadEventSource,
                        WriteEventSource = bindingGroup.WriteEventSource,
                    };
                }
                pointBinding.Converter = specificValue.Converter;
                // ConverterParameter goes through ObjectUtilities.WeakClone, while Converter and
                // Culture are assigned as they are.
                pointBinding.ConverterParameter = BaseLib.Utilities.Internal.ObjectUtilities.WeakClone(specificValue.ConverterParameter);
                pointBinding.Culture = specificValue.Culture;
                // Starting from no flags, each of Read, Subscribe and Write is added only when set
                // in MappingOperations; e.g. Read|Write gives Read|Write, and any other mapping
                // bits are dropped.
                BaseLib.LiveBinding.PointBindingOperations bindingOperations = 0;
                if ((specificValue.MappingOperations & DataAccess.LiveMapping.DAItemMappingOperations.Read) != 0)
                    bindingOperations |= BaseLib.LiveBinding.PointBindingOperations.Read;
                if ((specificValue.MappingOperations & DataAccess.LiveMapping.DAItemMappingOperations.Subscribe) != 0)
                    bindingOperations |= BaseLib.LiveBinding.PointBindingOperations.Subscribe;
                if ((specificValue.MappingOperations & DataAccess.LiveMapping.DAItemMappingOperations.Write) != 0)
                    bindingOperations |= BaseLib.LiveBinding.PointBindingOperations.Write;
                pointBinding.BindingOperations = bindingOperations;
                pointBinding.ReadEventSource = specificValue.ReadEventSource.TypedClone();
                // Read parameters are wrapped in a new DAItemPointReadParameters built from the
                // binding's ReadParameters.
                pointBinding.ReadParameters = new Connectivity.DAItemPointReadParameters(specificValue.ReadParameters);
                pointBinding.StringFormat = specificValue.StringFormat;
                // Subscribe parameters are built from the binding's GroupParameters.
                pointBinding.SubscribeParameters = new Connectivity.DAItemPointSubscribeParameters(specificValue.GroupParameters);
                pointBinding.ValueTarget = specificValue.ValueTarget.TypedClone();
                pointBinding.WriteEventSource = specificValue.WriteEventSource.TypedClone();
                // Write parameters are always a new default instance, whatever the source binding
                // holds.
                pointBinding.WriteParameters = new Connectivity.DAItemPointWriteParameters();
                return pointBinding;
            }

            // Any target type other than PointBinding is passed to the base converter unchanged.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
