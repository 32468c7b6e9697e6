/*
 * Converts legacy UADataBinding objects into PointBinding objects and builds an empty
 * UADataBinding from an empty string. CanConvertTo advertises PointBinding as a target, and
 * ConvertTo then copies the binding field by field. Anything the converter does not handle itself
 * is passed to ExpandableObjectConverter. The class keeps no state, so calls can come in any
 * order.
 */
namespace BriviNex.EasyOpc.UA.LiveBinding
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Security;

    using JetBrains.Annotations;

    using BaseLib;
    using BaseLib.Diagnostics;
    using BaseLib.Diagnostics.Contracts;
    using BaseLib.Extensions;
    using BaseLib.LiveBinding;
    using BaseLib.Utilities;

    using BriviNex.EasyOpc.UA.Connectivity;    

    /// <summary>
    /// Serves to convert an instance of <see cref="UADataBinding"/> between other types.
    /// </summary>
    [Obsolete("This class is only made available to assist in migrating older code.")]
    internal class UADataBindingTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type
        /// of this converter, using the specified context.
        /// </summary>
        /// <param name="context">A formatter context.</param>
        /// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        #region Contracts
        [ContractVerification(false)]
        #endregion
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context,
            Type destinationType)
        {
            // PointBinding is reported as convertible whatever the context is; every other target
            // type is decided by the base converter.
            if (destinationType == typeof(PointBinding))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the specified value to the type of this converter.
        /// </summary>
        /// <param name="context">A formatter context.</param>
        /// <param name="culture">A <see cref="CultureInfo"/> object.</param>
        /// <param name="value">The <see cref="Object"/> to convert.</param>
        /// <returns>
        /// An <see cref="Object"/> that represents the converted value.
        /// </returns>
        /// <exception cref="NotSupportedException"/>
        #region Contracts
        [ContractVerification(false)]
        #endregion
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo culture, object value)
        {
            string stringValue = value as string;
            // Only a non-null empty string is handled here. Null, non-empty strings and non-string
            // values go to the base converter, which throws NotSupportedException for sources it
            // cannot convert.
            if ((stringValue != null) && (stringValue == ""))
            {
                // An empty string yields a fresh binding with default settings.
                return new UADataBinding();
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">A formatter context.</param>
        /// <param name="culture">A <see cref="CultureInfo"/> object.</param>
        /// <param name="value">The <see cref="Object"/> to convert.</param>
        /// <param name="destinationType">
        /// The <see cref="Type"/> to convert the <paramref name="value"/> parameter to.
        /// </param>
        /// <returns>
        /// An <see cref="Object"/> that represents the converted value.
        /// </returns>
        /// <exception cref="NotSupportedException"/>
        /// <exception cref="ArgumentException">
        /// The value passed to a type converter is not UADataPointSubscribeParameters.
        /// </exception>
        #region Contracts
        [ContractVerification(false)]
        #endregion
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            UADataBinding dataBinding = value as UADataBinding;
            // A null value is allowed through, but any non-null value of another type is rejected
            // before the target type is checked, even for targets the base converter could handle.
            if (value != null && dataBinding == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The value passed" +
                    " to a type converter is not UADataPointSubscribeParameters, but a '{0}'.", value.GetType()), nameof(value));
            }

            // To .NET object
            if (destinationType == typeof(PointBinding))
            {
                // A null source converts to a null PointBinding rather than an empty one.
                if (value == null)
                {
                    return null;
                }

                // The container is passed on only when there is one; otherwise the parameterless
                // constructor is used.
                PointBinding dotNetBinding = (dataBinding.Container == null)
                    ? new PointBinding()
                    : new PointBinding(dataBinding.Container);
                // The point is built from Clone() results of the endpoint, node and index range
                // list, plus the attribute id, rather than from the binding's own objects.
                dotNetBinding.Point = new UAAttributePoint(dataBinding.EndpointDescriptor.Clone(),
                    dataBinding.NodeDescriptor.Clone(), dataBinding.AttributeId, dataBinding.IndexRangeList.Clone());

                string argumentsPath;
                // Each mapping kind becomes an ArgumentsPath string spelled the same as the kind;
                // for example, ServerTimestampLocal gives "ServerTimestampLocal". None gives an
                // empty path.
                switch (dataBinding.MappingKind)
                {
                    case LiveMapping.UADataMappingKind.None:
                        argumentsPath = "";
                        break;

                    case LiveMapping.UADataMappingKind.Result:
                        argumentsPath = "Result";
                        break;

                    case LiveMapping.UADataMappingKind.ErrorCode:
                        argumentsPath = "ErrorCode";
                        break;

                    case LiveMapping.UADataMappingKind.Exception:
                        argumentsPath = "Exception";
                        break;

                    case LiveMapping.UADataMappingKind.ErrorMessage:
                        argumentsPath = "ErrorMessage";
                        break;

                    case LiveMapping.UADataMappingKind.StatusInfo:
                        argumentsPath = "StatusInfo";
                        break;

                    case LiveMapping.UADataMappingKind.AttributeData:
                        argumentsPath = "AttributeData";
                        break;

                    case LiveMapping.UADataMappingKind.Value:
                        argumentsPath = "Value";
                        break;

                    case LiveMapping.UADataMappingKind.ServerTimestamp:
                        argumentsPath = "ServerTimestamp";
                        break;

                    case LiveMapping.UADataMappingKind.ServerTimestampLocal:
                        argumentsPath = "ServerTimestampLocal";
                        break;

                    case LiveMapping.UADataMappingKind.SourceTimestamp:
                        argumentsPath = "SourceTimestamp";
                        break;

                    case LiveMapping.UADataMappingKind.SourceTimestampLocal:
                        argumentsPath = "SourceTimestampLocal";
                        break;

                    case LiveMapping.UADataMappingKind.StatusCode:
                        argumentsPath = "StatusCode";
                        break;

                    default:
                        // Debug.Fail only acts in DEBUG builds; in release builds an unknown kind
                        // falls back silently to an empty path, the same as None.
                        Debug.Fail("Unhandled case.");
                        argumentsPath = "";
                        break;
                }
                dotNetBinding.ArgumentsPath = argumentsPath;

                UABindingGroup dataBindingGroup = dataBinding.BindingGroup;
                // A binding group is created only when the source has one; otherwise the
                // PointBinding keeps whatever group its constructor set.
                if (dataBindingGroup != null)
                {
                    dotNetBinding.BindingGroup = new PointBindingGroup()
                    {
                        AutoRead = dataBindingGroup.AutoRead,
                        AutoSubscribe = dataBindingGroup.AutoSubscribe,
                        AutoWrite = dataBindingGroup.AutoWrite,
                        ReadEventSource = dataBindingGroup.ReadEventSource,
                        WriteEventSource = dataBindingGroup.WriteEventSource
                    };
                }
                // Converter and Culture are assigned directly, so both bindings refer to the same
                // objects.
                dotNetBinding.Converter = dataBinding.Converter;
                dotNetBinding.ConverterParameter = dataBinding.ConverterParameter.WeakClone();
                dotNetBinding.Culture = dataBinding.Culture;

                // The flags are rebuilt one at a time from zero, so any other bits in
                // MappingOperations are dropped. For example, Read|Subscribe gives
                // PointBindingOperations.Read|Subscribe with Write clear, and no matching flags
                // gives zero operations.
                PointBindingOperations bindingOperations = 0;
                if ((dataBinding.MappingOperations & LiveMapping.UADataMappingOperations.Read) != 0)
                    bindingOperations |= PointBindingOperations.Read;
                if ((dataBinding.MappingOperations & LiveMapping.UADataMappingOperations.Write) != 0)
                    bindingOperations |= PointBindingOperations.Write;
                if ((dataBinding.MappingOperations & LiveMapping.UADataMappingOperations.Subscribe) != 0)
                    bindingOperations |= PointBindingOperations.Subscribe;
                dotNetBinding.BindingOperations = bindingOperations;

                // The event sources and the value target are passed through Clone(). The read and
                // subscribe parameters are wrapped in new PointBinding parameter objects built
                // from the binding's ReadParameters and MonitoringParameters.
                dotNetBinding.ReadEventSource = dataBinding.ReadEventSource.Clone();
                dotNetBinding.ReadParameters = new UAAttributePointReadParameters(dataBinding.ReadParameters);
                dotNetBinding.StringFormat = dataBinding.StringFormat;
                dotNetBinding.SubscribeParameters = new UAAttributePointSubscribeParameters(dataBinding.MonitoringParameters);
                dotNetBinding.ValueTarget = dataBinding.ValueTarget.Clone();
                dotNetBinding.WriteEventSource = dataBinding.WriteEventSource.Clone();
                // Only ValueType is carried into the write parameters; every other write setting
                // keeps its constructor default.
                dotNetBinding.WriteParameters = new UAAttributePointWriteParameters()
                {
                    ValueType = dataBinding.ValueType
                };
                return dotNetBinding;
            }

            // Any other destination type, including a null value bound for one, is left to
            // ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
