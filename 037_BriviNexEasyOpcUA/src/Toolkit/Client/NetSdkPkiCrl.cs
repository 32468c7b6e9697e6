/*
 * Adapts an OPC UA SDK X509CRL to the toolkit's IPkiCrl contract by forwarding the issuer, the
 * update times and the raw encoded bytes to the wrapped list.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    using JetBrains.Annotations;
    using Opc.Ua;
    using Opc.Ua.Security.Certificates;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Portable;
    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;

    #endregion

    internal class NetSdkPkiCrl : IPkiCrl, IDisposable
    {
        [NotNull]
        private readonly X509CRL _sdkX509Crl;

        /// <summary>
        /// Only the reference is kept, so every property reads the SDK object at the moment it is
        /// accessed.
        /// </summary>
        public NetSdkPkiCrl([NotNull] X509CRL sdkX509Crl)
        {
            _sdkX509Crl = sdkX509Crl;
        }

        #region IPkiCrl Members

        public string Issuer => _sdkX509Crl.Issuer;

        /// <summary>
        /// In X.509 terms this is when the issuer is expected to publish the next list, while
        /// ThisUpdate is when this one was issued.
        /// </summary>
        public DateTime NextUpdate => _sdkX509Crl.NextUpdate;

        public byte[] RawData => _sdkX509Crl.RawData;

        public DateTime ThisUpdate => _sdkX509Crl.ThisUpdate;

        /// <summary>
        /// Disposing the wrapper leaves the wrapped SDK list untouched.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
