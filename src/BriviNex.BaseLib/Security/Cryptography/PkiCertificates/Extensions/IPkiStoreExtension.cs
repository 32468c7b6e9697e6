/*
 * Adds helper operations to IPkiStore for adding, finding, copying, moving, removing, importing
 * and exporting certificates. Most short overloads check their arguments and forward to a longer
 * overload with no private key and an empty password. Pattern-based operations first turn the
 * pattern into a list of thumbprints through FindMatchingThumbprints, then look up or remove
 * certificates by those thumbprints. Copy, move, count and remove all share that matching step.
 * Several methods report cryptographic failures as returned exceptions, with the help of
 * CryptographyUtilities or of callees that return errors. The others let CryptographicException
 * propagate to the caller.
 */
using System.Linq;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions
{
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public static class IPkiStoreExtension
    {
        /// <summary>
        /// Adds one certificate with an empty password. A CryptographicException from the store is
        /// not caught here, unlike in TryAddCertificate.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static void AddCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate, bool overwrite)
        {
            // Null checks run before any store access, so a null argument is reported as declared
            // by the Throws attributes rather than by a failure deeper in the store.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiCertificate, "pkiCertificate");
        
            // An empty string is passed as the password. WeakAddCertificate also reaches the store
            // through this overload.
            pkiStore.AddCertificate(pkiCertificate, overwrite, "");
        }

        /// <summary>
        /// Adds each certificate in the sequence one at a time, with the same overwrite flag and
        /// password. CopyMatchingCertificates uses it to fill the destination store.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static void AddCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IEnumerable<global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate> pkiCertificates, bool overwrite, [global::JetBrains.Annotations.NotNullAttribute] string password)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiCertificates, "pkiCertificates");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");

            // The lambda captures the store, the flag and the password, so each element becomes
            // its own call to the store's three-argument AddCertificate.
            global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension.ForAll(pkiCertificates, 
                (certificate) => pkiStore.AddCertificate(certificate, overwrite, password));
        }

        /// <summary>
        /// Copies without private keys and with an empty password, and returns the number of
        /// certificates that matched in the source store.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static int CopyMatchingCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore destinationPkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern, bool overwrite)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(destinationPkiStore, "destinationPkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");
        
            // Called as a plain static method, so it binds directly to the six-argument overload
            // in this class.
            return CopyMatchingCertificates(pkiStore, destinationPkiStore, thumbprintPattern, overwrite, false, "");
        }

        /// <summary>
        /// Looks up the certificates in the source store whose thumbprints match the pattern, then
        /// adds them to the destination with the given overwrite flag. The same password is passed
        /// both for reading the matches and for adding them.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static int CopyMatchingCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore destinationPkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern, bool overwrite, bool withPrivateKeys, [global::JetBrains.Annotations.NotNullAttribute] string password)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(destinationPkiStore, "destinationPkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");

            // The collection is fetched once and reused for both the add and the count, so both
            // refer to the same set of certificates.
            var matchingCertificates = pkiStore.FindMatchingCertificates(thumbprintPattern, withPrivateKeys, password);
            destinationPkiStore.AddCertificates(matchingCertificates, overwrite, password);
            // The count is the number of matches found in the source, not a number reported by the
            // destination store.
            return matchingCertificates.Count;
        }

        /// <summary>
        /// Exports one certificate, chosen by pattern, to a file. Returns null on success, or the
        /// exception that describes the failure. A request for a private key in a format that
        /// cannot carry one is rejected before the store is touched.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        public static global::System.Exception? ExportCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern, [global::JetBrains.Annotations.NotNullAttribute] string fileName, global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiFileFormat pkiFileFormat, bool withPrivateKey, [global::JetBrains.Annotations.NotNullAttribute] string password, [global::JetBrains.Annotations.NotNullAttribute] global::System.Action<string> pathCallback)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(fileName, "fileName");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pathCallback, "pathCallback");

            // Checked first, so an export that cannot work returns an error without looking up the
            // certificate or asking for its key.
            if ((withPrivateKey) && (!pkiFileFormat.SupportsPrivateKey()))
            {
                // The exception is returned, not thrown, in keeping with the method's
                // error-as-value result.
                return new global::System.Security.Cryptography.CryptographicException($"Cannot export PKI certificate to file format '{pkiFileFormat}' with private key, because this PKI file format does not support private keys.").SetErrorId("BriviNex.{94FBCBC2}");
            }

            // Declared outside the lambda so the certificate chosen inside TryCryptographicAction
            // is still available afterwards. The inner braces only scope the exception variable.
            global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate? pkiCertificate = null;
            {
                var exception = global::BriviNex.BaseLib.Security.Cryptography.Utilities.CryptographyUtilities.TryCryptographicAction(() =>
                {
                    // With the GetSingleCertificate overload defined in this class, zero or
                    // several matches throw. That exception is captured and returned instead of
                    // propagating, so a pattern that matches two certificates never exports an
                    // arbitrary one of them.
                    pkiCertificate = pkiStore.GetSingleCertificate(thumbprintPattern, withPrivateKey, password);
                    if (!withPrivateKey)
                    {
                        // Unless a private key was requested, the key is stripped from the
                        // certificate so it is not passed on to ExportToFile.
                        pkiCertificate = pkiCertificate.WithoutPrivateKey();
                    }
                });
                // A non-null exception means the lookup or the key removal failed. Returning here
                // keeps the later steps from working with an unset or partly prepared certificate.
                if (exception != null)
                {
                    return exception;
                }
            }

            string? effectiveFileName = fileName;
            // fileName has already been checked for null, so only the empty string triggers the
            // default. The default name comes from the store's info object for the chosen
            // certificate.
            if (string.IsNullOrEmpty(effectiveFileName))
            {
                effectiveFileName = pkiStore.GetCertificateInfo(pkiCertificate).GetDefaultFileName();
            }

            // Formats with no default extension keep the name as it is. Otherwise
            // WeakChangeExtension decides the final extension.
            string pkiFileFormatExtension = pkiFileFormat.DefaultExtension();
            if (!string.IsNullOrEmpty(pkiFileFormatExtension))
            {
                effectiveFileName = global::BriviNex.BaseLib.IO.Utilities.PathUtilities.WeakChangeExtension(effectiveFileName, pkiFileFormatExtension);
            }

            // The callback sees the exact path about to be written, after defaulting and extension
            // handling. It runs before the write, so the caller learns the path even if the export
            // then fails.
            pathCallback(effectiveFileName);
            // The result of ExportToFile becomes the method's result: null for success, otherwise
            // its exception. The password goes to the exporter along with the format.
            return pkiCertificate.ExportToFile(effectiveFileName, pkiFileFormat, password);
        }

        /// <summary>
        /// Looks up an exact thumbprint without a private key and with an empty password. Returns
        /// null when no certificate has that thumbprint.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate? FindCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprint)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprint, "thumbprint");

            return pkiStore.FindCertificate(thumbprint, false, "");
        }

        /// <summary>
        /// Unlike GetSingleCertificate, an absent certificate is not an error here. Zero matches
        /// give null, exactly one gives that certificate, and two or more throw. The thumbprint
        /// goes to the store's FindCertificates unchanged, with no pattern matching done in this
        /// class.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate? FindCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprint, bool withPrivateKey, [global::JetBrains.Annotations.NotNullAttribute] string password)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprint, "thumbprint");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");

            var certificates = pkiStore.FindCertificates(thumbprint, withPrivateKey, password);
            if (certificates.Count == 0)
            {
                return null;
            }
            // Example: if the store returns two certificates for one thumbprint, this throws
            // instead of returning either of them.
            if (certificates.Count >= 2)
            {
                throw new global::System.Security.Cryptography.CryptographicException($@"More than one certificate found matching thumbprint ""{thumbprint}"". PKI store: {pkiStore}.").SetErrorId("BriviNex.{9D1F561B}");
            }
            return certificates[0];
        }

        /// <summary>
        /// Looks up one thumbprint with no private keys and an empty password. HasCertificate
        /// relies on this overload.
        /// </summary>
        [global::JetBrains.Annotations.ItemNotNullAttribute]
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiCertificateCollection FindCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprint)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprint, "thumbprint");

            return pkiStore.FindCertificates(thumbprint, false, "");
        }

        /// <summary>
        /// Joins the lookups for each thumbprint into one collection, in the order of the input
        /// thumbprints. Duplicates are not removed, so a thumbprint listed twice is looked up
        /// twice.
        /// </summary>
        [global::JetBrains.Annotations.ItemNotNullAttribute]
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiCertificateCollection FindCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.ItemNotNullAttribute] [global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IEnumerable<string> thumbprints, bool withPrivateKeys, [global::JetBrains.Annotations.NotNullAttribute] string password)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprints, "thumbprints");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");

            // Each inner call goes to the store's single-thumbprint FindCertificates. A string is
            // not an IEnumerable<string>, so it cannot bind back to this overload.
            return new global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiCertificateCollection(thumbprints.SelectMany(
                (thumbprint) => pkiStore.FindCertificates(thumbprint, withPrivateKeys, password)));
        }

        /// <summary>
        /// Searches by pattern without private keys and with an empty password. The info, count and
        /// safe-find helpers in this class use this overload.
        /// </summary>
        [global::JetBrains.Annotations.ItemNotNullAttribute]
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiCertificateCollection FindMatchingCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");

            return pkiStore.FindMatchingCertificates(thumbprintPattern, false, "");
        }

        /// <summary>
        /// Searches in two steps. The pattern is first resolved to thumbprints, and the
        /// certificates are then fetched again by thumbprint, so the private-key flag and the
        /// password apply to the returned objects.
        /// </summary>
        [global::JetBrains.Annotations.ItemNotNullAttribute]
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiCertificateCollection FindMatchingCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern, bool withPrivateKeys, [global::JetBrains.Annotations.NotNullAttribute] string password)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");

            var matchingThumbprints = pkiStore.FindMatchingThumbprints(thumbprintPattern);
            return pkiStore.FindCertificates(matchingThumbprints, withPrivateKeys, password);
        }

        /// <summary>
        /// Returns the thumbprints of the store's certificates that match the pattern. Certificates
        /// whose thumbprint comes back null or empty from SafeGetThumbprint are skipped.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::System.Collections.Generic.IEnumerable<string> FindMatchingThumbprints([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");

            // ToList takes a snapshot of the store's thumbprints when the method is called. The
            // pattern filter after it stays lazy and runs when the result is enumerated, and that
            // enumeration walks the list rather than Certificates. Matching uses the invariant
            // culture, so the result does not depend on the current thread's culture.
            return pkiStore.Certificates
                .Select(certificate => certificate.SafeGetThumbprint())
                .Where(s => !string.IsNullOrEmpty(s)).ToList()
                .Where(thumbprint => thumbprint.MatchPattern(thumbprintPattern, global::System.Globalization.CultureInfo.InvariantCulture, true));
        }

        /// <summary>
        /// Maps each certificate to the store's info object and converts the sequence to the
        /// store's CertificateInfoType.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::System.Collections.Generic.IEnumerable<global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificateInfo> GetCertificateInfos([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore)
        {
            // The receiver of Select is evaluated before the method-group argument, so
            // PassThroughNonNull reports a null store before pkiStore.GetCertificateInfo is bound.
            // The outer cast succeeds only if the result of DynamicCast implements
            // IEnumerable<IPkiCertificateInfo>.
            return (global::System.Collections.Generic.IEnumerable<global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificateInfo>)global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(pkiStore, "pkiStore").Certificates
                .Select(pkiStore.GetCertificateInfo).DynamicCast(pkiStore.CertificateInfoType);
        }

        /// <summary>
        /// Does the same mapping, limited to certificates that match the pattern. Both arguments
        /// are checked inline through PassThroughNonNull.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::System.Collections.Generic.IEnumerable<global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificateInfo> GetCertificateInfos([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern)
        {
            return (global::System.Collections.Generic.IEnumerable<global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificateInfo>)global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(pkiStore, "pkiStore").FindMatchingCertificates(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(thumbprintPattern, "thumbprintPattern"))
               .Select(pkiStore.GetCertificateInfo).DynamicCast(pkiStore.CertificateInfoType);
        }

        /// <summary>
        /// The CRL counterpart: each entry of Crls becomes the store's CRL info object, typed
        /// through CrlInfoType.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::System.Collections.Generic.IEnumerable<global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCrlInfo> GetCrlInfos([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore)
        {
            return (global::System.Collections.Generic.IEnumerable<global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCrlInfo>)global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(pkiStore, "pkiStore").Crls
                .Select(pkiStore.GetCrlInfo).DynamicCast(pkiStore.CrlInfoType);
        }


        /// <summary>
        /// Looks up by pattern and must find exactly one certificate. No private key is requested
        /// and the password is empty.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate GetSingleCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");

            return pkiStore.GetSingleCertificate(thumbprintPattern, false, "");
        }

        /// <summary>
        /// The strict counterpart of FindCertificate. Both an empty result and an ambiguous one
        /// throw CryptographicException, each with its own error id, so a returned value is always
        /// the single match.
        /// </summary>
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate GetSingleCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern, bool withPrivateKey, [global::JetBrains.Annotations.NotNullAttribute] string password)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");

            var matchingCertificates = pkiStore.FindMatchingCertificates(thumbprintPattern, withPrivateKey, password);
            // ReSharper disable once ConvertIfStatementToSwitchStatement
            if (matchingCertificates.Count == 0)
            {
                // Example: a pattern with no match in the store throws here, where FindCertificate
                // would return null.
                throw new global::System.Security.Cryptography.CryptographicException(@"There is no certificate matching thumbprint pattern """ + thumbprintPattern + @""" in the PKI store.").SetErrorId("BriviNex.{1A032D68}");
            }
            if (matchingCertificates.Count > 1)
            {
                // The message includes the number of matches, for example 3 for a pattern that
                // matches three certificates.
                throw new global::System.Security.Cryptography.CryptographicException($@"There are {matchingCertificates.Count} certificates matching thumbprint pattern ""{thumbprintPattern}""  in the PKI store.").SetErrorId("BriviNex.{46B5F05B}");
            }
            return matchingCertificates[0];
        }

        /// <summary>
        /// Returns true when the exact-thumbprint lookup finds at least one certificate. It goes
        /// through the two-argument FindCertificates, so no private key or password is involved.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static bool HasCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprint)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprint, "thumbprint");

            return pkiStore.FindCertificates(thumbprint).Count != 0;
        }

        /// <summary>
        /// Reads one certificate from a file, lets the caller veto it, then adds it to the store.
        /// Each stage returns an exception instead of throwing, and the first non-null exception
        /// ends the method. So a failed read never reaches the callback, and a vetoed certificate
        /// is never added.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        public static global::System.Exception? ImportCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string path, global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiFileFormat pkiFileFormat, bool overwrite, [global::JetBrains.Annotations.NotNullAttribute] string password, [global::JetBrains.Annotations.NotNullAttribute] global::System.Func<global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate, global::System.Exception?> acceptCertificateCallback)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(path, "path");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(acceptCertificateCallback, "acceptCertificateCallback");

            {
                // The password is used both to read the file and, further down, to add the
                // certificate to the store.
                var exception = global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Utilities.IPkiCertificateUtilities.ImportFromFile(path, pkiFileFormat, password, out var pkiCertificate);
                if (exception != null)
                {
                    return exception;
                }
            
                // Returning an exception from the callback rejects the certificate; returning null
                // lets it through.
                exception = acceptCertificateCallback(pkiCertificate);
                if (exception != null)
                {
                    return exception;
                }

                // TryAddCertificate takes password before overwrite, the reverse of
                // AddCertificate's order. Its result, null or an exception, is the method's
                // result.
                return pkiStore.TryAddCertificate(pkiCertificate, password, overwrite);
            }
        }


        /// <summary>
        /// Applies the format's default extension to the file name, reports the resulting path,
        /// then imports the file through ImportCertificate with a callback that accepts any
        /// certificate.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        public static global::System.Exception? ImportCertificate2([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string fileName, global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiFileFormat pkiFileFormat, bool overwrite, 
            [global::JetBrains.Annotations.NotNullAttribute] string password, [global::JetBrains.Annotations.NotNullAttribute] global::System.Action<string> pathCallback)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(fileName, "fileName");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pathCallback, "pathCallback");

            // Unlike in ExportCertificate, an empty fileName gets no default name here. It goes to
            // the extension step unchanged.
            var effectiveFileName = fileName;

            // Add recommended extension
            string pkiFileFormatExtension = pkiFileFormat.DefaultExtension();
            if (!string.IsNullOrEmpty(pkiFileFormatExtension))
            {
                effectiveFileName = global::BriviNex.BaseLib.IO.Utilities.PathUtilities.WeakChangeExtension(effectiveFileName, pkiFileFormatExtension);
            }

            // Called before the import, so the caller learns the path even when reading the file
            // fails.
            pathCallback(effectiveFileName);
            // The accept-all lambda returns null for every certificate, so only read or add
            // failures can produce an exception.
            return pkiStore.ImportCertificate(effectiveFileName, pkiFileFormat, overwrite, password,
                _ => null);
        }

        /// <summary>
        /// Copies the matching certificates, then removes the matches from the source, and returns
        /// the number copied. An error during the copy propagates before anything is removed. An
        /// error during the removal is discarded, so a failed removal can leave the copied
        /// certificates in the source as well.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static int MoveMatchingCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore destinationPkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern, bool overwrite, bool withPrivateKeys, [global::JetBrains.Annotations.NotNullAttribute] string password)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(destinationPkiStore, "destinationPkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");

            // The copy runs first, so the source is changed only after the destination has
            // received the certificates.
            var result = pkiStore.CopyMatchingCertificates(destinationPkiStore, thumbprintPattern, overwrite, withPrivateKeys, password);

            // Remove, ignore error
            global::BriviNex.BaseLib.Security.Cryptography.Utilities.CryptographyUtilities.TryCryptographicAction(() =>
                {
                    // Removal applies the pattern again to the source as it is at this point,
                    // rather than reusing the copied collection.
                    pkiStore.RemoveMatchingCertificates(thumbprintPattern);
                });

            // The result counts copied certificates. The count returned by
            // RemoveMatchingCertificates is not used.
            return result;
        }

        /// <summary>
        /// Removes by each thumbprint in turn and adds up what the store reports removing. Example:
        /// for thumbprints A and B, where the store removes one certificate for A and none for B,
        /// the result is 1.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static int RemoveCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IEnumerable<string> thumbprints)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprints, "thumbprints");

            int count = 0;
            // The lambda captures count, which is how each per-thumbprint result is added into the
            // total.
            global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension.ForAll(thumbprints, 
                (thumbprint) =>
                {
                    // A string argument binds to the store's single-thumbprint RemoveCertificates,
                    // not back to this overload.
                    count += pkiStore.RemoveCertificates(thumbprint);
                });
            return count;
        }

        /// <summary>
        /// Removes the certificates whose thumbprints match the pattern and returns the total count
        /// of removals reported by the store.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static int RemoveMatchingCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");

            // The thumbprints come from a list taken before removal begins, so deleting
            // certificates does not change which thumbprints are processed.
            var matchingThumbprints = pkiStore.FindMatchingThumbprints(thumbprintPattern);
            return pkiStore.RemoveCertificates(matchingThumbprints);
        }

        /// <summary>
        /// Counts all pattern matches by passing a predicate that accepts every certificate.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        public static int SafeMatchingCertificateCount([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");

            return pkiStore.SafeMatchingCertificateCount(thumbprintPattern,
                _ => true);
        }

        /// <summary>
        /// Counts the matches that also satisfy the predicate, with the search and the count run
        /// inside SafeCryptographicFunction. Only the argument checks are declared to throw.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        public static int SafeMatchingCertificateCount([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore,  [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern, [global::JetBrains.Annotations.NotNullAttribute] global::System.Func<global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate, bool> predicate)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(predicate, "predicate");

            // The predicate runs after the pattern search, on each matching certificate fetched
            // without private keys. Example: with three matches of which one passes, the count is
            // 1.
            return global::BriviNex.BaseLib.Security.Cryptography.Utilities.CryptographyUtilities.SafeCryptographicFunction(() => pkiStore.FindMatchingCertificates(thumbprintPattern).Count(predicate));
        }

        /// <summary>
        /// Runs the pattern search through SafeCryptographicFunction, with a newly created empty
        /// collection passed as the alternative result.
        /// </summary>
        [global::JetBrains.Annotations.ItemNotNullAttribute]
        [global::JetBrains.Annotations.NotNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        public static global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiCertificateCollection SafeFindMatchingCertificates([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] string thumbprintPattern)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(thumbprintPattern, "thumbprintPattern");

            // A new empty collection is built on each call, so callers that modify the result
            // never share one instance.
            return global::BriviNex.BaseLib.Security.Cryptography.Utilities.CryptographyUtilities.SafeCryptographicFunction(() => pkiStore.FindMatchingCertificates(thumbprintPattern)
                , new global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiCertificateCollection());
        }

        /// <summary>
        /// Adds a certificate and returns the exception from the attempt instead of throwing it;
        /// null means the add went through. ImportCertificate uses this as its final step.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNullAttribute]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        public static global::System.Exception TryAddCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate, [global::JetBrains.Annotations.NotNullAttribute] string password, bool overwrite)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiCertificate, "pkiCertificate");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(password, "password");
            
            return global::BriviNex.BaseLib.Security.Cryptography.Utilities.CryptographyUtilities.TryCryptographicAction(() => pkiStore.AddCertificate(pkiCertificate, overwrite, password));
        }

        /// <summary>
        /// Adds a certificate only when the store has no certificate with its thumbprint, leaving
        /// any existing one untouched.
        /// </summary>
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof (global::System.Security.Cryptography.CryptographicException))]
        public static void WeakAddCertificate([global::JetBrains.Annotations.NotNullAttribute] this global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiStore pkiStore, [global::JetBrains.Annotations.NotNullAttribute] global::BriviNex.BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiStore, "pkiStore");
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(pkiCertificate, "pkiCertificate");

            // The check uses an exact-thumbprint lookup, not pattern matching.
            if (!pkiStore.HasCertificate(pkiCertificate.Thumbprint))
            {
                // Goes through the two-argument AddCertificate, so overwrite is false and the
                // password is empty.
                pkiStore.AddCertificate(pkiCertificate, false);
            }
        }
    }
}
