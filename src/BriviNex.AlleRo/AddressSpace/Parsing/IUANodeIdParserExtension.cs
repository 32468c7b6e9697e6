using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing;

/// <summary>
/// Contains extension methods for <see cref="IUANodeIdParser"/>.
/// </summary>
[ComVisible(false)]
public static class IUANodeIdParserExtension
{
    /// <summary>
    /// Converts the string representation of an OPC-UA node Id to equivalent node Id object; the namespace may be omitted.
    /// </summary>
    /// <param name="nodeIdParser">The node Id parser.</param>
    /// <param name="s">A string containing an OPC-UA node Id to convert.</param>
    /// <returns>The OPC-UA node Id equivalent of the text contained in <paramref name="s"/>.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UANodeIdFormatException))]
    public static UANodeId Parse([NotNull] this IUANodeIdParser nodeIdParser, [NotNull] string s) =>
        nodeIdParser.Parse(s, false);

    /// <summary>
    /// Converts the string representation of an OPC-UA node Id to equivalent node Id object.
    /// </summary>
    /// <param name="nodeIdParser">The node Id parser.</param>
    /// <param name="s">A string containing an OPC-UA node Id to convert.</param>
    /// <param name="requireNamespace">if set to <c>true</c>, the namespace may not be omitted.</param>
    /// <returns>The OPC-UA node Id equivalent of the text contained in <paramref name="s"/>.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UANodeIdFormatException))]
    public static UANodeId Parse([NotNull] this IUANodeIdParser nodeIdParser, [NotNull] string s, bool requireNamespace)
    {
        Always.RequiresNotNull(nodeIdParser, nameof(nodeIdParser));
        Always.RequiresNotNull(s, nameof(s));

        IStringParsingError error = nodeIdParser.TryParse(s, requireNamespace, out UANodeId nodeId);
        if (error != null)
            throw new UANodeIdFormatException(error.Message, error.InnerException).SetErrorId("BriviNex.{2F0C6A41}");
        return nodeId;
    }

    /// <summary>
    /// Converts the string representation of an OPC-UA node Id to equivalent node Id object; the namespace may be omitted.
    /// A return value indicates whether the conversion succeeded.
    /// </summary>
    /// <param name="nodeIdParser">The node Id parser.</param>
    /// <param name="s">A string containing an OPC-UA node Id to convert.</param>
    /// <param name="nodeId">The node Id if the conversion succeeded, or <c>null</c> if it failed.</param>
    /// <returns>The parsing error in case of failure, or <c>null</c> in case of success.</returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static IStringParsingError TryParse([NotNull] this IUANodeIdParser nodeIdParser, [NotNull] string s,
        [CanBeNull] out UANodeId nodeId)
    {
        Always.RequiresNotNull(nodeIdParser, nameof(nodeIdParser));

        return nodeIdParser.TryParse(s, false, out nodeId);
    }
}
