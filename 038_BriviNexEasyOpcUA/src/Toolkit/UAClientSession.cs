/*
 * Maps OPC UA SDK built-in type codes to the .NET and toolkit types that represent them, and
 * converts node identifiers before they are handed to the SDK. The session class derives from
 * UAClientSessionBase and passes its endpoint descriptor straight to that base. It owns one
 * browse-path association store, created with the instance and held for its whole life. The
 * contract invariant method requires that this store is never null.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using System.ServiceModel;
using System.Xml;

using JetBrains.Annotations;

using Opc.Ua;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Navigation;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class UAClientSession : UAClientSessionBase
    {
        private const int ConversionWaitTimeout = 2000;

        //
        // Static methods
        //

        [CanBeNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        // ReSharper disable once UnusedMember.Local
        private static Type ConvertSdkBuiltInType(BuiltInType sdkBuiltInType)
        {
            // Several SDK codes share one target type. NodeId and ExpandedNodeId both give
            // UANodeId, and LocalizedText gives plain string like String does. Structured and
            // abstract codes such as Variant, DataValue, Number or Integer give object.
            // Enumeration gives Enum. Null gives a null Type, so callers must handle a null
            // result. Any code not listed raises ArgumentException, for example a numeric cast of
            // a value the enum does not define. Example: BuiltInType.ExpandedNodeId returns
            // typeof(UANodeId).
            switch (sdkBuiltInType)
            {
                case BuiltInType.Null:
                    return null;
                case BuiltInType.Boolean:
                    return typeof(bool);
                case BuiltInType.SByte:
                    return typeof(sbyte);
                case BuiltInType.Byte:
                    return typeof(byte);
                case BuiltInType.Int16:
                    return typeof(short);
                case BuiltInType.UInt16:
                    return typeof(ushort);
                case BuiltInType.Int32:
                    return typeof(int);
                case BuiltInType.UInt32:
                    return typeof(uint);
                case BuiltInType.Int64:
                    return typeof(long);
                case BuiltInType.UInt64:
                    return typeof(ulong);
                case BuiltInType.Float:
                    return typeof(float);
                case BuiltInType.Double:
                    return typeof(double);
                case BuiltInType.String:
                    return typeof(string);
                case BuiltInType.DateTime:
                    return typeof(DateTime);
                case BuiltInType.Guid:
                    return typeof(Guid);
                case BuiltInType.ByteString:
                    return typeof(byte[]);
                case BuiltInType.XmlElement:
                    return typeof(XmlElement);
                case BuiltInType.NodeId:
                    return typeof(UANodeId);
                case BuiltInType.ExpandedNodeId:
                    return typeof(UANodeId);
                case BuiltInType.StatusCode:
                    return typeof(UAStatusCode);
                case BuiltInType.QualifiedName:
                    return typeof(UAQualifiedName);
                case BuiltInType.LocalizedText:
                    return typeof(string);
                case BuiltInType.ExtensionObject:
                    return typeof(object);
                case BuiltInType.DataValue:
                    return typeof(object);
                case BuiltInType.Variant:
                    return typeof(object);
                case BuiltInType.DiagnosticInfo:
                    return typeof(object);
                case BuiltInType.Number:
                    return typeof(object);
                case BuiltInType.Integer:
                    return typeof(object);
                case BuiltInType.UInteger:
                    return typeof(object);
                case BuiltInType.Enumeration:
                    return typeof(Enum);
                default:
                    throw new ArgumentException(Resource1.UAClientSession_ConvertSdkBuiltInType_InvalidBuiltInType, nameof(sdkBuiltInType));
            }
        }

        //
        // Fields
        //
        [NotNull]
        // ReSharper disable once InconsistentNaming
        private readonly UABrowsePathAssociations _browsePathAssociations = new UABrowsePathAssociations();

        //
        // Constructors
        //

        /// <remarks>
        /// Session is NOT created here.
        /// </remarks>
        public UAClientSession(
            [NotNull] UAEndpointDescriptor endpointDescriptor) :
            base(endpointDescriptor)
        {
            // In C# the base constructor runs before this body, so the base has already received
            // the descriptor by the time this null requirement is checked.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        }

        //
        // Static helper methods
        //

        [CanBeNull, JetBrains.Annotations.Pure, System.Diagnostics.Contracts.Pure]
        private static object SdkIdentifierFromIdentifier([CanBeNull] object identifier)
        {
            // Only a boxed long is changed, and it becomes a uint for use as a numeric SDK
            // identifier. For example, 42L becomes 42u. A long below zero or above uint.MaxValue
            // makes Convert.ToUInt32 throw OverflowException. A boxed int or uint is not a long,
            // so it is returned unchanged.
            if (identifier is long)
            {
                return Convert.ToUInt32(identifier, CultureInfo.InvariantCulture);
            }
            // Strings, Guids, byte arrays, null and every other value pass through as they are. A
            // null identifier returns null because the is-check fails for null.
            return identifier;
        }

        private static void SetExceptionsStackTrace([NotNull] IEnumerable<Exception> exceptionEnumerable)
        {
            #region Contract
            // The sequence itself must be non-null. Its items are not examined here, so null items
            // or an empty sequence are not checked.
            ContractUtils.RequiresNotNull(exceptionEnumerable, nameof(exceptionEnumerable));
            #endregion // Contract
        }

        /// <summary>
        /// The Code Contracts tooling treats this method as the class invariant and checks it after
        /// public members run. UsedImplicitly keeps the tooling from flagging it as unused.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_browsePathAssociations != null);
        }
    }
}
