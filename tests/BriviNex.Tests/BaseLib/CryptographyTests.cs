using System.Linq;
using System.Security.Cryptography;
using System.Text;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Internal;
using Xunit;

namespace BriviNex.Tests.BaseLib
{
	public class CryptographyTests
	{
		[Fact]
		public void Aes_counter_mode_with_a_generated_key_encrypts_and_decrypts()
		{
			using (var aesCounterMode = new AesCounterMode(new byte[4], new byte[8]))
			{
				Assert.Equal(32, aesCounterMode.Key.Length);
				byte[] plain = Enumerable.Range(0, 20).Select(i => (byte)i).ToArray();

				byte[] cipher;
				using (ICryptoTransform encryptor = aesCounterMode.CreateEncryptor())
					cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
				byte[] decrypted;
				using (ICryptoTransform decryptor = aesCounterMode.CreateDecryptor())
					decrypted = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);

				Assert.NotEqual(plain, cipher);
				Assert.Equal(plain, decrypted);
			}
		}

		[Fact]
		public void Instance_crc_equals_the_static_crc()
		{
			byte[] buffer = Encoding.ASCII.GetBytes("123456789");

			using (var crc32 = new Crc32())
			{
				Assert.Equal(0xCBF43926u, crc32.ComputeCrc(buffer));
				Assert.Equal(Crc32.Compute(buffer), crc32.ComputeCrc(buffer));
			}
		}

		[Fact]
		public void Static_certificate_provider_accepts_a_certificate_without_policy_errors_when_not_accepting_any()
		{
			var provider = new StaticCertificateSecurityProvider(new StaticCertificateSecurityParameters());
			Assert.False(provider.Parameters.RemoteCertificateAcceptancePolicy.AcceptAnyCertificate);

			Assert.True(provider.ValidateRemoteCertificate(new ValidateCertificateInput(new object(), "target",
				new PkiCertificate(), new PkiChain(), TransportPolicyErrors.None)));
			Assert.False(provider.ValidateRemoteCertificate(new ValidateCertificateInput(new object(), "target",
				new PkiCertificate(), new PkiChain(), TransportPolicyErrors.RemoteCertificateChainErrors)));
		}
	}
}
