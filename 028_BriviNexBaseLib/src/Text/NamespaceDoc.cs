namespace BriviNex.BaseLib.Text
{
    #region Documentation Only

    /// <summary>
    ///   Text processing.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class NamespaceDoc
    {
    }

    #endregion
}
