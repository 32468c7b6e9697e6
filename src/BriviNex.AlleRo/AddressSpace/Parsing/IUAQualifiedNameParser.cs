using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing;

/// <summary>
/// A parser for OPC-UA qualified names.
/// </summary>
[ExceptionContractAnnotation(true)]
[ComVisible(false)]
public interface IUAQualifiedNameParser : IUANamespaceQualifiedParser
{
    /// <summary>
    /// Converts the string representation of a qualified name to equivalent qualified name object. A return value
    /// indicates whether the conversion succeeded.
    /// </summary>
    /// <param name="s">The string representation of a qualified name.</param>
    /// <param name="qualifiedName">The corresponding qualified name object.</param>
    /// <returns>A value indicating whether the conversion succeeded.</returns>
    [JetBrains.Annotations.CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [System.ComponentModel.Description("Converts the string representation of a qualified name to equivalent qualified name object. A return value indicates whether the conversion succeeded.")]
    IStringParsingError? TryParse([JetBrains.Annotations.NotNull] string s, [JetBrains.Annotations.CanBeNull] out UAQualifiedName qualifiedName);
}
