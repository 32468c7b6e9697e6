using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing;

/// <summary>
/// A parser for OPC-UA namespace-qualified entities.
/// </summary>
[ExceptionContractAnnotation(true)]
[ComVisible(false)]
public interface IUANamespaceQualifiedParser
{
    /// <summary>
    /// The default namespace URI string to be used if no namespace is specified in the input string.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
    [ThrowsNothing]
    string? DefaultNamespaceUriString
    {
        // Null is allowed and means there is no default namespace. Input without a namespace then
        // has nothing to fall back on.
        get; set;
    }


    /// <summary>
    /// Determines whether names of standard OPC-UA entities will be parsed.
    /// </summary>
    [DefaultValue(false)]
    [ThrowsNothing]
    bool UseStandardNames
    {
        // The default here is false, whereas the COM-visible parser interfaces declare true. Do
        // not assume the two agree.
        get; set;
    }
}
