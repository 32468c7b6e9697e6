/*
 * Extends the value conversion of the DataConvertingEasyUAClient base with complex data. Values
 * that are UAExtensionObject instances are turned into UAGenericObject values by the
 * UAComplexDataConverter, and UAGenericObject values are turned back into UAExtensionObject ones,
 * each time with the current Parameters; all other values go to the base conversion. Both
 * directions, and requests for the IEasyUAClientComplexData service, first consult a license check
 * that runs once, lazily, and keeps its result. Without a license, conversions return failures
 * carrying the licensing exception, and the service is withheld or the exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.ComplexData;
using BriviNex.EasyOpc.UA.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Utilities.Internal;


namespace BriviNex.EasyOpc.UA.Plugins.ComplexData.Implementation
{
    /// <summary>
    /// An EasyUAClient class that has complex data conversion features.
    /// </summary>
    [Designable(false)]
    internal class ComplexDataEasyUAClient : DataConvertingEasyUAClient
    {
        /// <summary>
        /// The implicitly associated <see cref="EasyUAClientComplexData"/> object.
        /// </summary>
        [NotNull]
        private readonly EasyUAClientComplexData _complexData;

        /// <summary>
        /// Converts the complex data.
        /// </summary>
        [NotNull]
        private readonly UAComplexDataConverter _complexDataConverter;

        /// <summary>
        /// A value kept lazily.
        /// </summary>
        [NotNull]
        private readonly Lazy<LicensingException> _lazyLicensingException;

        /// <summary>
        /// The complex data related parameters.
        /// </summary>
        [NotNull]
        private UAComplexDataParameters _parameters = new UAComplexDataParameters();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">The underlying object.</param>
        /// <param name="complexData">The <see cref="EasyUAClientComplexData"/> object.</param>
        /// <param name="complexDataConverter">Converts the complex data.</param>
        public ComplexDataEasyUAClient([NotNull] IEasyUAClient innerClient, [NotNull] EasyUAClientComplexData complexData,
            [NotNull] UAComplexDataConverter complexDataConverter)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            _complexData = complexData;
            _complexDataConverter = complexDataConverter;
            // The license is checked on first use by a conversion or service request, not here.
            // Lazy's default thread-safety mode runs TryCheckLicense only once, even under
            // concurrent access, and keeps its result, a null result included.
            _lazyLicensingException = new Lazy<LicensingException>(TryCheckLicense);
        }

        /// <summary>
        /// The complex data related parameters.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAComplexDataParameters Parameters
        {
            // Parameters is read at every conversion call, so a new value affects only conversions
            // made afterwards.
            set => _parameters = value;
            get => _parameters;
        }

        protected override bool ArrayNeedsElementConversion(Array array, bool convertingBack)
        {
            return UAInternalUtilities.ArrayContainsComplexData(array.PassThroughNonNull(nameof(array)), convertingBack);
        }

        protected override ValueResult[] ConvertBackValueElements(
            IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList)
        {
            // Only UAGenericObject values are converted back here. Each one is wrapped with its
            // endpoint, node and attribute into a UAConvertGenericObjectInfo, and the whole group
            // goes to the converter as one list. Every other value goes to the base class.
            return convertValueArgumentsList.IfThenElse(
            (convertValueArguments) => !(convertValueArguments.Value is UAGenericObject),
            (list) => base.ConvertBackValueElements(list),
            (list) => ConvertGenericObjects(list
                .Select((convertValueArguments) => new UAConvertGenericObjectInfo(
                    convertValueArguments.EndpointDescriptor, convertValueArguments.NodeDescriptor,
                    convertValueArguments.AttributeId,
                    (UAGenericObject) convertValueArguments.Value!)).ToList()));
        }

        protected override ValueResult[] ConvertValueElements(
            IReadOnlyList<UAConvertValueInfo> convertValueArgumentsList)
        {
            // This is the reading counterpart of ConvertBackValueElements. Items reaching the last
            // branch failed the predicate, so their Value is a UAExtensionObject and the cast
            // matches; they are converted together as one batch.
            return convertValueArgumentsList.IfThenElse(
            (convertValueArguments) => !(convertValueArguments.Value is UAExtensionObject),
            (list) => base.ConvertValueElements(list),
            (list) => ConvertExtensionObjectsToGenericObjects(list
                .Select((convertValueArguments) => new UAConvertExtensionObjectInfo(
                    convertValueArguments.EndpointDescriptor, convertValueArguments.NodeDescriptor,
                    convertValueArguments.AttributeId, (UAExtensionObject) convertValueArguments.Value!)).ToList()));
        }

        /// <summary>
        /// Only IEasyUAClientComplexData is answered here, and only after the license check passes.
        /// If the check fails, isRequired decides whether the caller gets the licensing exception
        /// or null. Requests for any other type go to the base class.
        /// </summary>
        protected override object? GetService(Type serviceType, bool isRequired)
        {
            if (serviceType == typeof (IEasyUAClientComplexData))
            {
                var licensingException = _lazyLicensingException.Value;
                // ReSharper disable once InvertIf
                if (licensingException != null)
                {
                    // Warning: planting the exception to the associated EasyUAClientComplexData instead
                    //          would lead to a situation where removing the plugin did not clear the error
                    if (isRequired)
                        throw licensingException;
                    return null;
                }

                return _complexData;
            }

            return base.GetService(serviceType, isRequired);
        }

        protected override Type NewArrayElementType(Array oldArray, bool convertingBack)
        {
            return UAInternalUtilities.NewArrayElementTypeWithComplexData(oldArray.PassThroughNonNull(nameof(oldArray)), convertingBack);
        }

        [NotNull]
        [ItemNotNull]
        private ValueResult<UAGenericObject>[] ConvertExtensionObjectsToGenericObjects(
            [NotNull] [ItemNotNull] IReadOnlyList<UAConvertExtensionObjectInfo> convertExtensionObjectInfoList)
        {
            // Without a license, every item gets the same failure result, so the output still has
            // one entry per input and the converter is never called.
            var licensingException = _lazyLicensingException.Value;
            if (licensingException != null)
                return ArrayUtilities.Repeat(ValueResult.Failure<UAGenericObject>(licensingException),
                    convertExtensionObjectInfoList.Count);

            return _complexDataConverter.ConvertExtensionObjectInfosToGenericObjects(convertExtensionObjectInfoList,
                Parameters);
        }

        [NotNull]
        [ItemNotNull]
        private ValueResult<UAExtensionObject>[] ConvertGenericObjects(
            [NotNull] [ItemNotNull] IReadOnlyList<UAConvertGenericObjectInfo> convertGenericDataArgumentsList)
        {
            // This is the same license gate as for extension objects, with failures typed as
            // UAExtensionObject to match the converter's output.
            var licensingException = _lazyLicensingException.Value;
            if (licensingException != null)
                return ArrayUtilities.Repeat(ValueResult.Failure<UAExtensionObject>(licensingException),
                    convertGenericDataArgumentsList.Count);

            return _complexDataConverter.ConvertGenericObjectInfosToExtensionObjects(convertGenericDataArgumentsList,
                Parameters);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Callers treat a null return as the license being granted and a non-null one as the
        /// reason to fail. The message names the license option, and the code string is passed to
        /// the validator unchanged.
        /// </summary>
        [CanBeNull]
        private LicensingException TryCheckLicense()
        {
            const string licenseName = "UAComplexData";
            const string code = "{359D9885}";
            var message = string.Format(CultureInfo.CurrentCulture,
                "An OPC-UA Complex Data license is not granted for option \"{0}\". Obtain and install proper license to resolve this error.",
                licenseName);
            return EasyOpcCapabilities.Current.TryValidateLicenseOption(this.GetStaticType(), this, licenseName, message,
                code);
        }
    }
}
