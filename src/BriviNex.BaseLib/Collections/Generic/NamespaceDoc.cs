namespace BriviNex.BaseLib.Collections.Generic;

/// <summary>
/// Utility classes for internal use by <b>BriviNex.BaseLib</b> only. This namespace is not meant for general usage.
/// </summary>
internal class NamespaceDoc
{
}
