namespace BriviNex.BaseLib.Extensions;

/// <summary>
///    Describes how the type name should look like.
/// </summary>
[BriviNex.BaseLib.Annotations.Designable]
[System.Runtime.InteropServices.ComVisible(false)]
public enum TypeNameFormat
{
    /// <summary>
    ///    The type name, unchanged from <see cref="System.Type.FullName"/>.
    /// </summary>
    None = 0,

    /// <summary>
    ///    Fully-qualifies the type name for a given context.
    ///    How this name looks exactly depends on the context.
    /// </summary>
    FullyQualified = 1,

    /// <summary>
    ///    Removes all assembly qualifiers and namespaces from type names.
    /// </summary>
    Unqualified = 2,

    /// <summary>
    ///    Applies the minimal needed amount of namespace and assembly qualifiers
    ///    for the type name to refer to it unambiguously.
    /// </summary>
    QualifiedAsNeeded = 3,
}
