using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Xml.Serialization;

/// <summary>
/// Contains utilities for XML serialization.
/// </summary>
/// <remarks>
/// <para>
/// Please see the <see cref="MasterSerializer"/> class for a top-level description what has been fixed
/// in .NET XML serialization library of classes, and what was added.
/// </para>
/// </remarks>
/// <seealso cref="MasterSerializer"/>
[CompilerGenerated]
internal class NamespaceDoc
{
}
