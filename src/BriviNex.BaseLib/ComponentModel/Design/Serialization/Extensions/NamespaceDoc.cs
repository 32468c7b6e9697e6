using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Design.Serialization.Extensions
{
    /// <summary>
    /// A namespace of BriviNex.BaseLib.ComponentModel.Design.Serialization.Extensions.* classes, which extend various
    ///   ComponentModel classes.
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
