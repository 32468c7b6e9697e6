using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.User
{
    /// <summary>
    /// Represents an X509 certificate user identity token.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
            + "Version=5.84.374.1"
            + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class X509CertificateUserIdentityToken : IUserIdentityToken
    {
        /// <summary>
        /// Initializes a new instance of the <b>X509CertificateUserIdentityToken</b> class.
        /// </summary>
        [ThrowsNothing]
        public X509CertificateUserIdentityToken() :
            this(new X509Certificate2())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>X509CertificateUserIdentityToken</b> class.
        /// </summary>
        /// <param name="x509Certificate">X509 certificate of the user identity.</param>
        /// <exception cref="System.ArgumentNullException">
        ///	<para><paramref name="x509Certificate"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public X509CertificateUserIdentityToken([NotNull] X509Certificate2 x509Certificate)
        {
            // The default constructor passes a newly built X509Certificate2 with no certificate
            // data. As a result, X509Certificate is never null, even though it may hold no real
            // certificate.
            Always.RequiresNotNull(x509Certificate, nameof(x509Certificate));

            // The reference is stored as given and is not duplicated. Disposing the certificate
            // outside this class will therefore affect this token as well.
            X509Certificate = x509Certificate;
        }

        /// <summary>
        /// Gets the X509 certificate of this user token.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public X509Certificate2 X509Certificate { get; }

        #region Implementation of IUserIdentityToken

        /// <summary>
        /// Gets the profile of this user token.
        /// </summary>
        [ThrowsNothing]
        public string TokenProfile => "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0";

        #endregion
    }
}
