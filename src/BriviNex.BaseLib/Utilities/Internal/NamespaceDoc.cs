using System.Runtime.CompilerServices;

#pragma warning disable 1587

/**
 * @file
 * @brief Documentation file.
 */

// ReSharper disable All
#pragma warning restore 1587

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// This class is excluded from the public API.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
