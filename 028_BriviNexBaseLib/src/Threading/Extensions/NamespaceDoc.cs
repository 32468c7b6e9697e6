namespace BriviNex.BaseLib.Threading.Extensions
{
    #region Documentation Only

    /// <summary>
    ///   Additional extension methods working with the basic threading primitives.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class NamespaceDoc
    {
    }

    #endregion
}
