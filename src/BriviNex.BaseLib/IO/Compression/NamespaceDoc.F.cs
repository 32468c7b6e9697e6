namespace BriviNex.BaseLib.IO.Compression;

/// <summary>
/// Provides facilities and definitions related to compression (and decompression).
/// </summary>
/// <overview>
/// <para>
/// The namespace provides class <see cref="CompressionUtilities"/> which provides decompression functions.
/// </para>
/// </overview>
internal class NamespaceDoc
{
    // The class is used only for the purpose of a single-class namespace.
}
