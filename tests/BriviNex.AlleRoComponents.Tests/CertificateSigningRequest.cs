using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// A PKCS#10 certificate signing request, written in DER here: CertificateRequest, with which the product makes its
	/// requests, does not run under Mono.
	/// </summary>
	internal static class CertificateSigningRequest
	{
		private static readonly byte[] RsaEncryption = { 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01 };
		private static readonly byte[] Sha256WithRsaEncryption = { 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x0B };
		private static readonly byte[] Null = { 0x05, 0x00 };

		public static byte[] Create(RSA key, string subjectName)
		{
			RSAParameters parameters = key.ExportParameters(false);
			byte[] publicKey = Element(0x30, Integer(parameters.Modulus), Integer(parameters.Exponent));
			byte[] info = Element(0x30, new byte[] { 0x02, 0x01, 0x00 }, new X500DistinguishedName(subjectName).RawData,
				Element(0x30, Element(0x30, RsaEncryption, Null), Element(0x03, new byte[] { 0 }, publicKey)), new byte[] { 0xA0, 0x00 });
			byte[] signature = key.SignData(info, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			return Element(0x30, info, Element(0x30, Sha256WithRsaEncryption, Null), Element(0x03, new byte[] { 0 }, signature));
		}

		private static byte[] Integer(byte[] value) => Element(0x02, (value[0] & 0x80) != 0 ? new byte[] { 0 } : new byte[0], value);

		private static byte[] Element(byte tag, params byte[][] parts)
		{
			byte[] content = parts.SelectMany(part => part).ToArray();
			byte[] length = content.Length < 0x80 ? new[] { (byte)content.Length }
				: content.Length < 0x100 ? new byte[] { 0x81, (byte)content.Length } : new byte[] { 0x82, (byte)(content.Length >> 8), (byte)content.Length };
			return new[] { tag }.Concat(length).Concat(content).ToArray();
		}
	}
}
