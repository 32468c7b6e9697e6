/*
 * Exposes a certificate management client to COM callers by implementing the
 * _EasyUACertificateManagementClient interface explicitly on top of the operations inherited from
 * the base class. Each interface method first rejects null arguments. It then casts the loosely
 * typed object arguments to endpoint descriptors, node ids, byte arrays or string collections and
 * calls the base method of the same name. Where needed, it reshapes the results into object
 * arrays. An OperationException raised by a base call is replaced by the base exception of its
 * inner exception. Constructors cover the default case, copying, wrapping an existing
 * IEasyUAClient and deserialization, and Clone goes through the copy constructor.
 */
namespace BriviNex.EasyOpc.UA.Gds
{
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Gds.ComTypes;

#endregion

/// <summary>
/// A specialized OPC UA client object for certificate management.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[System.CLSCompliant(true)]
[ComDefaultInterface(typeof(_EasyUACertificateManagementClient))]
[ComVisible(true)]
[Description("A specialized OPC UA client object for certificate management.")]
[Designable]
[DisplayName("AlleRo Certificate Management Client")]
[Guid("77433805-E74B-4DD3-ADD5-864622DE9614")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxBitmap(typeof(EasyUACertificateManagementClient))]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class EasyUACertificateManagementClient : EasyUACertificateManagementClientCore, _EasyUACertificateManagementClient
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUACertificateManagementClient"/> class.
    /// </summary>
    public EasyUACertificateManagementClient()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUACertificateManagementClient"/> class.
    /// </summary>
    public EasyUACertificateManagementClient([NotNull] EasyUACertificateManagementClient certificateManagementClient)
        : base(Always.PassThroughNonNull(certificateManagementClient, nameof(certificateManagementClient)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUACertificateManagementClient"/> class.
    /// </summary>
    public EasyUACertificateManagementClient([NotNull] IEasyUAClient originalClient)
        : base(Always.PassThroughNonNull(originalClient, nameof(originalClient)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUACertificateManagementClient"/> class.
    /// This constructor is used by remoting and deserialization and should not normally be called by user code.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Streaming context.</param>
    private EasyUACertificateManagementClient([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    /// <summary>
    /// Part of ICloneable interface. Returns a copy of this instance.
    /// </summary>
    /// <returns>
    /// The copy.
    /// </returns>
    /// <remarks>
    /// The copy is a deep copy in most cases. When the copy is indeed a deep copy,
    /// this method returns the same underlying type as <see cref="DeepClone"/>.
    /// </remarks>
    public override object Clone()
    {
        // DeepClone builds the result with the copy constructor, so how deep the copy goes depends
        // on what the base copy constructor copies.
        return DeepClone();
    }

    // Hidden from the debugger's variable view; COM callers get the same text as ToString.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyUACertificateManagementClient.DisplayString => this.ToString();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyUACertificateManagementClient.CustomReference
    {
        [ThrowsNothing]
        get => CustomReference;
        // A null coming from COM is stored as an empty string, so after setting null the property
        // reads back "" instead of null.
        [ThrowsNothing]
        set => CustomReference = value is null ? "" : value;
    }

    // Casting to _EasyUASpecializedClient routes the call to this object's implementation of that
    // interface, so both COM interfaces return the same service for the same name.
    object _EasyUACertificateManagementClient.GetServiceByName(string serviceTypeName)
    {
        return ((_EasyUASpecializedClient) this).GetServiceByName(serviceTypeName);
    }

    _EasyUAClient _EasyUACertificateManagementClient.AsClient()
    {
        // Delegates through the same cast as GetServiceByName, so both COM interfaces hand back
        // the same general client view.
        return ((_EasyUASpecializedClient) this).AsClient();
    }

    UACertificateGroupElementCollection _EasyUACertificateManagementClient.BrowseCertificateGroups(object gdsEndpointDescriptor)
    {
        // Only null is rejected here. Passing another type makes the cast below throw
        // InvalidCastException, which is not an OperationException and so escapes the catch
        // unchanged.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

        try
        {
            return BrowseCertificateGroups((UAEndpointDescriptor) gdsEndpointDescriptor);
        }
        catch (OperationException error)
        {
            // GetBaseException walks the inner exception chain to its innermost exception, and
            // that exception is thrown in place of the wrapper so COM sees its error code.
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }
    }

    // The certificate comes in by reference but is never written back. Only the status and
    // validity time are returned to the caller.
    void _EasyUACertificateManagementClient.CheckRevocationStatus(object gdsEndpointDescriptor, ref object certificate, out object certificateStatus, out DateTime validityTime)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(certificate, nameof(certificate));

        try
        {
            // The certificate object must already be a byte array for this cast to succeed. The
            // UAStatusCode result is boxed into the object out parameter on the next line.
            CheckRevocationStatus((UAEndpointDescriptor) gdsEndpointDescriptor, (System.Byte[]) certificate, out UAStatusCode outCertificateStatus, out validityTime);
            certificateStatus = outCertificateStatus;
        }
        catch (OperationException error)
        {
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }
    }

    void _EasyUACertificateManagementClient.FinishRequest(object gdsEndpointDescriptor, object applicationId, object requestId, out object certificate, out object privateKey, out object issuerCertificateArray)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(requestId, nameof(requestId));

        // Declared outside the try block because the conversions after the catch need these
        // results once the base call has succeeded.
        System.Byte[] outCertificate;
        System.Byte[] outPrivateKey;
        System.Byte[][] outIssuerCertificateArray;

        try
        {
            FinishRequest((UAEndpointDescriptor) gdsEndpointDescriptor, (UANodeId) applicationId, (UANodeId) requestId, out outCertificate, out outPrivateKey, out outIssuerCertificateArray);
        }
        catch (OperationException error)
        {
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }

        // Each byte is boxed into an object array for COM, so the bytes {0x30, 0x82} become
        // object[] {(byte)0x30, (byte)0x82}.
        certificate = outCertificate.Cast<object>().ToArray();
        // A null private key passes through as null rather than as an empty array.
        privateKey = (outPrivateKey != null ? outPrivateKey.Cast<object>().ToArray() : null);
        // Every issuer certificate becomes its own object array of boxed bytes, and the outer
        // array holds those arrays as objects, giving a jagged object array.
        issuerCertificateArray = outIssuerCertificateArray.Select(bytes => bytes.Cast<object>().ToArray()).Cast<object>().ToArray();
    }

    UACertificateGroupElement _EasyUACertificateManagementClient.GetCertificateGroupElement(object gdsEndpointDescriptor, object certificateGroupId)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));

        try
        {
            return GetCertificateGroupElement((UAEndpointDescriptor) gdsEndpointDescriptor, (UANodeId) certificateGroupId);
        }
        catch (OperationException error)
        {
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }
    }

    // The base result is already an object array, so it is returned without conversion.
    object[] _EasyUACertificateManagementClient.GetCertificateGroupIds(object gdsEndpointDescriptor, object applicationId)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));

        try
        {
            return GetCertificateGroupIds((UAEndpointDescriptor) gdsEndpointDescriptor, (UANodeId) applicationId);
        }
        catch (OperationException error)
        {
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }
    }

    bool _EasyUACertificateManagementClient.GetCertificateStatus(object gdsEndpointDescriptor, object applicationId, object certificateGroupId, object certificateTypeId)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));

        try
        {
            // Returns the base method's boolean result unchanged.
            return GetCertificateStatus((UAEndpointDescriptor) gdsEndpointDescriptor, (UANodeId) applicationId, (UANodeId) certificateGroupId, (UANodeId) certificateTypeId);
        }
        catch (OperationException error)
        {
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }
    }

    UANodeId _EasyUACertificateManagementClient.GetTrustList(object gdsEndpointDescriptor, object applicationId, object certificateGroupId)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));

        try
        {
            return GetTrustList((UAEndpointDescriptor) gdsEndpointDescriptor, (UANodeId) applicationId, (UANodeId) certificateGroupId);
        }
        catch (OperationException error)
        {
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }
    }

    // The certificate is taken by reference but is only read. It must be a byte array for the cast
    // below to succeed.
    void _EasyUACertificateManagementClient.RevokeCertificate(object gdsEndpointDescriptor, object applicationId, ref object certificate)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(certificate, nameof(certificate));

        try
        {
            RevokeCertificate((UAEndpointDescriptor) gdsEndpointDescriptor, (UANodeId) applicationId, (System.Byte[]) certificate);
        }
        catch (OperationException error)
        {
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }
    }

    UANodeId _EasyUACertificateManagementClient.StartNewKeyPairRequest(object gdsEndpointDescriptor, object applicationId, object certificateGroupId, object certificateTypeId, string subjectName, object domainNames, string privateKeyFormat, string privateKeyPassword)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
        // The subject name, private key format and private key password are not checked, because a
        // null for any of them is turned into an empty string below.
        Always.RequiresNotNull(domainNames, nameof(domainNames));

        try
        {
            return StartNewKeyPairRequest(
                (UAEndpointDescriptor) gdsEndpointDescriptor,
                (UANodeId) applicationId,
                (UANodeId) certificateGroupId,
                (UANodeId) certificateTypeId,
                /* handling default parameter values from ComTypes */ subjectName ?? "",
                (StringCollection) domainNames,
                /* handling default parameter values from ComTypes */ privateKeyFormat ?? "",
                /* handling default parameter values from ComTypes */ privateKeyPassword ?? ""
            );
        }
        catch (OperationException error)
        {
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }
    }

    UANodeId _EasyUACertificateManagementClient.StartSigningRequest(object gdsEndpointDescriptor, object applicationId, object certificateGroupId, object certificateTypeId, object certificateRequest)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
        Always.RequiresNotNull(certificateRequest, nameof(certificateRequest));

        try
        {
            // The request arrives as an object array and each element goes through Convert.ToByte.
            // An int 48 becomes byte 48, while a value such as 256 throws OverflowException, which
            // is not caught and so propagates unchanged.
            return StartSigningRequest((UAEndpointDescriptor) gdsEndpointDescriptor, (UANodeId) applicationId, (UANodeId) certificateGroupId, (UANodeId) certificateTypeId, ((object[]) certificateRequest).Select(Convert.ToByte).ToArray());
        }
        catch (OperationException error)
        {
            throw error.InnerException.GetBaseException(); // Preserve HRESULTs
        }
    }

    [NotNull]
    private EasyUACertificateManagementClient DeepClone()
    {
        // Relies on the copy constructor, which rejects null and passes this instance to the base
        // copy constructor.
        return new EasyUACertificateManagementClient(this);
    }

    Type _EasyUACertificateManagementClient.GetType()
    {
        // object.GetType reports the runtime type, so COM callers receive the
        // EasyUACertificateManagementClient type itself.
        return base.GetType();
    }
}
}
