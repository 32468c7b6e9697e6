/*
 * Decides whether a certificate covers the host of a URI, using a name list built from the
 * certificate's subject and its subject-alternative-name extension. GetDomainsFromCertificate
 * joins any DC components of the subject into one dotted name, then adds SAN DNS names and IP
 * addresses without duplicates. ParseDistinguishedName splits the subject string into TAG=value
 * entries for that step. UriMatchCertificate normalizes the URI host, optionally passes both sides
 * through HostNameUtilities.Resolve, and accepts on the first name that HostNameUtilities.Match
 * reports as matching.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Networking.Internal;
using Opc.Ua.Security.Certificates;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    internal static class CertificateUtilities
    {
        public static bool GetDomainListFromCertificate(
            [NotNull] X509Certificate2 x509Certificate2, [CanBeNull][ItemNotNull] out IList<string> domains)
        {
            // The name list is built inside CryptographyUtilities.SafeCryptographicFunction. A
            // null result from it makes this method return false, with domains set to null.
            domains = CryptographyUtilities.SafeCryptographicFunction(() => GetDomainsFromCertificate(x509Certificate2));
            return domains != null;
        }

        public static bool UriMatchCertificate(
            [NotNull] System.Uri uri, [NotNull] X509Certificate2 x509Certificate2, bool strict)
        {
            // Relative URIs have no host to compare, so they never match.
            if (!uri.IsAbsoluteUri)
            {
                return false;
            }

            // match against the host name which can be a wildcard name.
            string hostName = uri.DnsSafeHost;

            // special case - the strict string check should not be applied to the hostname.
            if (uri.HostNameType == System.UriHostNameType.Dns)
            {
                // Only DNS host names are stripped of a local domain suffix; IP literals are
                // compared as given.
                hostName = DomainNameUtilities.RemoveLocalDomainSuffix(hostName);
            }

            // In non-strict mode, both the URI host and each certificate name go through
            // HostNameUtilities.Resolve before matching. In strict mode, the names are compared as
            // they are.
            if (!strict)
            {
                hostName = HostNameUtilities.Resolve(hostName);
            }

            // A failed name extraction counts as no match rather than as an error.
            if (!GetDomainListFromCertificate(x509Certificate2, out var domains))
            {
                return false;
            }

            // check for domain match.
            bool hostNameMatched = false;

            // The loop stops at the first matching entry, and an empty list leaves the result
            // false.
            foreach (string domainName in domains)
            {
                string testName = domainName;

                if (!strict)
                {
                    testName = HostNameUtilities.Resolve(testName);
                }

                if (HostNameUtilities.Match(testName, hostName))
                {
                    hostNameMatched = true;
                    break;
                }
            }

            return hostNameMatched;
        }

        [NotNull]
        [ItemNotNull]
        private static IList<string> GetDomainsFromCertificate([NotNull] X509Certificate2 certificate)
        {
            var domainNames = new System.Collections.Generic.List<string>();

            // add distinguished name.
            var commonNames = ParseDistinguishedName(certificate.Subject);

            var dns = new System.Text.StringBuilder();

            // Only DC components are used, joined in subject order. For example, "CN=App,
            // DC=example, DC=com" parses to three entries and yields "EXAMPLE.COM".
            for (int ii = 0; ii < commonNames.Count; ii++)
            {
                if (commonNames[ii].StartsWith("DC=", System.StringComparison.Ordinal))
                {
                    if (dns.Length > 0)
                    {
                        dns.Append('.');
                    }

                    dns.Append(commonNames[ii].Substring(3));
                }
            }

            if (dns.Length > 0)
            {
                domainNames.Add(dns.ToString().ToUpperInvariant());
            }

            // find the subject alt name extension
            var san = default(X509SubjectAltNameExtension);

            // The first extension whose OID equals either of the two checked values is wrapped as
            // a subject-alternative-name extension, and any later ones are ignored.
            foreach (var extension in certificate.Extensions)
            {
                // qualify the search.
                if (extension.Oid?.Value != "2.5.29.7" &&
                    extension.Oid?.Value != "2.5.29.17")
                {
                    continue;
                }

                san = new X509SubjectAltNameExtension(extension, extension.Critical);
                break;
            }

            // build domain name list.
            if (san != null)
            {
                // A DNS name is skipped when it is already present ignoring case, and otherwise
                // stored upper-cased, so "host" after "HOST" adds nothing.
                for (int ii = 0; ii < san.DomainNames.Count; ii++)
                {
                    string name = san.DomainNames[ii];

                    // ensure domain name is unique.
                    bool duplicateFound = false;

                    for (int jj = 0; jj < domainNames.Count; jj++)
                    {
                        if (string.Compare(domainNames[jj], name, System.StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            duplicateFound = true;
                            break;
                        }
                    }

                    if (duplicateFound)
                    {
                        continue;
                    }

                    domainNames.Add(name.ToUpperInvariant());
                }

                // IP addresses are added as given, and skipped only on an exact, case-sensitive
                // match with an entry already in the list.
                for (int ii = 0; ii < san.IPAddresses.Count; ii++)
                {
                    string ipAddress = san.IPAddresses[ii];

                    // ensure ip address is unique.
                    if (!domainNames.Contains(ipAddress))
                    {
                        domainNames.Add(ipAddress);
                    }
                }
            }

            return domainNames;
        }

        [NotNull]
        [ItemNotNull]
        private static System.Collections.Generic.List<string> ParseDistinguishedName([CanBeNull] string name)
        {
            var distinguishedName = new System.Collections.Generic.List<string>();

            // A null or empty subject yields an empty list, which leaves the caller's DC name
            // empty.
            if (string.IsNullOrEmpty(name))
            {
                return distinguishedName;
            }

            char delimiter = ',';

            // check for modern separator.
            bool inQuotes = false;
            bool containsQuotes = false;

            // Scans backward for the last '=' outside quotes, skips its tag and the spaces around
            // it, and takes the character before the tag as the separator; for "/CN=A/O=B" that is
            // '/'. When the tag starts the string, ',' is kept.
            for (int ii = name.Length - 1; ii >= 0; ii--)
            {
                char c = name[ii];

                if (c == '\"')
                {
                    containsQuotes = !containsQuotes;
                    continue;
                }

                // find start of tag.
                if (!containsQuotes && c == '=')
                {
                    // eat '='
                    ii--;

                    // eat white space.
                    for (; ii >= 0 && char.IsWhiteSpace(name[ii]); ii--)
                    {
                    }

                    // eat tag.
                    for (; ii >= 0 && (char.IsLetterOrDigit(name[ii]) || name[ii] == '.'); ii--)
                    {
                    }

                    // eat white space.
                    for (; ii >= 0 && char.IsWhiteSpace(name[ii]); ii--)
                    {
                    }

                    if (ii < 0)
                    {
                        break;
                    }

                    delimiter = name[ii];
                    break;
                }
            }

            // parse name.
            var buffer = new System.Text.StringBuilder();

            string? tag = null;
            inQuotes = false;

            // The parse alternates between two states: reading a tag up to '=', and then, with
            // inQuotes set, reading its value up to the separator.
            for (int ii = 0; ii < name.Length; ii++)
            {
                // eat white space.
                for (; ii < name.Length && char.IsWhiteSpace(name[ii]); ii++)
                {
                }

                if (ii >= name.Length)
                {
                    break;
                }

                if (inQuotes)
                {
                    char endOfField = delimiter;

                    // A value that opens with a quote is read to the closing quote with the quotes
                    // dropped, and the rest up to the separator is skipped.
                    if (ii < name.Length && name[ii] == '\"')
                    {
                        ii++;
                        endOfField = '\"';
                    }

                    for (; ii < name.Length; ii++)
                    {
                        char c = name[ii];

                        if (c == endOfField)
                        {
                            for (; ii < name.Length && name[ii] != delimiter; ii++)
                            {
                            }

                            break;
                        }

                        buffer.Append(c);
                    }

                    string text = buffer.ToString().TrimEnd();

                    inQuotes = false;
                    buffer.Length = 0;
                    buffer.Append(tag);
                    buffer.Append('=');

                    // Values holding '/', ',' or '=' are re-wrapped in quotes, so O="A, B" comes
                    // out as O="A, B" while O=Acme stays bare.
                    if (text.IndexOfAny(new char[] { '/', ',', '=' }) != -1)
                    {
                        if (text.Length > 0 && text[0] != '\"')
                        {
                            buffer.Append('\"');
                        }

                        buffer.Append(text);

                        if (text.Length > 0 && text[text.Length - 1] != '\"')
                        {
                            buffer.Append('\"');
                        }
                    }
                    else
                    {
                        buffer.Append(text);
                    }

                    distinguishedName.Add(buffer.ToString());
                    buffer.Length = 0;
                    continue;
                }

                for (; ii < name.Length; ii++)
                {
                    char c = name[ii];

                    if (c == '=')
                    {
                        break;
                    }

                    buffer.Append(c);
                }

                // Tags are trimmed and upper-cased, so " dc =x" is stored as "DC=x" and passes the
                // DC= check.
                tag = buffer.ToString().TrimEnd().ToUpperInvariant();
                buffer.Length = 0;
                inQuotes = true;
            }

            return distinguishedName;
        }
    }
}
