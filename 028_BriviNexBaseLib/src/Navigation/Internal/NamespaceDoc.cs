namespace BriviNex.BaseLib.Navigation.Internal
{
    #region Using Directives

    #endregion

    /// <summary>
    /// A class with <b>CodeContracts</b> for types in the <see cref="BriviNex.BaseLib.Navigation"/> namespace.
    /// </summary>
    // ReSharper disable once PartialTypeWithSinglePart
    internal partial class NamespaceDoc
    {
    }
}
