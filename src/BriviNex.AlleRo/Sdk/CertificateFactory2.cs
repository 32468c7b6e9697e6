using System;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk
{
    /// <summary>
    /// A thin factory building certificates from encoded bytes.
    /// </summary>
    class CertificateFactory2
    {
        [CanBeNull]
        public static X509Certificate2 Create(ReadOnlyMemory<byte> encodedData, bool useCache)
        {
            // useCache is not read; every call builds a new certificate from the bytes.
            return new X509Certificate2(encodedData.ToArray());
        }
    }
}
