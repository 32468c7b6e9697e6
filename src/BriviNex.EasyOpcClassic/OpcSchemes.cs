using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.OperationModel;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc
{
/// <summary>
/// Specifies additional schemes that are understood by OPC.
/// </summary>
/// <remarks>
/// <para>These schemes (and also DCOM+, HTTP, and HTTPS that OPC is also aware of) can be used to specify the
/// client/server communication <see cref="EasyOpc.Url">URL</see>, and also the
/// <see cref="EasyOpc.Urn">URN</see>.</para>
/// <para>The typical use case of the URL is in the "Connect" methods allow establishing a connection to the server.</para>
/// <para>The typical use case of the URN is in the <see cref="OpcClassicDiscoverer"/>, <see cref="OpcClassicServerItemBrowser"/>,
/// and <see cref="ExObjectFactory"/> classes.</para>
/// </remarks>
/// <seealso cref="EasyOpc.Url"/>
/// <seealso cref="EasyOpc.Urn"/>
/// <version-info>
/// <include file='ApiSupportNotes.xml' path="//item[@name='NonStandard~All']"/>
/// </version-info>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public static class OpcSchemes
{
    /// <summary>
    /// The scheme of OPC Alarms &amp; Events protocol. Specified as "opcae".
    /// </summary>
    /// <seealso cref="OpcClassicEventServerConnection.Url"/>
    public const string OpcAE = "opcae";

    /// <summary>
    /// Kept as a compile-time constant so the Obsolete attributes below can use it.
    /// GetObsoleteMessage also returns it, so both report the same text.
    /// </summary>
    internal const string ObsoleteMessage = "This scheme is not currently supported for OPC Classic.";

    /// <summary>
    /// The scheme of OPC Batch protocol. Specified as "opcbatch".
    /// </summary>
    [Obsolete(ObsoleteMessage)]
    public const string OpcBatch = "opcbatch";

    /// <summary>
    /// The scheme of OPC Data Access protocol that does not require any Component Services security setting.
    /// Specified as "opcda".
    /// </summary>
    /// <seealso cref="OpcClassicCustomConnection.Url"/>
    /// <seealso cref="OpcClassicDataServerConnection.Url"/>
    public const string OpcDA = "opcda";

    /// <summary>
    /// The scheme of OPC Data Exchange protocol that does not require any Component Services security setting.
    /// Specified as "opcdx".
    /// </summary>
    /// <seealso cref="OpcClassicCustomConnection.Url"/>
    /// <seealso cref="OpcClassicDataServerConnection.Url"/>
    public const string OpcDX = "opcdx";

    /// <summary>
    /// The scheme of OPC Historical Data Access protocol. Specified as "opchda".
    /// </summary>
    [Obsolete(ObsoleteMessage)]
    public const string OpcHda = "opchda";

    /// <summary>
    /// The scheme of OPC-XMLDA HTTP server protocol. Specified as "opc.xmlda".
    /// </summary>
    /// <remarks>
    /// <para>If the URL's scheme is <b>"opc.xmlda"</b>, then OPC-XMLDA over HTTP protocol is assumed.
    /// The URL must use port 80 if not specified.</para>
    /// </remarks>
    /// <seealso cref="OpcClassic"/>
    public const string OpcXmlDA = "opc.xmlda";

    /// <summary>
    /// Only opcbatch and opchda are unsupported. For example, "opchda" gives ObsoleteMessage while
    /// "opcda" gives an empty string, never null, so callers can test for emptiness.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    internal static string GetObsoleteMessage([NotNull] string scheme)
    {
        string canoncalizedScheme = UriUtilities.CanonicalizeScheme(scheme);

        // The plain equality relies on CanonicalizeScheme producing the same lowercase form as the
        // constants.
        return canoncalizedScheme == OpcSchemes.OpcBatch
            || canoncalizedScheme == OpcSchemes.OpcHda
                ? OpcSchemes.ObsoleteMessage
                : "";
    }

    /// <summary>
    /// Covers the same two schemes as GetObsoleteMessage; a scheme added to one must be added to
    /// the other, or the two will disagree.
    /// </summary>
    [ThrowsNothing]
    internal static bool IsObsolete([NotNull] string scheme)
    {
        string canoncalizedScheme = UriUtilities.CanonicalizeScheme(scheme);

        return UriUtilities.SchemesEqual(canoncalizedScheme, OpcSchemes.OpcBatch)
            || UriUtilities.SchemesEqual(canoncalizedScheme, OpcSchemes.OpcHda);
    }
}
}
