/*
 * Type converter that turns legacy UADataBinding objects into PointBinding objects. CanConvertTo
 * advertises PointBinding as a target. ConvertFrom turns an empty string into a fresh
 * UADataBinding. ConvertTo builds a PointBinding field by field from the UADataBinding, including
 * a UAAttributePoint, the arguments path, group, operations and parameters. Any other conversion
 * is left to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Connectivity;
using BriviNex.EasyOpc.UA.LiveMapping;

namespace BriviNex.EasyOpc.UA.LiveBinding.Internal
{
    /// <summary>
    /// This class is only made available to assist in migrating older code.
    /// </summary>
    [Obsolete("This class is only made available to assist in migrating older code.")]
    class UADataBindingTypeConverter : ExpandableObjectConverter
    {

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull]ITypeDescriptorContext context, Type destinationType)
        {
            // Only PointBinding is added as a target. Everything else keeps the expandable-object
            // behavior of the base class.
            if (destinationType == typeof(PointBinding))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string valueString = value as string;
            // Only the exact empty string creates a new binding. Any non-empty string and any
            // non-string value fall through to the base converter.
            if ((valueString != null) && (valueString == "")) // "New binding" -> make a new one
                return new UADataBinding();
            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            UADataBinding dataBinding = value as UADataBinding;
            // Non-null values of the wrong type throw for every destination type, before the
            // destination is even looked at. A null value passes this check.
            if ((value != null) && (dataBinding == null))
            {
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "The value passed to a type converter is not UADataBinding, but a '{0}'.",
                        value.GetType()),
                    "value");
            }

            if (destinationType == typeof(PointBinding))
            {
                // A null binding converts to a null PointBinding.
                if (value == null)
                    return null;
                // Keeps the binding's Container when it has one. Otherwise the parameterless
                // PointBinding constructor is used.
                PointBinding pointBinding = dataBinding.Container == null ?
                    new PointBinding() :
                    new PointBinding(dataBinding.Container);

                // The descriptors and index range list are passed as Clone() results, not as the
                // binding's own instances.
                pointBinding.Point = new UAAttributePoint(
                    (UAEndpointDescriptor)dataBinding.EndpointDescriptor.Clone(), (UANodeDescriptor)dataBinding.NodeDescriptor.Clone(), dataBinding.AttributeId, (UAIndexRangeList)dataBinding.IndexRangeList.Clone());
                string argumentsPath;
                // Each mapping kind becomes the PointBinding arguments path of the same name, for
                // example StatusCode becomes "StatusCode". A kind not listed here gives an empty
                // path.
                switch (dataBinding.MappingKind)
                {
                    case UADataMappingKind.Result:
                        argumentsPath = "Result";
                        break;
                    case UADataMappingKind.ErrorId:
                        argumentsPath = "ErrorId";
                        break;
                    case UADataMappingKind.Exception:
                        argumentsPath = "Exception";
                        break;
                    case UADataMappingKind.ErrorMessage:
                        argumentsPath = "ErrorMessage";
                        break;
                    case UADataMappingKind.StatusInfo:
                        argumentsPath = "StatusInfo";
                        break;
                    case UADataMappingKind.AttributeData:
                        argumentsPath = "AttributeData";
                        break;
                    case UADataMappingKind.Value:
                        argumentsPath = "Value";
                        break;
                    case UADataMappingKind.ServerTimestamp:
                        argumentsPath = "ServerTimestamp";
                        break;
                    case UADataMappingKind.ServerTimestampLocal:
                        argumentsPath = "ServerTimestampLocal";
                        break;
                    case UADataMappingKind.SourceTimestamp:
                        argumentsPath = "SourceTimestamp";
                        break;
                    case UADataMappingKind.SourceTimestampLocal:
                        argumentsPath = "SourceTimestampLocal";
                        break;
                    case UADataMappingKind.StatusCode:
                        argumentsPath = "StatusCode";
                        break;
                    default:
                        argumentsPath = "";
                        break;
                }
                pointBinding.ArgumentsPath = argumentsPath;
                UABindingGroup uaBindingGroup = dataBinding.BindingGroup;
                // A PointBindingGroup is created only when the legacy binding has a group.
                // Otherwise BindingGroup is left as the new PointBinding has it.
                if (uaBindingGroup != null)
                {
                    pointBinding.BindingGroup = new PointBindingGroup()
                    {
                        AutoRead = uaBindingGroup.AutoRead,
                        AutoSubscribe = uaBindingGroup.AutoSubscribe,
                        AutoWrite = uaBindingGroup.AutoWrite,
                        ReadEventSource = uaBindingGroup.ReadEventSource,
                        WriteEventSource = uaBindingGroup.WriteEventSource,
                    };
                }
                pointBinding.Converter = dataBinding.Converter;
                // ConverterParameter is passed through ObjectUtilities.WeakClone. Converter and
                // Culture are assigned as they are.
                pointBinding.ConverterParameter = ObjectUtilities.WeakClone(dataBinding.ConverterParameter);
                pointBinding.Culture = dataBinding.Culture;
                // Each legacy operation flag is translated separately. For example, Read|Subscribe
                // gives PointBindingOperations.Read|Subscribe. Bits outside these three are not
                // carried over.
                PointBindingOperations operations = 0;
                if ((dataBinding.MappingOperations & UADataMappingOperations.Read) != 0)
                    operations |= PointBindingOperations.Read;
                if ((dataBinding.MappingOperations & UADataMappingOperations.Write) != 0)
                    operations |= PointBindingOperations.Write;
                if ((dataBinding.MappingOperations & UADataMappingOperations.Subscribe) != 0)
                    operations |= PointBindingOperations.Subscribe;
                pointBinding.BindingOperations = operations;
                pointBinding.ReadEventSource = (EventSource)dataBinding.ReadEventSource.Clone();
                // The read parameters are wrapped in a new UAAttributePointReadParameters object
                // built from the binding's ReadParameters.
                pointBinding.ReadParameters = new UAAttributePointReadParameters(dataBinding.ReadParameters);
                pointBinding.StringFormat = dataBinding.StringFormat;
                // The subscribe parameters are built from MonitoringParameters alone.
                pointBinding.SubscribeParameters = new UAAttributePointSubscribeParameters(dataBinding.MonitoringParameters);
                pointBinding.ValueTarget = (ValueTarget)dataBinding.ValueTarget.Clone();
                pointBinding.WriteEventSource = (EventSource)dataBinding.WriteEventSource.Clone();
                // The write parameters carry only the binding's ValueType.
                pointBinding.WriteParameters = new UAAttributePointWriteParameters()
                {
                    ValueType = dataBinding.ValueType,
                };

                return pointBinding;
            }

            // Destination types other than PointBinding go to the base converter, after the value
            // type check above.
            return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
