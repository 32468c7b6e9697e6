/// <summary>
///    Defines string constants for the whole assembly.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
internal static class AssemblyProperties
{
#pragma warning disable SA1104 // QueryExpressionsMustBeOnNewLine
#pragma warning disable SA1118 // ParameterMustNotSpanMultipleLines

    /// <summary>
    /// The GIT branch of the current build.
    /// </summary>
    public const string AssemblyBranch = "2017.1";

    /// <summary>
    /// The version of the assembly (as in 3.100.801.0, without "v").
    /// </summary>
    /// <value>An x.mm.bbb.rr value (major, month, build, revision).</value>
    public const string AssemblyVersion = "5.50.405.1";

    /// <summary>
    /// The file version of the assembly (as in 3.100.801.0, without "v").
    /// </summary>
    /// <value>An x.mm.bbb.rr value (major, month, build, revision).</value>
    public const string AssemblyFileVersion = "5.50.405.1";

#pragma warning restore SA1118 // ParameterMustNotSpanMultipleLines
#pragma warning restore SA1104 // QueryExpressionsMustBeOnNewLine
}
