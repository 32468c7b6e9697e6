using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates;

/// <summary>
/// The entries of the Subject Alternative Name extension (OID 2.5.29.17) of an X.509 certificate, decoded from its
/// DER encoding (a GeneralNames sequence).
/// </summary>
[ComVisible(false)]
internal sealed class X509SubjectAltNameExtension
{
	/// <summary>
	/// The OID of the Subject Alternative Name extension.
	/// </summary>
	public const string SubjectAltNameOid = "2.5.29.17";

	// Context-specific, primitive tags of the GeneralName choices used here.
	private const byte DnsNameTag = 0x82;
	private const byte UniformResourceIdentifierTag = 0x86;
	private const byte IPAddressTag = 0x87;

	private const byte SequenceTag = 0x30;

	/// <summary>
	/// Initializes a new instance of the <see cref="X509SubjectAltNameExtension"/> class from the raw data of the extension.
	/// </summary>
	/// <param name="rawData">The DER encoding of the extension value.</param>
	/// <exception cref="CryptographicException">The data is not a valid GeneralNames encoding.</exception>
	public X509SubjectAltNameExtension([NotNull] byte[] rawData)
	{
		Always.RequiresNotNull(rawData, nameof(rawData));

		int position = 0;
		if (ReadTag(rawData, ref position) != SequenceTag)
			throw new CryptographicException("The Subject Alternative Name extension does not hold a sequence.");
		int length = ReadLength(rawData, ref position);
		int end = position + length;
		while (position < end)
		{
			byte tag = ReadTag(rawData, ref position);
			int contentLength = ReadLength(rawData, ref position);
			if (position + contentLength > end)
				throw new CryptographicException("An entry of the Subject Alternative Name extension exceeds its data.");
			switch (tag)
			{
				case DnsNameTag:
					_dnsNameList.Add(Encoding.ASCII.GetString(rawData, position, contentLength));
					break;
				case UniformResourceIdentifierTag:
					_uniformResourceIdentifierList.Add(Encoding.ASCII.GetString(rawData, position, contentLength));
					break;
				case IPAddressTag:
					// 4 bytes for IPv4 and 16 bytes for IPv6; other sizes are not addresses and are skipped.
					if (contentLength == 4 || contentLength == 16)
					{
						var addressBytes = new byte[contentLength];
						Array.Copy(rawData, position, addressBytes, 0, contentLength);
						_ipAddressList.Add(new IPAddress(addressBytes).ToString());
					}
					break;
			}
			position += contentLength;
		}
	}

	/// <summary>
	/// Gets the Domain Name Server (DNS) entries.
	/// </summary>
	[NotNull, ItemNotNull]
	public IList<string> DnsNameList => _dnsNameList;

	/// <summary>
	/// Gets the IP address entries, in their textual forms.
	/// </summary>
	[NotNull, ItemNotNull]
	public IList<string> IPAddressList => _ipAddressList;

	/// <summary>
	/// Gets the Uniform Resource Identifier (URI) entries.
	/// </summary>
	[NotNull, ItemNotNull]
	public IList<string> UniformResourceIdentifierList => _uniformResourceIdentifierList;

	/// <summary>
	/// Finds the Subject Alternative Name extension in a collection of certificate extensions.
	/// </summary>
	/// <param name="extensions">The certificate extensions.</param>
	/// <returns>The decoded extension, or <b>null</b> if the collection holds none.</returns>
	[CanBeNull]
	public static X509SubjectAltNameExtension? FindInExtensionCollection([NotNull] X509ExtensionCollection extensions)
	{
		Always.RequiresNotNull(extensions, nameof(extensions));

		foreach (X509Extension extension in extensions)
		{
			if (extension.Oid?.Value == SubjectAltNameOid)
				return new X509SubjectAltNameExtension(extension.RawData);
		}
		return null;
	}

	private static byte ReadTag([NotNull] byte[] data, ref int position)
	{
		if (position >= data.Length)
			throw new CryptographicException("The Subject Alternative Name extension data is truncated.");
		return data[position++];
	}

	/// <summary>
	/// Reads a DER length: the short form (below 0x80), or the long form with the number of length bytes in the low bits.
	/// </summary>
	private static int ReadLength([NotNull] byte[] data, ref int position)
	{
		int first = ReadTag(data, ref position);
		if (first < 0x80)
			return first;
		int byteCount = first & 0x7F;
		if (byteCount == 0 || byteCount > 3)
			throw new CryptographicException("The Subject Alternative Name extension has an unsupported length encoding.");
		int length = 0;
		for (int i = 0; i < byteCount; i++)
			length = (length << 8) | ReadTag(data, ref position);
		if (position + length > data.Length)
			throw new CryptographicException("The Subject Alternative Name extension data is truncated.");
		return length;
	}

	[NotNull, ItemNotNull]
	private readonly List<string> _dnsNameList = new List<string>();

	[NotNull, ItemNotNull]
	private readonly List<string> _ipAddressList = new List<string>();

	[NotNull, ItemNotNull]
	private readonly List<string> _uniformResourceIdentifierList = new List<string>();
}
