using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.Security.Cryptography.Extensions;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Examination
{
    /// <summary>
    ///   Examines the PKI certificate information.
    /// </summary>
    ///
    /// <remarks>
    ///   <para>
    ///     This class examines a given <see cref="IPkiCertificateInfo"/> object, and (depending on various conditions)
    ///     produces a sequence of <see cref="ExaminationEntry{TExaminationElement}"/> objects of
    ///     type <see cref="PkiCertificateInfoExaminationElement"/> related to the examined PKI certificate.
    ///   </para>
    ///   <para>
    ///     You can then use the <see cref="System.Linq">LINQ</see> methods defined by the .NET Framework for the purpose
    ///     of general analysis of the <see cref="ExaminationEntry{TExaminationElement}"/> objects (such as various
    ///     <c>Where</c>    or <c>Select</c>), especially the <c>ToLookup</c> method.
    ///   </para>
    ///   <para>
    ///     Alternatively or additionally, you can use the <see cref="ExaminationUtilities.Summarize{TElement}(System.Collections.Generic.IEnumerable{BriviNex.BaseLib.Examination.ExaminationEntry{TElement}})"/> static method
    ///     to obtain an <see cref="ExaminationSummary{TElement}"/> object. The object has properties named <c>Errors</c>,
    ///     <c>Warnings</c>, <c>Suggestions</c>, <c>Informations</c>, <c>ErrorsDescription</c>, <c>WarningsDescription</c>,
    ///     <c>SuggestionsDescription</c>, <c>InformationsDescription</c>, <c>ErrorsAndWarningsAndSuggestionsDescription</c>,
    ///     <c>Description</c>, and <c>HasErrorsOrWarningsOrSuggestions</c>, among others.
    ///   </para>
    /// </remarks>
    ///
    [PublicAPI]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class PkiCertificateInfoExaminer
    {
        /// <summary>
        ///   Length, in months, of the period after which a certificate is considered to be expiring soon,
        ///   if the expiration hasn't happened yet.
        /// </summary>
        public const int EarlyExpirationPeriodInMonths = 1;


        // --- SECURITY ---

        /// <summary>
        ///   Secure key size (length). All other key size are considered weak.
        /// </summary>
        public const int SmallestNormalKeySizeForRsa = 2048;

        /// <summary>
        ///   Backing field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _includeAllSuggestions;

        /// <summary>
        ///   Backing field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IPkiCertificateInfo _pkiCertificateInfo;

        /// <summary>
        ///   Initializes a new instance of the <see cref="PkiCertificateInfoExaminer"/> class.
        /// </summary>
        /// <param name="pkiCertificateInfo">
        ///   The PKI certificate information to be examined.
        /// </param>
        /// <param name="includeAllSuggestions">
        ///   If <c>true</c>, all suggestions, including potentially unwanted, are provided.
        ///   Otherwise, only critical suggestions are provided ("quietened" condition).
        /// </param>
        public PkiCertificateInfoExaminer([NotNull] IPkiCertificateInfo pkiCertificateInfo,
            bool includeAllSuggestions)
        {
            // Checked here so that Examine, which runs lazily, never meets a null info object.
            Always.RequiresNotNull(pkiCertificateInfo, nameof(pkiCertificateInfo));

            _pkiCertificateInfo = pkiCertificateInfo;
            _includeAllSuggestions = includeAllSuggestions;
        }

        /// <summary>
        ///   Examines the <see cref="IPkiCertificateInfo"/> object, and enumerates an
        ///   <see cref="ExaminationEntry{TExaminationElement}"/> object for each issue or state found.
        /// </summary>
        ///
        /// <returns>
        ///   <para>
        ///     The property value is a returned collection of objects describing the issues found.
        ///   </para>
        /// </returns>
        ///
        [ElementsNotNull]
        [NotNull]
        public IEnumerable<ExaminationEntry<PkiCertificateInfoExaminationElement>> Examine()
        {
            // Note that the *value* of certificate's NotBefore could be in the future, even for properly signed certificates.
            // After that time, the certificate will become valid.

            // Determine whether the certificate is self-signed.
            var isSelfSigned = _pkiCertificateInfo.Subject == _pkiCertificateInfo.Issuer;
            // Exactly one of SelfSigned or CASigned is always yielded first, decided only by
            // string equality of Subject and Issuer.
            if (isSelfSigned)
            {
                yield return new ExaminationEntry<PkiCertificateInfoExaminationElement>(
                    PkiCertificateInfoExaminationElement.SelfSigned, ExaminationSeverity.Information);
            }
            else
            {
                yield return new ExaminationEntry<PkiCertificateInfoExaminationElement>(
                    PkiCertificateInfoExaminationElement.CASigned, ExaminationSeverity.Information);
            }

            // Check for valid-ness.
            var now = DateTime.Now;
            // DateTime.Now is local time, so NotBefore and NotAfter are compared as local values
            // too.
            var notBefore = _pkiCertificateInfo.NotBefore;
            {
                // A not-yet-valid certificate skips the expiry checks, so at most one of
                // NotYetValid, AlreadyExpired and ExpiresSoon is produced.
                if (now < notBefore)
                {
                    yield return new ExaminationEntry<PkiCertificateInfoExaminationElement>(
                        PkiCertificateInfoExaminationElement.NotYetValid, ExaminationSeverity.Error,
                        $"The current certificate will become valid on {notBefore}.");
                }
                else
                {
                    var notAfter = _pkiCertificateInfo.NotAfter;
                    if (now > notAfter)
                    {
                        yield return new ExaminationEntry<PkiCertificateInfoExaminationElement>(
                            PkiCertificateInfoExaminationElement.AlreadyExpired, ExaminationSeverity.Error,
                            $"The current certificate has expired on {notAfter}.");
                    }
                    else
                    {
                        // With a one-month period, a NotAfter of 15 March gives the warning from
                        // 15 February on; AddMonths clamps to the month end, so 31 March gives 28
                        // or 29 February.
                        if (now > notAfter.AddMonths(-PkiCertificateInfoExaminer.EarlyExpirationPeriodInMonths))
                        {
                            yield return new ExaminationEntry<PkiCertificateInfoExaminationElement>(
                                PkiCertificateInfoExaminationElement.ExpiresSoon, ExaminationSeverity.Suggestion,
                                $"The current certificate will expire in {PkiCertificateInfoExaminer.EarlyExpirationPeriodInMonths} month(s) or less ({notAfter}).\nConsider" +
                                " creating or obtaining a new one.");
                        }
                    }
                }
            }

            // Check the public key size.
            {
                // The key size is read even when suggestions are off, but it is compared only when
                // _includeAllSuggestions is true.
                var publicKeySize = _pkiCertificateInfo.PublicKeySize;

                // Note: Does not apply to ECDSA certificates.
                 if (_includeAllSuggestions
                      && (! _pkiCertificateInfo.Certificate.SignatureAlgorithm.IsEcdsaSignatureAlgorithm())
                      && (publicKeySize < PkiCertificateInfoExaminer.SmallestNormalKeySizeForRsa))
                 {
                     // Fires for a non-ECDSA signature below 2048 bits, for example 1024; exactly
                     // 2048 gives no entry.
                     yield return new ExaminationEntry<PkiCertificateInfoExaminationElement>(
                         PkiCertificateInfoExaminationElement.SmallKeySize, ExaminationSeverity.Suggestion,
                         $"The public key of the current certificate has key size {publicKeySize} bits.\n" +
                         "Consider increasing it to " +
                         $"{PkiCertificateInfoExaminer.SmallestNormalKeySizeForRsa} bits or more.");
                 }
            }
        }

        /// <summary>
        ///   Examines the configuration, enumerates <see cref="ExaminationEntry{TExaminationElement}"/> objects,
        ///   and summarizes the examination.
        /// </summary>
        ///
        /// <remarks>
        ///   This method is equivalent to:
        ///   <code language="cs">
        ///     <![CDATA[
        ///       var examinationEntries = examiner.Examine();
        ///       var examinationSummary = examinationEntries.Summarize();
        ///     ]]>
        ///   </code>
        /// </remarks>
        [NotNull]
        public ExaminationSummary<PkiCertificateInfoExaminationElement> ExamineAndSummarize()
        {
            // Examine is lazy, so the checks and the DateTime.Now read run during Summarize, not
            // when this method is entered.
            return Examine().Summarize();
        }
    }
}
