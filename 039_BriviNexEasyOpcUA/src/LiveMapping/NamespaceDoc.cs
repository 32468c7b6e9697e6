namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <exclude/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(@"Microsoft.Design", @"CA1812:AvoidUninstantiatedInternalClasses", Justification = @"This class is part of Cider design time experience.")]
    // ReSharper disable once UnusedType.Global
    internal class NamespaceDoc
    {
    }
}
