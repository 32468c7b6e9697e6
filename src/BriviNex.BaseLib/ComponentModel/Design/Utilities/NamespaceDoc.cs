namespace BriviNex.BaseLib.ComponentModel.Design.Utilities
{
    /// <summary>
    /// A namespace of BriviNex.BaseLib.ComponentModel.Design.Utilities.* classes, which contain utility methods
    /// for design-time classes.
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
