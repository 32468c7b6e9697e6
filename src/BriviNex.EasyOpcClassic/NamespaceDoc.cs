using JetBrains.Annotations;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc
{
/// <summary>
/// The <see cref="N:BriviNex.EasyOpc"/> namespace provides types and methods directly related to
/// OPC client/server communication, and other core types of the BriviNex EasyOPC Classic Edition.
/// </summary>
/// <remarks>
/// <para><b>Version Information</b></para>
/// <para>This API is supported and has the same behavior in (namely) all versions of BriviNex EasyOPC Classic Edition.</para>
/// </remarks>
/// <platform>BriviNex EasyOPC Classic Edition</platform>
[UsedImplicitly]
class NamespaceDoc
{
}
}
