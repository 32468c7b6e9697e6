using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing;

/// <summary>
/// A parser for OPC-UA node IDs.
/// </summary>
[ExceptionContractAnnotation(true)]
[ComVisible(false)]
public interface IUANodeIdParser : IUANamespaceQualifiedParser
{
    /// <summary>
    /// Converts the string representation of an OPC-UA node Id to equivalent node Id object. A return value indicates
    /// whether the conversion succeeded.
    /// </summary>
    /// <param name="s">The string representation of an OPC-UA node Id.</param>
    /// <param name="requireNamespace">True if the namespace must be present in the input string, false otherwise.</param>
    /// <param name="nodeId">The corresponding node Id object.</param>
    /// <returns>A value indicating whether the conversion succeeded.</returns>
    [JetBrains.Annotations.CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Description("Converts the string representation of an OPC-UA node Id to equivalent node Id object. A return value indicates whether the conversion succeeded.")]
    IStringParsingError? TryParse([JetBrains.Annotations.NotNull] string s, bool requireNamespace, [JetBrains.Annotations.CanBeNull] out UANodeId nodeId);
}
