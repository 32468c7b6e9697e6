using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Networking.Analysis
{
    /// <summary>
    /// A value analyzer for UNC computer names.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UncComputerNameValueAnalyzer : ComputerNameValueAnalyzer
    {
        #region Supported Diagnostics

        /// <summary>
        /// Returns a list of diagnostic descriptors that correspond to diagnostics supported by the analyzer.
        /// </summary>
        /// <returns>
        /// List of supported diagnostics; it cannot be null.
        /// </returns>
        /// <remarks>
        /// <see cref="Analyze(System.String)"/>.
        /// </remarks>
        public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics
        {
            get
            {
                // The base descriptors come first, followed by the three rules this class adds; a
                // new list is built on each call.
                return base.SupportedDiagnostics.Concat(new[]
                {
                    DisallowedCharactersRule,
                    NameContainsAPeriodRule,
                    NameStartsWithAPeriodRule,
                }).ToList();
            }
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Analyzes a value.
        /// </summary>
        /// <param name="uncComputerName">
        /// The value to analyze.
        /// </param>
        /// <returns>
        /// The findings from the analysis.
        /// </returns>
        public override IEnumerable<GenericDiagnostic> Analyze(string uncComputerName)
        {
            // The public entry point treats the value strictly as a NetBIOS name, so any period is
            // reported.
            return this.Analyze(Always.PassThroughNonNull(uncComputerName, nameof(uncComputerName)), false);
        }

        /// <summary>
        /// Analyzes a value.
        /// </summary>
        /// <param name="uncComputerName">
        /// The value to analyze.
        /// </param>
        /// <param name="allowDnsHostNames">
        /// If true, the analysis should consider DNS host names.
        /// </param>
        /// <returns>
        /// The findings from the analysis.
        /// </returns>
        [NotNull]
        internal IEnumerable<GenericDiagnostic> Analyze([NotNull] string uncComputerName, bool allowDnsHostNames)
        {
            // An empty name yields no findings from this method at all, not even from the base
            // analyzer, so emptiness has to be reported elsewhere.
            if (!string.IsNullOrEmpty(uncComputerName))
            {
                // Base findings come first, so callers see them before the checks specific to UNC
                // names; enumeration is lazy and runs only when the result is iterated.
                foreach (var diagnostic in base.Analyze(uncComputerName))
                {
                    yield return diagnostic;
                }

                // Backslash, slash, colon, asterisk, question mark, double quote, angle brackets
                // and pipe each produce one finding, however many of them occur.
                if (uncComputerName.ContainsAny("\\/:*?\"<>|".ToCharArray()))
                {
                    yield return GenericDiagnostic.Create(DisallowedCharactersRule, uncComputerName);
                }

                // Index zero is safe because the empty string was excluded above. A leading period
                // reports only the start rule, so ".a.b" gives one period finding, not two.
                if (uncComputerName[0] == '.')
                {
                    yield return GenericDiagnostic.Create(NameStartsWithAPeriodRule, uncComputerName);
                }
                else if (!allowDnsHostNames && uncComputerName.Contains('.'))
                {
                    yield return GenericDiagnostic.Create(NameContainsAPeriodRule, uncComputerName);
                }
            }
        }
        #endregion

        #region Public Fields

        /// <summary>
        /// Singleton instance.
        /// </summary>
        [NotNull]
        public static readonly UncComputerNameValueAnalyzer Instance = new UncComputerNameValueAnalyzer();

        #endregion

        #region Non-public Fields

        /// <summary>
        /// Ids must stay distinct from every other analyzer's, because the combined analyzer
        /// removes duplicates by id.
        /// </summary>
        [NotNull]
        private static readonly GenericDiagnosticDescriptor DisallowedCharactersRule = new GenericDiagnosticDescriptor(
            "BASE0006",
            "The computer name contains character(s) that are allowed in neither NetBIOS computer/domain names nor in DNS host/domain names",
            "The computer name '{0}' contains character(s) that are allowed in neither NetBIOS computer/domain names nor in DNS host/domain names.",
            "", GenericDiagnosticSeverity.Warning, true);

        [NotNull]
        private static readonly GenericDiagnosticDescriptor NameContainsAPeriodRule = new GenericDiagnosticDescriptor(
            "BASE0011",
            "The computer name contains a period ('.')",
            "The computer name '{0}' contains a period ('.'). Periods should not be used.",
            "", GenericDiagnosticSeverity.Warning, true);

        [NotNull]
        private static readonly GenericDiagnosticDescriptor NameStartsWithAPeriodRule = new GenericDiagnosticDescriptor(
            "BASE0012",
            "The computer name cannot start with a period ('.')",
            "The computer name ('{0}') cannot start with a period ('.').",
            "", GenericDiagnosticSeverity.Warning, true);
        #endregion
    }
}
