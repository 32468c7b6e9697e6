using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.Runtime.ArchiveSerialization;
using JetBrains.Annotations;
using System;
using System.IO;
using System.Text;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Methods for license utilities.
    /// </summary>
    static class LicenseUtilities
    {
        /// <summary>
        /// Reads a license in binary format from a base 64 encoded string.
        /// </summary>
        /// <returns>
        /// Return value indicates whether the method succeeded.
        /// </returns>
        public static bool ReadLicenseFromBase64String([NotNull] string base64String, [CanBeNull] out ILicense? license)
        {
            byte[] binaryData;
            try
            {
                // Malformed base64 reports failure instead of throwing.
                binaryData = Convert.FromBase64String(base64String);
            }
            catch (FormatException)
            {
                license = null;
                return false;
            }
            using var stream = new MemoryStream(binaryData);
            return ReadLicenseFromBinaryStream(stream, out license);
        }

        /// <summary>
        /// Reads a license in binary format from a stream.
        /// </summary>
        /// <returns>
        /// Return value indicates whether the method succeeded.
        /// </returns>
        public static bool ReadLicenseFromBinaryStream([NotNull] Stream binaryStream, [CanBeNull] out ILicense? license)
        {
            var mfcArchive = new MfcArchive(binaryStream, ArchiveOp.Load);
            var mfcLicense = new License();

            try
            {
                // Any failure while deserializing yields false, so a truncated or corrupt licence
                // never escapes as an exception.
                mfcLicense.Serialize(mfcArchive);
            }
            catch (Exception)
            {
                license = null;
                return false;
            }
            license = mfcLicense;
            return true;
        }

        /// <summary>
        /// Reads a license from a textual stream.
        /// </summary>
        /// <returns>
        /// Return value indicates whether the method succeeded.
        /// </returns>
        public static bool ReadLicenseFromTextStream([NotNull] Stream textStream, [CanBeNull] out ILicense? license)
        {
            // Read all the text.
            string s;
            try
            {
                s = textStream.ReadToString();
            }
            catch (IOException)
            {
                license = null;
                return false;
            }
            catch (OutOfMemoryException)
            {
                license = null;
                return false;
            }
            // Newlines are normalised first so the CRLF-based header and footer markers below
            // match text with LF, CR or blank lines.
            s = RectifyAndCollapseNewlines(s);
            string value;

            const string licKeyHeaderString = "-----BEGIN LICENSE KEY-----\r\n";
            const string licenseHeaderString = "-----BEGIN LICENSE-----\r\n";

            // The LICENSE KEY header is tried before the plain LICENSE one.
            int headerStringPosition = s.IndexOf(licKeyHeaderString, StringComparison.InvariantCulture);
            int headerStringLength = licKeyHeaderString.Length;
            if (headerStringPosition == -1)
            {
                headerStringPosition = s.IndexOf(licenseHeaderString, StringComparison.InvariantCulture);
                headerStringLength = licenseHeaderString.Length;
            }

            if (headerStringPosition == -1)
            {
                // Text without a header is treated as bare base64 in its entirety.
                value = s;
            }
            else
            {
                int startPosition = headerStringPosition + headerStringLength;
                int endPosition = s.IndexOf("\r\n-----END LICENSE KEY-----", StringComparison.InvariantCulture);
                if (endPosition == -1)
                {
                    endPosition = s.IndexOf("\r\n-----END LICENSE-----", StringComparison.InvariantCulture);
                }
                // A missing footer, or one found before the header, means everything after the
                // header is taken.
                if (endPosition < headerStringPosition)
                    endPosition = s.Length;
                value = s.Mid(startPosition, endPosition - startPosition);
            }

            // CRLF pairs left inside the body are accepted because base64 decoding skips
            // whitespace.
            return ReadLicenseFromBase64String(value, out license);
        }

        /// <summary>
        /// Rectifies the newlines so that CR represents CR+LF. Collapses the repeated newlines.
        /// <b>Must</b> be used for reading license text simply because some scripts that insert the license data into a file
        /// <c>echo</c> the line breaks <c>\n</c> (inserted by the command-line) or <c>\r</c> (inserted by Git when cloning on Windows).
        /// </summary>
        [NotNull]
        private static string RectifyAndCollapseNewlines([NotNull] string value)
        {
            var valueBuilder = new StringBuilder();

            int index = 0;
            while (index < value.Length)
            {
                char ch = value[index];
                // Any run of CR and LF, e.g. "\n\n\r", becomes a single CRLF, so blank lines
                // vanish.
                if (ch == '\r' || ch == '\n')
                {
                    valueBuilder.Append('\r');
                    valueBuilder.Append('\n');
                    // Skip all CR and LF
                    do
                    {
                        index++;
                        if (index >= value.Length)
                            break;
                    } while (value[index] == '\r' || value[index] == '\n');
                }
                else
                {
                    valueBuilder.Append(ch);
                    index++;
                }
            }
            return valueBuilder.ToString();
        }
    }
}
