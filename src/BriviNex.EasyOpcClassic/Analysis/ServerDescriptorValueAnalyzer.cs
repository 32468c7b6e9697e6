/*
 * Checks a server descriptor and yields diagnostics lazily. It first passes on the results of the
 * general object-descriptor analyzer and of the scheme analyzer. It then looks up the descriptor's
 * CLSID and ProgID in the server database and reports typos and disagreements between the two
 * lookups and the descriptor. For COM servers it also checks whether the database entry belongs to
 * the server families that the scheme asks for. Analyze checks its argument at once, but the
 * iterator runs only as the caller enumerates, so nothing beyond the null check happens until
 * then.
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
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.Analysis
{
    /// <summary>
    /// Analyzer for <see cref="ServerDescriptor" /> values.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ServerDescriptorValueAnalyzer : ValueAnalyzer<ServerDescriptor>
    {
        /// <summary>
        /// An instance of <see cref="ServerDescriptorValueAnalyzer"/> that can be globally used.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull]
        public static readonly ServerDescriptorValueAnalyzer Instance = new ServerDescriptorValueAnalyzer();

        /// <summary>
        /// Format arguments, in the order used at the Create call: {0} the ProgID used, {1} the
        /// descriptor's CLSID, {2} the CLSID from the database; "B" formats each Guid in braces.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor ClsidMismatchInServerDatabase = new GenericDiagnosticDescriptor(
            "OPC0010",
            "The server database has a different CLSID for the OPC server ProgID used.",
            "The CLSID in the server database for the OPC server ProgID \"{0}\" is {2:B} and not {1:B}.",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        /// <summary>
        /// {0} is the scheme, {1} the families it needs, {2} the families the database records for
        /// the server.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor InsufficientFamiliesInServerDatabase = new GenericDiagnosticDescriptor(
            "OPC0012",
            "The server database indicates that the server is not a member of appropriate server families for the scheme used.",
            "The server database indicates that the server is not a member of appropriate server families ({1}) for the scheme used, \"{0}\". The server families from the database are: ({2}).",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        /// <summary>
        /// {0} is the ProgID used, {1} the database ProgID it resembles; one diagnostic is raised
        /// for each resembling entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor ProgIdCommonTypoRule = new GenericDiagnosticDescriptor(
            "OPC0008",
            "The OPC server ProgID used looks like a common typo of a ProgID from the server database.",
            "The OPC server ProgID used, \"{0}\", looks like a common typo of a ProgID from the server database, \"{1}\".",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        /// <summary>
        /// {0} is the descriptor's CLSID, {1} its ProgID, {2} the ProgID the database holds for
        /// that CLSID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor ProgIdMismatchInServerDatabase = new GenericDiagnosticDescriptor(
            "OPC0011",
            "The server database has a different ProgID for the OPC server CLSID used.",
            "The ProgID in the server database for the OPC server CLSID {0:B} is \"{2}\" and not \"{1}\".",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        /// <summary>
        /// Same arguments as the ProgID typo rule, but {1} is a version-independent ProgID from the
        /// database.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly GenericDiagnosticDescriptor VersionIndependentProgIdCommonTypoRule = new GenericDiagnosticDescriptor(
            "OPC0009",
            "The OPC server ProgID used looks like a common typo of a version-independent ProgID from the server database.",
            "The OPC server ProgID used, \"{0}\", looks like a common typo of a version-independent ProgID from the server database, \"{1}\".",
            "",
            GenericDiagnosticSeverity.Error,
            true,
            null,
            null
        );

        /// <summary>
        /// The diagnostics supported by this analyzer.
        /// </summary>
        public override IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics
        {
            get
            {
                // The list starts from an empty array so that each source can be chained with
                // Concat. It is rebuilt on every get and runs in this order: object-descriptor
                // rules, scheme rules, then the five local rules. It reads the virtual
                // scheme-analyzer property, so a subclass that overrides that property changes
                // this list too.
                return Array.Empty<GenericDiagnosticDescriptor>()
                    .Concat(ObjectDescriptorValueAnalyzer.Instance.SupportedDiagnostics)
                    .Concat(ServerSchemeValueAnalyzer.SupportedDiagnostics)
                    .Concat(
                        new[]
                        {
                            ClsidMismatchInServerDatabase,
                            InsufficientFamiliesInServerDatabase,
                            ProgIdCommonTypoRule,
                            ProgIdMismatchInServerDatabase,
                            VersionIndependentProgIdCommonTypoRule,
                        }
                    )
                    .AsIReadOnlyList();
            }
        }

        /// <summary>
        /// Analyzes the specified value.
        /// </summary>
        public override IEnumerable<GenericDiagnostic> Analyze([NotNull] ServerDescriptor serverDescriptor)
        {
            // Runs eagerly, so a null argument fails at the call rather than at the first MoveNext
            // of the returned sequence.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            return AnalyzeIterator(serverDescriptor);
        }

        private IEnumerable<GenericDiagnostic> AnalyzeIterator([NotNull] ServerDescriptor serverDescriptor)
        {
            foreach (GenericDiagnostic diagnostic in ObjectDescriptorValueAnalyzer.Instance.Analyze(serverDescriptor))
                yield return diagnostic;

            string serverScheme = serverDescriptor.Scheme;
            // A null scheme skips scheme analysis, because that analyzer rejects null arguments.
            if (serverScheme is {})
            {
                foreach (GenericDiagnostic diagnostic in ServerSchemeValueAnalyzer.Analyze(serverScheme))
                    yield return diagnostic;
            }
            
            string progId = serverDescriptor.ProgId;
            Guid clsid = serverDescriptor.Clsid;

            // An empty CLSID is not looked up and gives no element; the same holds for a null or
            // empty ProgID on the next line.
            ServerElement serverElementFromClsid = clsid.IsEmpty() ? null : _serverDatabase.FindServerElement(clsid);
            ServerElement serverElementFromProgId = String.IsNullOrEmpty(progId) ? null : _serverDatabase.FindServerElement(progId);
            // This branch also covers a ProgID that is null or empty, since no lookup was made for
            // it.
            if (serverElementFromProgId is null)
            {
                // A ProgID that matches some element's version-independent ProgID counts as known,
                // so no typo search follows. With no server elements at all, All returns true, but
                // the loops below then find nothing.
                if (_serverDatabase.ServerElements.All(element => element.VersionIndependentProgId != progId))
                {
                    // Only non-empty database ProgIDs are tried, and every one the ProgID
                    // resembles yields its own diagnostic, so one descriptor can produce several.
                    var progIds = _serverDatabase.ServerElements.Select(element => element.ProgId).Where(id => !String.IsNullOrEmpty(id));
                    foreach (string known in progIds)
                    {
                        if (progId.IsCommonTypoOf(known))
                            yield return GenericDiagnostic.Create(ProgIdCommonTypoRule, progId, known);
                    }
                    var versionIndependentProgIds = _serverDatabase.ServerElements.Select(element => element.VersionIndependentProgId).Where(id => !String.IsNullOrEmpty(id));
                    foreach (string known in versionIndependentProgIds)
                    {
                        if (progId.IsCommonTypoOf(known))
                            yield return GenericDiagnostic.Create(VersionIndependentProgIdCommonTypoRule, progId, known);
                    }
                }
            }
            else
            {
                // The ProgID's entry is checked against the CLSID only when the descriptor carries
                // one. A database entry with an empty CLSID is never reported as a mismatch.
                if (serverDescriptor.HasClsid)
                {
                    Guid serverElementFromProgIdClsid = serverElementFromProgId.Clsid;
                    if (!serverElementFromProgIdClsid.IsEmpty() && serverElementFromProgIdClsid != clsid)
                    {
                        yield return
                            GenericDiagnostic.Create(ClsidMismatchInServerDatabase, progId, clsid,
                                serverElementFromProgIdClsid);
                    }
                }
            }

            // This check is independent of the ProgID branch above, so both mismatch diagnostics
            // can appear for the same descriptor.
            if (serverElementFromClsid is { })
            {
                string serverElementFromClsidProgId = serverElementFromClsid.ProgId;
                // Both ProgIDs must be non-empty, so a descriptor given only by CLSID raises no
                // mismatch here.
                if (!String.IsNullOrEmpty(serverElementFromClsidProgId) && !String.IsNullOrEmpty(progId) && serverElementFromClsidProgId != progId)
                    yield return GenericDiagnostic.Create(ProgIdMismatchInServerDatabase, clsid, progId, serverElementFromClsidProgId);
            }

            // When both lookups found an element, the CLSID's element wins for the family check.
            ServerElement serverElement = serverElementFromClsid ?? serverElementFromProgId;
            if (serverElement is { } && serverDescriptor.Technology == OpcTechnologies.Com)
            {
                // The element must have the appropriate family
                string scheme = serverScheme;
                if (scheme is {})
                {
                    // Only "opcae" and "opcda" add families. For any other scheme the desired set
                    // stays None, and (families & None) == None always holds, so no diagnostic
                    // results.
                    ServerFamilies desiredFamilies = ServerFamilies.None;
                    if (UriUtilities.SchemesEqual(scheme, "opcae"))
                        desiredFamilies |= ServerFamilies.OpcAlarmsAndEvents;
                    if (UriUtilities.SchemesEqual(scheme, "opcda"))
                        desiredFamilies |= ServerFamilies.OpcDataAccess;
                    ServerFamilies elementFamilies = serverElement.ServerCategories.Families;
                    // Example: scheme "opcda" with database families of only alarms and events
                    // gives (AE & DA) = None, which differs from DA, so the diagnostic reports DA
                    // as needed and AE as found.
                    if ((elementFamilies & desiredFamilies) != desiredFamilies) // Missing one or both desired families is an error
                        yield return GenericDiagnostic.Create(InsufficientFamiliesInServerDatabase, scheme, desiredFamilies, elementFamilies);
                }
            }
        }

        /// <summary>
        /// Server scheme value analyzer.
        /// </summary>
        [NotNull]
        // ReSharper disable once MemberCanBeProtected.Global
        protected virtual ServerSchemeValueAnalyzer ServerSchemeValueAnalyzer => ServerSchemeValueAnalyzer.Instance;

        /// <summary>
        /// The server database.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ServerDatabase _serverDatabase = ServerDatabase.Instance;
    }
}
