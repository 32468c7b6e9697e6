/*
 * Exposes two events to COM clients, one for supplying local certificates and one for validating a
 * remote certificate, and two public methods that raise them. A caller builds the event arguments
 * and passes them to OnGetLocalCertificates or OnValidateRemoteCertificate; the method rejects a
 * null argument and then hands the same object, with this handler as sender, to every attached
 * delegate. The event backing fields are marked NonSerialized, so subscribers are not carried
 * along when the object is serialized. The explicit interface members route the COM-facing
 * DisplayString and GetType to the ordinary .NET ToString and GetType.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Security.ComTypes;
using BriviNex.BaseLib.Security.OperationModel;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Internal
{

#region <ICertificateSecurityHandler>

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Infrastructure. An implementation of certificate security handler.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Infrastructure. An implementation of certificate security handler.")]
[System.Runtime.InteropServices.Guid("B4CDCF68-4F46-4F1B-A677-04E5D51868EC")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.Runtime.InteropServices.ComSourceInterfaces(typeof(DCertificateSecurityHandlerEvents))]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(_CertificateSecurityHandler))]
public class CertificateSecurityHandler : _CertificateSecurityHandler, ICertificateSecurityHandler
{
    #region Internal implementation details

    /// <summary>Raises the <see cref="GetLocalCertificates"/> event.</summary>
    public void OnGetLocalCertificates([NotNull] GetCertificatesEventArgs getCertificatesEventArgs)
    {
        // The null check runs before the event is looked at, so a null argument fails even when no
        // handler is attached.
        Always.RequiresNotNull(getCertificatesEventArgs, nameof(getCertificatesEventArgs));

        // The null-conditional call reads the delegate once, so if the last handler is removed on
        // another thread between check and call, nothing throws; with no subscribers the call does
        // nothing.
        GetLocalCertificates?.Invoke(this, getCertificatesEventArgs);
    }

    /// <summary>Raises the <see cref="ValidateRemoteCertificate"/> event.</summary>
    public void OnValidateRemoteCertificate([NotNull] ValidateCertificateEventArgs validateCertificateEventArgs)
    {
        Always.RequiresNotNull(validateCertificateEventArgs, nameof(validateCertificateEventArgs));

        ValidateRemoteCertificate?.Invoke(this, validateCertificateEventArgs);
    }

    /// <summary>Event raised when local certificate(s) are requested.</summary>
    [field: NonSerialized]
    public event GetCertificatesEventHandler? GetLocalCertificates;

    /// <summary>Event raised when remote certificate is to be validated.</summary>
    [field: NonSerialized]
    public event ValidateCertificateEventHandler? ValidateRemoteCertificate;

    /// <summary>
    /// Gives COM clients, which cannot call ToString directly, a readable description of the
    /// handler.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    string _CertificateSecurityHandler.DisplayString => ToString()!;

    /// <summary>
    /// Publishes the runtime type through the COM default interface by forwarding to the object's
    /// GetType.
    /// </summary>
    Type _CertificateSecurityHandler.GetType() => GetType();

    #endregion

}

#endregion

}
