using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Networking.Analysis
{
    /// <summary>
    /// A value analyzer for UNC (NetBIOS) and/or DNS computer names.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UncOrDnsComputerNameValueAnalyzer : ValueAnalyzer<string>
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
                // The DNS descriptors are listed before the UNC ones, which is the reverse of the
                // order used in Analyze. The list is not deduplicated, so a shared id can appear
                // twice.
                return new GenericDiagnosticDescriptor[]
                {
                }
                .Concat(DnsComputerNameValueAnalyzer.Instance.SupportedDiagnostics)
                .Concat(UncComputerNameValueAnalyzer.Instance.SupportedDiagnostics)
                .AsIReadOnlyList();
            }
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Analyzes a value.
        /// </summary>
        /// <param name="uncOrDnsComputerName">
        /// The value to analyze.
        /// </param>
        /// <returns>
        /// The findings from the analysis.
        /// </returns>
        public override IEnumerable<GenericDiagnostic> Analyze(string uncOrDnsComputerName)
        {
            Always.RequiresNotNull(uncOrDnsComputerName, nameof(uncOrDnsComputerName));

            var diagnostics = Enumerable.Empty<GenericDiagnostic>();
            // A value wrapped in square brackets, such as "[::1]", is treated as an IPv6 literal
            // and skips the UNC checks, whose colon and period rules would otherwise flag it.
            if (!uncOrDnsComputerName.StartsAndEndsWith('[', ']')) // Exclude IPv6 addresses
            {
                // Passing true lets dotted host names through the UNC check, so only the DNS
                // analyzer judges the label structure.
                diagnostics = diagnostics.Concat(UncComputerNameValueAnalyzer.Instance.Analyze(uncOrDnsComputerName, true));
            }

            // An empty string gets no findings from either analyzer, because the UNC analyzer also
            // returns nothing for it.
            if (!string.IsNullOrEmpty(uncOrDnsComputerName))
            {
                diagnostics = diagnostics.Concat(DnsComputerNameValueAnalyzer.Instance.Analyze(uncOrDnsComputerName, true));
            }

            // Both analyzers can report the same rule, for example from a shared base. Only the
            // first finding for each descriptor id is kept, and UNC findings come first, so theirs
            // win.
            return diagnostics.Distinct(new SelectorDefinedEqualityComparer<GenericDiagnostic, string>(diagnostic => diagnostic.Descriptor.Id));
        }
        #endregion

        #region Public Fields

        /// <summary>
        /// Singleton instance.
        /// </summary>
        [NotNull]
        public static readonly UncOrDnsComputerNameValueAnalyzer Instance = new UncOrDnsComputerNameValueAnalyzer();
        #endregion
    }
}
