namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Specifies how the server has changed the subscription item.
    /// </summary>
    #if !NET20SP2
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Remove")]
    #endif
    public enum UADataSubscriptionChangedAction
    {
        Add = default,
        Remove,
        Modify,
    }
}
