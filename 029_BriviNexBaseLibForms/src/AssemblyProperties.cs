/// <summary>
/// AssemblyBranch and the two version strings must stay in step with the Version part of the full
/// names in AssemblyNames, which repeat the same number as literal text.
/// </summary>
internal static class AssemblyProperties
{
    public const string AssemblyBranch = "2017.1";
    public const string AssemblyVersion = "5.50.405.1"; // Must be text literal to support use in AssemblyVersion attribute.
    public const string AssemblyFileVersion = "5.50.405.1";
}
