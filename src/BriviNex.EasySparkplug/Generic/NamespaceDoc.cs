using System.Runtime.CompilerServices;

namespace BriviNex.EasySparkplug.Generic
{
    /// <summary>
    /// <n>Classes that can be used in the Sparkplug namespace. They are for internal use, use global
    /// types from the root namespace.</n>
    /// May contain:
    /// <ui>
    /// <li>Types that repeat in more than one and less than all members of a family;</li>
    /// <li>General-purpose EasySparkplug classes shared by more than one component.</li>
    /// </ui>
    /// Must not contain:
    /// <ui>
    /// <li>Base classes or otherwise "critical" code that component code depends upon; code like this
    /// must be in more centralized namespace.</li>
    /// </ui>
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
