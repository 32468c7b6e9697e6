/*
 * Acts as a COM-visible event source for certificate security: each On method checks its arguments
 * object for null and raises the matching event with this handler as sender, handing the same
 * arguments object to every subscriber. When no one has subscribed, the null-conditional Invoke
 * does nothing and the arguments are left as they were.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// Infrastructure. An implementation of certificate security handler.
/// </summary>
[ComVisible(true)]
[Guid("B4CDCF68-4F46-4F1B-A677-04E5D51868EC")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(BriviNex.BaseLib.Security.ComTypes._CertificateSecurityHandler))]
[ComSourceInterfaces(typeof(BriviNex.BaseLib.Security.ComTypes.DCertificateSecurityHandlerEvents))]
[Description("Infrastructure. An implementation of certificate security handler.")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
public class CertificateSecurityHandler :
    BriviNex.BaseLib.Security.ComTypes._CertificateSecurityHandler,
    ICertificateSecurityHandler
{
    public void OnGetLocalCertificates([NotNull] GetCertificatesEventArgs getCertificatesEventArgs)
    {
        Diagnostics.Always.RequiresNotNull(getCertificatesEventArgs, nameof(getCertificatesEventArgs));

        GetLocalCertificates?.Invoke(this, getCertificatesEventArgs);
    }

    /// <summary>
    /// The NonSerialized field attribute keeps the subscriber list out of serialized data.
    /// </summary>
    [field: NonSerialized]
    public event GetCertificatesEventHandler? GetLocalCertificates;

    public void OnValidateRemoteCertificate([NotNull] ValidateCertificateEventArgs validateCertificateEventArgs)
    {
        Diagnostics.Always.RequiresNotNull(validateCertificateEventArgs, nameof(validateCertificateEventArgs));

        ValidateRemoteCertificate?.Invoke(this, validateCertificateEventArgs);
    }

    [field: NonSerialized]
    public event ValidateCertificateEventHandler? ValidateRemoteCertificate;

    /// <summary>
    /// The explicit COM members expose the text from ToString and the runtime type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._CertificateSecurityHandler.DisplayString => ToString();

    Type ComTypes._CertificateSecurityHandler.GetType() => GetType();
}
