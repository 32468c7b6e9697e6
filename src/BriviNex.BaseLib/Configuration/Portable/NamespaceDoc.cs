namespace BriviNex.BaseLib.Configuration.Portable
{
    #region Using directives

    using System.Diagnostics.CodeAnalysis;

    #endregion

    /// <summary>
    ///   <p> Contains <see cref="T:BriviNex.BaseLib.Configuration.Portable.ConfigurationManager2"/>,
    ///   related configuration classes, and utility classes. </p>
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", 
        Justification = "This method is reserved for documentation purposes.")]
    internal class NamespaceDoc
    {
    }
}
