/*
 * Reports certificate store paths that repeat within a group of an application manifest, with one
 * diagnostic per group. Analyze checks its argument at call time, then returns a lazy local
 * iterator that tests the instance, HTTPS and user path groups in that order. Within each group,
 * null or empty paths are filtered out before the distinctness test, so unset paths are never
 * treated as duplicates of each other. The descriptors are static and shared by every call, and
 * SupportedDiagnostics lists all three.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Administration.Analysis
{
    /// <summary>
    /// Represents all logic for analyzing <see cref="IUAReadOnlyApplicationManifest"/> values.
    /// </summary>
    /// <seealso cref="ValueAnalyzer{TModel}" />
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UAReadOnlyApplicationManifestValueAnalyzer :
        ValueAnalyzer<IUAReadOnlyApplicationManifest>
    {
        /// <summary>
        /// A static instance of the value analyzer.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly UAReadOnlyApplicationManifestValueAnalyzer Instance = new();

        #region Analysis members

        /// <summary>
        /// Reported when the instance own, trusted, issuer and rejected store paths share a value.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly GenericDiagnosticDescriptor InstanceCertificateStorePathsNotUnique = new(
            "OPCUA0028",
            "Instance certificate store paths are not unique.", "Instance certificate store paths are not unique.", "");

        /// <summary>
        /// Reported when the HTTPS trusted and issuer store paths are equal.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly GenericDiagnosticDescriptor HttpsCertificateStorePathsNotUnique = new(
            "OPCUA0029",
            "HTTPS certificate store paths are not unique.", "HTTPS certificate store paths are not unique.", "");

        /// <summary>
        /// Reported when the user trusted and issuer store paths are equal.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly GenericDiagnosticDescriptor UserCertificateStorePathsNotUnique = new(
            "OPCUA0030",
            "User certificate store paths are not unique.", "User certificate store paths are not unique.", "");

#pragma warning disable CA1822
        /// <inheritdoc/>
        public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics =>
            new[]
            {
                HttpsCertificateStorePathsNotUnique,
                InstanceCertificateStorePathsNotUnique,
                UserCertificateStorePathsNotUnique,
            };
#pragma warning restore CA1822

        /// <inheritdoc/>
        public override IEnumerable<GenericDiagnostic> Analyze(IUAReadOnlyApplicationManifest applicationManifest)
        {
            // Debug.Assert is compiled only into DEBUG builds, so the check below still runs in
            // release builds.
            Debug.Assert(applicationManifest != null);

            // Verify argument(s)
            Always.RequiresNotNull(applicationManifest, nameof(applicationManifest));

            // Analyze contains no yield itself, so the argument check above runs when Analyze is
            // called rather than when enumeration first starts.
            return Iterator();

            // The manifest's properties are read only while this iterator is enumerated, so each
            // enumeration sees their values at that time.
            IEnumerable<GenericDiagnostic> Iterator()
            {
                // Example: own "A", trusted "B", issuer "" and rejected "A" gives the filtered
                // list A, B, A; "A" repeats, so this diagnostic is yielded.
                if (!new[] { applicationManifest.InstanceOwnStorePath, applicationManifest.InstanceTrustedStorePath,
                        applicationManifest.InstanceIssuerStorePath, applicationManifest.RejectedStorePath }
                    .Where(s => !string.IsNullOrEmpty(s)).AllAreDistinct())
                    yield return GenericDiagnostic.Create(InstanceCertificateStorePathsNotUnique);
                // Groups are tested independently, so a path shared between an HTTPS store and an
                // instance store raises nothing.
                if (!new[] { applicationManifest.HttpsTrustedStorePath, applicationManifest.HttpsIssuerStorePath }
                        .Where(s => !string.IsNullOrEmpty(s)).AllAreDistinct())
                    yield return GenericDiagnostic.Create(HttpsCertificateStorePathsNotUnique);
                // One call can yield zero to three diagnostics, one for each group that has
                // duplicates.
                if (!new[] { applicationManifest.UserTrustedStorePath, applicationManifest.UserIssuerStorePath }
                        .Where(s => !string.IsNullOrEmpty(s)).AllAreDistinct())
                    yield return GenericDiagnostic.Create(UserCertificateStorePathsNotUnique);
            }
        }

        #endregion
    }
}
