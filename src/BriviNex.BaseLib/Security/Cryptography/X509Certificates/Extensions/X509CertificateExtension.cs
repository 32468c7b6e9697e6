using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.Utilities;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="X509Certificate"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class X509CertificateExtension
    {
        /// <summary>
        /// Exports a X509 certificate as a file.
        /// </summary>
        /// <param name="x509Certificate">X509 certificate object to export.</param>
        /// <param name="path">File name where to export the X509 certificate to.</param>
        /// <param name="pkiFileFormat">The format of the PKI file.</param>
        /// <param name="password">Password to protect the PKI file.</param>
        /// <returns>Exception if it happened; <c>null</c> otherwise.</returns>
        [CanBeNull]
        public static Exception ExportToFile([NotNull] this X509Certificate x509Certificate, [NotNull] string path,
            PkiFileFormat pkiFileFormat, [NotNull] string password)
        {
            Always.RequiresNotNull(x509Certificate, nameof(x509Certificate));
            Always.RequiresNotNull(path, nameof(path));
            Always.RequiresNotNull(password, nameof(password));

            // Argument nulls throw, but an invalid path is reported through the return value like
            // every later failure, so callers get an exception object rather than a throw.
            if (!PathUtilities.IsValidPath(path))
            {
                return new ArgumentException("The file name for X509 certificate export is invalid: \"" + path + "\".").SetErrorId("BriviNex.{EFC2497B}");
            }

            // Declared outside the try so the finally block can dispose whatever stream was
            // opened, even when a later step returns early.
            FileStream fileStream = null;
            try
            {
                // Export the data by algorithm
                X509ContentType x509ContentType = pkiFileFormat.ToX509ContentType();
                // The format is mapped and rejected before anything is exported or any file is
                // created, so an unsupported format leaves no empty file behind.
                if (x509ContentType == X509ContentType.Unknown)
                    return new NotSupportedException($"PKI file format \"{pkiFileFormat}\" is not known or supported for export.").SetErrorId("BriviNex.{63BF1768}");
                // Export happens before the file is opened; a failed export never truncates an
                // existing file, because FileMode.Create would otherwise empty it.
                Exception exception = TryExport(x509Certificate, x509ContentType, password, out byte[] exportedData);
                if (exception != null)
                    return exception;

                // Create file stream
                exception = FileStreamUtilities.TryNew(path, FileMode.Create, out fileStream);
                if (exception != null)
                    return exception;

                // Write file
                exception = IOUtilities.TryIOAction(() =>
                {
                    // The lambda captures fileStream and exportedData; both are assigned by this
                    // point, so the write sees the opened stream.
                    fileStream.Write(exportedData, 0, exportedData.Length);
                });
                if (exception != null)
                    return exception;

                return null;
            }
            finally
            {
                // Runs on every return path, including the early returns after the stream was
                // created.
                fileStream?.Dispose();
            }
        }

        /// <summary>
        /// Tries to export the X509 certificate to a new byte array using the specified content-type and returns an exception object if failed.
        /// </summary>
        /// <param name="x509Certificate">X509 certificate object to export.</param>
        /// <param name="contentType">The content to be put into the returned array. This value may not be <see cref="X509ContentType.SerializedCert"/>.</param>
        /// <param name="password">The password needed to open the exported certificate.</param>
        /// <param name="result">A new byte array containing the X509 certificate in the format specified by the <paramref name="contentType"/>.</param>
        /// <returns>Exception object if export failed; otherwise, <c>null</c>.</returns>
        [CanBeNull]
        public static Exception TryExport([NotNull] this X509Certificate x509Certificate, X509ContentType contentType, 
            [CanBeNull] string password, [CanBeNull] out byte[] result)
        {
            // Check arguments
            Always.RequiresNotNull(x509Certificate, nameof(x509Certificate));
            // not checking 'password' -- can be null in PKCS12 export... (null -> no password)

            // Call the function, capturing its result in a "boxed local variable" (C# terms)
            byte[] tempResult = default(byte[]);
            // Only non-null argument exceptions and cryptographic exceptions come back as the
            // return value; an ArgumentNullException or any other exception still propagates.
            var exception = CryptographyUtilities.TryCryptographicAction(() =>
            {
                // Export runs inside a lambda, which cannot assign the out parameter, so the value
                // goes through a captured local first.
                tempResult = x509Certificate.Export(contentType, password);
            });

            // Return the results
            result = tempResult;
            return exception;
        }

        /// <summary>
        /// Provides a X509 certificate without private key.
        /// </summary>
        /// <param name="x509Certificate">X509 certificate object to export.</param>
        [NotNull]
        public static X509Certificate2 WithoutPrivateKey([NotNull] this X509Certificate x509Certificate)
        {
            // Check arguments
            Always.RequiresNotNull(x509Certificate, nameof(x509Certificate));

            // Remember previous friendly name
            var previousFriendlyName = (x509Certificate as X509Certificate2)?.FriendlyName;

            // Export only certificate to bytes and create X509 certificate from it
            var result = new X509Certificate2(x509Certificate.Export(X509ContentType.Cert));

            // The friendly name is copied only on Windows; the bytes exported as Cert carry no
            // friendly name, so elsewhere the result keeps the default.
            if (RuntimeInformationUtilities.OSPlatformIsWindows && previousFriendlyName != null)
            {
                result.FriendlyName = previousFriendlyName;
            }

            // Return what we have got
            return result;
        }
    }
}
