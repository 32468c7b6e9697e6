using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    /// <summary>
    /// A namespace of BriviNex.BaseLib.ComponentModel.Design.* classes, which allow the use of various design-time
    /// capabilities.
    /// </summary>
    /// <exclude/>
    // ReSharper disable once RedundantNameQualifier
    [System.Runtime.CompilerServices.CompilerGenerated]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedMember.Global
    internal class NamespaceDoc  // Otherwise NDoc will not include the namespace
    {
    }
}
