/*
 * Converts OPC UA ExtensionObject values into typed results and network addresses, reporting a
 * missing or mismatched body as a failure or a null address instead of throwing.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Networking;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    [CLSCompliant(false)]
    [ComVisible(false)]
    public static class ExtensionObjectUtilities
    {
        [NotNull]
        public static ValueResult<TBody> GetBodyNotNull<TBody>([CanBeNull] this ExtensionObject extensionObject, [NotNull] string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            // A null extension object is reported as a failed result naming the given field,
            // rather than thrown as an exception.
            if (extensionObject == null)
            {
                return ValueResult.Failure<TBody>(new CustomException($"The extension object in '{name}' is null.").SetErrorId(@"BriviNex.{3F3B1670}"));
            }

            TBody value;
            // The type test also fails for a null body, so a null Body is reported as a type
            // mismatch with an empty actual type.
            if (extensionObject.Body is TBody body)
            {
                value = body;
            }
            else
            {
                return ValueResult.Failure<TBody>(new CustomException($"The extension object body in '{name}' is not of expected type, \"{typeof(TBody)}\". The actual data type is \"{extensionObject.Body?.GetType()}\".").SetErrorId(@"BriviNex.{7A236D82}"));
            }

            return ValueResult.Success(value);
        }

        [NotNull]
        public static NetworkAddress ToNetworkAddressNotNull([CanBeNull] ExtensionObject extensionObject)
        {
            // Only a NetworkAddressUrlDataType body is converted. A null object, a null body or
            // any other body type yields ResourceAddress.Null.
            if (extensionObject?.Body is NetworkAddressUrlDataType networkAddressUrlDataType)
            {
                return ResourceAddressExtension.AssignFrom(new ResourceAddress(), networkAddressUrlDataType);
            }

            return ResourceAddress.Null;
        }

        /// <summary>
        /// A single shared empty instance, created once when the class is initialized.
        /// </summary>
        [NotNull]
        public static readonly ExtensionObject Null = new ExtensionObject();
    }
}
