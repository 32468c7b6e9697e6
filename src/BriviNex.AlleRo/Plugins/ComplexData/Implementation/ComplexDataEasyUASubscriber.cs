/*
 * Wraps another OPC-UA subscriber and turns complex-typed values in received data set messages
 * into generic objects, leaving all other values to the base converting subscriber.
 * CreateConversionContext builds a converter from a data set's metadata through an injected
 * factory. ConvertValueElements then sends extension objects and SDK structure custom data to that
 * converter, together with the shared Parameters. Both complex routes first consult a license
 * check that runs once per subscriber and is cached. If that check failed, each value in the batch
 * gets the same failure result instead of being converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.ComplexData;
using BriviNex.EasyOpc.UA.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Implementation;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData.Implementation
{
    /// <summary>An OPC-UA subscriber client supporting complex data.</summary>
    /// ------------------------------------------------------------------------------------------------
    [Designable(false)]
    class ComplexDataEasyUASubscriber : DataConvertingEasyUASubscriber<UAComplexDataConverter>
    {
        /// <summary>Complex data parameters.</summary>
        /// ------------------------------------------------------------------------------------------------
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAComplexDataParameters Parameters
        {
            get => _parameters;

            set => _parameters = value;
        }
        /// <summary>
        /// Starts as a default parameter set, so conversions work before any caller assigns one;
        /// whatever instance is current is passed to each conversion call.
        /// </summary>
        [NotNull]
        private UAComplexDataParameters _parameters = new UAComplexDataParameters();

        /// <summary>Constructor.</summary>
        // ------------------------------------------------------------------------------------------------
        public ComplexDataEasyUASubscriber
        (
            [NotNull] IEasyUASubscriber innerSubscriber,
            [NotNull] Func<UAHeaderDataTypeSchema, UAComplexDataConverter> createComplexDataConverterFunction
        )
            : base(Check.PassThroughNonNull(innerSubscriber, nameof(innerSubscriber)))
        {
            // The stored factory is called once per data set, in CreateConversionContext.
            _createComplexDataConverterFunction = createComplexDataConverterFunction;
            // The license check is deferred until the first complex value is converted, and its
            // outcome, either null or the exception, is kept for the life of this subscriber, so
            // later batches do not validate again.
            _lazyLicensingException = new Lazy<LicensingException>(TryCheckLicense);
        }

        protected override bool ArrayNeedsElementConversion(Array array, bool convertingBack)
        {
            // The array is checked for null before the shared utility decides whether any element
            // is complex data in the given direction.
            Check.PassThroughNonNull(array, nameof(array));

            return UAInternalUtilities.ArrayContainsComplexData(array, convertingBack);
        }

        protected override ValueResult[] ConvertValueElements
        (
            UAComplexDataConverter complexDataConverter,
            IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList
        )
        {
            // Values go three ways: those holding a UAExtensionObject are wrapped as
            // UAConvertExtensionObjectInfo and converted together, those holding CustomData are
            // cast to StructureCustomData and converted through the SDK route, and anything else
            // is handed to the base implementation.
            return convertValueArgumentsList.IfThenElse(
                convertValueArguments => convertValueArguments.Value is UAExtensionObject,
                list => ConvertExtensionObjectsToGenericObjects(complexDataConverter,
                    list
                        .Select(convertValueArguments => new UAConvertExtensionObjectInfo(
                            (UAExtensionObject)convertValueArguments.Value)).ToList()),
                list => list.IfThenElse(
                    convertValueArguments => convertValueArguments.Value is CustomData,
                    customDataArgumentsList => ConvertSdkCustomDataToGenericObjects(complexDataConverter,
                        customDataArgumentsList
                            .Select(convertValueArguments => new UAConvertSdkCustomDataInfo(
                                (StructureCustomData)convertValueArguments.Value)).ToList()),
                    otherArgumentsList => base.ConvertValueElements(complexDataConverter, otherArgumentsList)));
        }

        protected override UAComplexDataConverter CreateConversionContext(UADataSetData dataSetData)
        {
            // The metadata describes the data set's fields and types, so each data set message
            // gets a converter built for its own schema.
            var metaData = dataSetData.DataSetMetaData;
            return _createComplexDataConverterFunction(metaData);
        }

        protected override Type NewArrayElementType(Array oldArray, bool convertingBack)
        {
            Check.PassThroughNonNull(oldArray, nameof(oldArray));

            // The element type of the converted array is decided by the shared utility, based on
            // the old array and the conversion direction.
            return UAInternalUtilities.NewArrayElementTypeWithComplexData(oldArray, convertingBack);
        }

        [NotNull, ItemNotNull]
        private ValueResult<UAGenericObject>[] ConvertExtensionObjectsToGenericObjects
        (
            [NotNull] UAComplexDataConverter complexDataConverter,
            [NotNull, ItemNotNull] IReadOnlyList<UAConvertExtensionObjectInfo> convertExtensionObjectInfoList
        )
        {
            // Check if license checking failed, and if so, synthesize failure Result
            var licensingException = _lazyLicensingException.Value;
            // A failed license check does not throw; the result array gets one failure per input
            // instead, e.g. three extension objects give three failure results carrying the same
            // exception, so positions still line up with the input list.
            if (licensingException != null)
            {
                return
                    ArrayUtilities.Repeat(
                        ValueResult.Failure<UAGenericObject>(licensingException),
                        convertExtensionObjectInfoList.Count);
            }

            // Parameters is read at call time, so assigning a new set to the property affects the
            // batches that follow.
            return complexDataConverter.ConvertExtensionObjectInfosToGenericObjects(
                convertExtensionObjectInfoList, Parameters);
        }

        [NotNull, ItemNotNull]
        private ValueResult<UAGenericObject>[] ConvertSdkCustomDataToGenericObjects
        (
            [NotNull] UAComplexDataConverter complexDataConverter,
            [NotNull, ItemNotNull] IReadOnlyList<UAConvertSdkCustomDataInfo> convertSdkCustomDataInfoList
        )
        {
            // Check if license checking failed, and if so, synthesize failure Result
            var licensingException = _lazyLicensingException.Value;
            // Same licensing rule as the extension object route, sized to this list.
            if (licensingException != null)
            {
                return
                    ArrayUtilities.Repeat(
                        ValueResult.Failure<UAGenericObject>(licensingException),
                        convertSdkCustomDataInfoList.Count);
            }

            return complexDataConverter.ConvertSdkCustomDataInfosToGenericObjects(
                convertSdkCustomDataInfoList, Parameters);
        }

        /// <summary>Object invariant.</summary>
        // ------------------------------------------------------------------------------------------------
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [CanBeNull]
        private LicensingException TryCheckLicense()
        {
            // Name of the license option that the check validates.
            const string explicitDataItemGroupOption = "UAComplexData";

            var licenseCapabilities = EasyOpcCapabilities.Current;

            // Returns null when the option is granted; otherwise the exception is returned rather
            // than thrown, so callers can turn it into per-value failures.
            var licensingException = licenseCapabilities.TryValidateLicenseOption(
                this.GetStaticType(),
                this,
                explicitDataItemGroupOption,
                $"An OPC-UA Complex Data license is not granted for option \"{explicitDataItemGroupOption}\". Obtain and install proper license to resolve this error.", 
                "{F39F2C7F}");
            return licensingException;
        }

        [NotNull]
        private readonly Func<UAHeaderDataTypeSchema, UAComplexDataConverter> _createComplexDataConverterFunction;

        [NotNull]
        private readonly Lazy<LicensingException> _lazyLicensingException;
    }
}
